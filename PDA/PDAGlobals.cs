namespace Talrelor.ACQUITY
{
    /// <summary>
    /// What the PDA parts share: the form manager of each PDA, by its name.
    /// </summary>
    public static class PDAGlobals
    {
        /// <summary>
        /// The form manager of the PDA with this name (Globals.GetFormManager); null when it has
        /// none.
        /// </summary>
        public static IPDAFormManagerCompatibility Compat(string configID)
        {
            return Globals.GetFormManager(configID) as IPDAFormManagerCompatibility;
        }
    }
}
