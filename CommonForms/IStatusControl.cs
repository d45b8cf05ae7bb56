namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A module's status tile, as the console's system view drives it.
    /// </summary>
    public interface IStatusControl
    {
        /// <summary>
        /// Brings the tile up to date now.
        /// </summary>
        void UpdateControl();

        /// <summary>
        /// One line for each maintenance counter over its threshold; empty when none is.
        /// </summary>
        string MaintenanceThresholdExceededText { get; }

        /// <summary>
        /// Where the tile sorts among the system's tiles.
        /// </summary>
        int SystemRank { get; }

        /// <summary>
        /// Shows the module's dialog for a named method setting; outputXml is the changed
        /// settings, or null when nothing changed.
        /// </summary>
        void ShowInstDialog(string name, string inputXml, out string outputXml);
    }
}
