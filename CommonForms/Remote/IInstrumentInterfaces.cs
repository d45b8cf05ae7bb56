namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// The driver interfaces of a module; null where its driver has none.
    /// </summary>
    public interface IInstrumentInterfaces
    {
        INSTRUMENTIFCLib.IAutoSampler AutosamplerInterface { get; }

        INSTRUMENTIFCLib.IDetector DetectorInterface { get; }

        INSTRUMENTIFCLib.IInstrument2 InstrumentInterface { get; }
    }
}
