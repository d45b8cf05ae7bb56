namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// An automation server that gives the control panels its messages.
    /// </summary>
    public interface IAutomationServer2 : IAutomationServer
    {
        /// <summary>
        /// The message a module's control panel shows instead of its parameters; empty for none.
        /// </summary>
        string GetControlPanelMessage(string configID);
    }
}
