namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// The role of a module in the system.
    /// </summary>
    public enum SystemRole
    {
        sM2p0,
        COLUMN_MANAGER,
        /// <summary>
        /// The module that heats the columns: the column manager.
        /// </summary>
        ColumnHeater = COLUMN_MANAGER,
        PDA_DETECTOR,
        /// <summary>
        /// The TUV (tunable UV) detector.
        /// </summary>
        TUV,
        RI_DETECTOR,
    }
}
