namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// The remote object of a column manager module (RemoteA30CM); its members are those of IRemoteCM4.
    /// </summary>
    public interface IRemoteA30CM : IRemoteCM4
    {
    }
}
