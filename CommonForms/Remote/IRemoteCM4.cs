namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// Column manager server interface, fourth version; its members are those of IRemoteCM3.
    /// </summary>
    public interface IRemoteCM4 : IRemoteCM3
    {
    }
}
