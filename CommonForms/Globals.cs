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
    }
}
