namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// A sample manager's remote object, second version; its members are those of IRemoteSM.
    /// </summary>
    public interface IRemoteSM2
    {
    }
}
