namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// Column manager server interface, third version; its members are those of IRemoteCM2.
    /// </summary>
    public interface IRemoteCM3 : IRemoteCM2
    {
    }
}
