using System.Collections.Generic;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// What the PDA parts share: the form manager of each PDA, by its name.
    /// </summary>
    public static class PDAGlobals
    {
        private static Dictionary<string, IPDAFormManagerCompatibility> formManagers = new Dictionary<string, IPDAFormManagerCompatibility>();

        /// <summary>
        /// Records the form manager of the PDA with this name.
        /// </summary>
        public static void SetCompat(string configID, IPDAFormManagerCompatibility formManager)
        {
            lock (formManagers)
                formManagers[configID] = formManager;
        }

        /// <summary>
        /// The form manager of the PDA with this name; null when it has none.
        /// </summary>
        public static IPDAFormManagerCompatibility Compat(string configID)
        {
            IPDAFormManagerCompatibility formManager;
            lock (formManagers)
                return formManagers.TryGetValue(configID, out formManager) ? formManager : null;
        }
    }
}
