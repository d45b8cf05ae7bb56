namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// A sample manager's remote object, third version; its members are those of IRemoteSM.
    /// </summary>
    public interface IRemoteSM3
    {
    }
}
