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

        /// <summary>
        /// The column's manufacturing data (name, part and serial number); "" when it can't be read.
        /// </summary>
        string SmartColumnManufacturingData { get; }

        /// <summary>
        /// The column's manufacturing file (a zip of its QC reports); empty when it can't be read.
        /// </summary>
        byte[] ReadSmartColumnManufacturingDataFile();
    }
}
