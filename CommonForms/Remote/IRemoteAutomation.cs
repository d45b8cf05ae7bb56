namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// A remote system run by an automation server.
    /// </summary>
    public interface IRemoteAutomation
    {
        /// <summary>
        /// The automation server.
        /// </summary>
        IAutomationServer AutomationServer { get; }
    }
}
