namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// The smart column (eCord) of a sample manager's column.
    /// </summary>
    public interface IRemoteSmartColumn
    {
        /// <summary>
        /// The column's usage summary (injections, sample sets).
        /// </summary>
        string SmartColumnSummaryData { get; }

        void SetSmartColumnInjectionCountThreshold(int injections);
    }
}
