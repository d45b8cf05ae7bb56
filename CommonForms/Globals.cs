using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// What the console's parts share.
    /// </summary>
    public class Globals
    {
        /// <summary>
        /// The remote system that the console shows.
        /// </summary>
        public static IRemote s_IRemote = null;

        /// <summary>
        /// The remote system that the console shows (s_IRemote).
        /// </summary>
        public static IRemote Remote
        {
            get { return s_IRemote; }
            set { s_IRemote = value; }
        }

        /// <summary>
        /// A scan of the system's hardware that overrides what the modules report of their
        /// options; null when there is none.
        /// </summary>
        public static string DebugScanXml = null;

        /// <summary>
        /// True when the system is driven by another maker's data system.
        /// </summary>
        public static bool IsNonTalrelorDataSystem = false;
    }
}
