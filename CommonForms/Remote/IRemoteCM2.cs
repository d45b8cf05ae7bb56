namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// A column manager with a rank among the column managers of the system.
    /// </summary>
    public interface IRemoteCM2 : IRemoteCM
    {
        /// <summary>
        /// Rank of the column manager in the system.
        /// </summary>
        int Rank { get; set; }
    }
}
