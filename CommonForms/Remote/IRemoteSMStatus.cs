namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// A sample manager's remote object that reports its status; its members are those of IRemoteSM.
    /// </summary>
    public interface IRemoteSMStatus
    {
    }
}
