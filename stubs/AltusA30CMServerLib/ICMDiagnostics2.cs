// Stand-in for the column manager's driver type library (AltusA30CMServerLib, a COM type library
// that can't be had here): the smart-column (eCord) interface of the column manager driver.
namespace AltusA30CMServerLib
{
    /// <summary>
    /// The eCord chips of the columns on a column manager.
    /// </summary>
    public interface ICMDiagnostics2
    {
        /// <summary>
        /// Reads an eCord's data of a kind: 0 manufacturing, 1 summary, 2 sample sets and comment.
        /// </summary>
        void SCReadData(int eCord, int dataType, out string data);

        /// <summary>
        /// Writes an eCord's manufacturing file (a zip of its QC reports) to the path.
        /// </summary>
        void SCReadFile(int eCord, string path);

        void SCSetInjCntThreshold(int eCord, int injections);

        void SCSetUserComment(int eCord, string comment);

        void SCGetUserComment(int eCord, out string comment);
    }
}
