namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// A module's remote object, third version; its members are those of IInstrumentBase2.
    /// </summary>
    public interface IInstrumentBase3 : IInstrumentBase2
    {
    }
}
