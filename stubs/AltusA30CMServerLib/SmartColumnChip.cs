// Stand-in for the column manager's driver type library (AltusA30CMServerLib): the eCord chip of
// one column on the simulated column manager.
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Security;

namespace AltusA30CMServerLib
{
    /// <summary>
    /// A column's eCord: its manufacturing data, its usage and the user's comment.
    /// </summary>
    internal class SmartColumnChip
    {
        private int eCord;
        private string moduleSerial;

        /// <summary>
        /// Injections made on the column.
        /// </summary>
        public int Injections = 0;

        /// <summary>
        /// Injections after which the column asks for maintenance.
        /// </summary>
        public int InjectionThreshold = 0;

        public string UserComment = "";

        public SmartColumnChip(int eCord, string moduleSerial)
        {
            this.eCord = eCord;
            this.moduleSerial = moduleSerial;
        }

        /// <summary>
        /// The column's name.
        /// </summary>
        public string ColumnName
        {
            get { return "Column " + (eCord + 1); }
        }

        private string ColumnSerial
        {
            get { return moduleSerial + "-" + (eCord + 1); }
        }

        private string BatchNumber
        {
            get { return "B" + moduleSerial; }
        }

        /// <summary>
        /// The column's manufacturing data.
        /// </summary>
        public string ManufacturingXml()
        {
            return string.Format("<ManufacturingInfo><ColumnName>{0}</ColumnName><PartNumber>{1}</PartNumber>" +
                "<SerialNumber>{2}</SerialNumber><BatchNumber>{3}</BatchNumber></ManufacturingInfo>",
                ColumnName, 1000 + eCord, SecurityElement.Escape(ColumnSerial), SecurityElement.Escape(BatchNumber));
        }

        /// <summary>
        /// The column's usage summary.
        /// </summary>
        public string SummaryXml()
        {
            return string.Format(CultureInfo.InvariantCulture,
                "<SumInfo><TotalInjections>{0}</TotalInjections><InjectCountThreshold>{1}</InjectCountThreshold></SumInfo>",
                Injections, InjectionThreshold);
        }

        /// <summary>
        /// The column's user comment record.
        /// </summary>
        public string UserCommentXml()
        {
            return string.Format("<UserCommentInfo><UserComment>{0}</UserComment></UserCommentInfo>",
                SecurityElement.Escape(UserComment));
        }

        /// <summary>
        /// Writes the manufacturing file: a zip of the column's and its batch's QC reports.
        /// </summary>
        public void WriteFile(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create))
            {
                WriteEntry(zip, "column.html", string.Format("<html><body><h1>{0}</h1><p>Serial number {1}</p></body></html>",
                    ColumnName, SecurityElement.Escape(ColumnSerial)));
                WriteEntry(zip, "batch.html", string.Format("<html><body><h1>Batch {0}</h1></body></html>",
                    SecurityElement.Escape(BatchNumber)));
            }
        }

        private static void WriteEntry(ZipArchive zip, string name, string text)
        {
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open()))
                writer.Write(text);
        }
    }
}
