namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// An automation server that runs the system.
    /// </summary>
    public interface IAutomationServer
    {
        /// <summary>
        /// True when automation is switched on.
        /// </summary>
        bool Enabled { get; }

        /// <summary>
        /// True while automation runs the system.
        /// </summary>
        bool IsActive { get; }
    }
}
