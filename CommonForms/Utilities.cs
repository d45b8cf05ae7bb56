namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Readies the console framework for a host that shows a control panel.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Loads the framework's parts on demand; they are all in this assembly, which is loaded
        /// by the call itself, so nothing more is loaded.
        /// </summary>
        public static void DemandLoad()
        {
        }
    }
}
