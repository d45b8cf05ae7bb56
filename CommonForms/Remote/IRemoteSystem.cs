namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// The remote system as a whole, as its modules' remote objects see it.
    /// </summary>
    public interface IRemoteSystem
    {
        /// <summary>
        /// The remote objects of the system's modules that have this role.
        /// </summary>
        IInstrumentBase[] SimilarModules(SystemRole role);

        /// <summary>
        /// The context that the system's log entries are written under.
        /// </summary>
        string GetContext();
    }
}
