namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// Marks a remote object as a column manager; its members are those of IRemoteCM.
    /// </summary>
    public interface IColumnManagerBase2
    {
    }
}
