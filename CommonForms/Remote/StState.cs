namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// State of a module's startup sequence; each state has the console's name too.
    /// </summary>
    public enum StState
    {
        /// <summary>
        /// No startup step is running.
        /// </summary>
        None,
        /// <summary>
        /// A startup step runs on the module.
        /// </summary>
        Startup,
        /// <summary>
        /// The startup waits for the user to advance it.
        /// </summary>
        Startup_Priming,
        Executing,
        Idle,
        Error,
        Dormant = None,
        IsRunning = Startup,
        IsPrompting = Startup_Priming,
    }
}
