namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// The eCord (smart column) data of the column that is selected on a column manager.
    /// </summary>
    public interface IRemoteCMEcord
    {
        /// <summary>
        /// Column whose eCord the other members read and write.
        /// </summary>
        int SelectedColumn { get; set; }

        string SmartColumnManufacturingData(int columnNumber);

        /// <summary>
        /// The selected column's manufacturing file (a zip of its QC reports).
        /// </summary>
        byte[] ReadSmartColumnManufacturingDataFile();

        string SmartColumnSummaryData { get; }

        string SmartColumnSampleSetAndCommentData { get; }

        void GetSmartColumnUserComment(out string comment);

        void SetSmartColumnUserComment(string comment);

        void SetSmartColumnInjectionCountThreshold(int columnNumber, int injections);
    }
}
