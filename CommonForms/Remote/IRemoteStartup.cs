namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// A module's remote object that runs the module's startup sequence.
    /// </summary>
    public interface IRemoteStartup
    {
    }
}
