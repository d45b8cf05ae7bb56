using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Menus;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Utilities;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The Column page of a sample manager: its smart column's name, part and serial number, the
    /// column's picture, its injection and sample-set counters, a tool bar back to the system and
    /// the menu the column's pages share (AddMenu). Each time it is shown it reads the smart column
    /// again and unpacks the column's QC reports (columnQC.html, batchQC.html) where the column's
    /// document pages look for them; the counters are brought up to date while it shows.
    /// </summary>
    public class ColumnTopForm : ConsoleForm
    {
        /// <summary>
        /// The page's tool bar; its Close button goes back to the system view.
        /// </summary>
        public ConsoleToolBar toolbar = null;

        private IRemoteSM iRemoteSM = null;
        private string columnName = string.Empty;
        private string partNumber = string.Empty;
        private string serialNumber = string.Empty;
        private ConsoleLabel nameLabel = new ConsoleLabel();
        private ConsoleLabel partLabel = new ConsoleLabel();
        private ConsoleLabel serialLabel = new ConsoleLabel();
        private ColumnInstrumentImage image = null;
        private ColumnInjectionCountCounterControl injectionCounter = null;
        private TotalSampleSetsCounterControl sampleSetsCounter = null;
        private RealtimeThread realtimeThread = null;

        /// <summary>
        /// The page of the column on this sample manager.
        /// </summary>
        public ColumnTopForm(IRemoteSM iRemote)
        {
            iRemoteSM = iRemote;
            Text = Resources.GetString("ColumnName");
            image = new ColumnInstrumentImage(iRemoteSM.Name);
            image.Location = new System.Drawing.Point(110, 40);
            nameLabel.SetBounds(200, 40, 400, 24);
            nameLabel.ConsoleFontStyle = FontStyleType.Bold;
            partLabel.SetBounds(200, 66, 400, 18);
            serialLabel.SetBounds(200, 86, 400, 18);
            injectionCounter = new ColumnInjectionCountCounterControl(iRemoteSM);
            injectionCounter.Location = new System.Drawing.Point(200, 120);
            sampleSetsCounter = new TotalSampleSetsCounterControl(iRemoteSM);
            sampleSetsCounter.Location = new System.Drawing.Point(200, 190);
            Controls.AddRange(new Control[] { image, nameLabel, partLabel, serialLabel, injectionCounter, sampleSetsCounter });
            toolbar = new ConsoleToolBar(Size, new ConsoleToolBar.ToolButton[] { ConsoleToolBar.ToolButton.Close });
            toolbar.SetButtonDelegate(ConsoleToolBar.ToolButton.Close, new ConsoleToolBar.ToolButtonDelegate(Globals.ReturnHome_Click));
            Controls.Add(toolbar);
            AddMenu(this);
            ConsoleStyles.ChangeBackground(this, BackgroundStyleType.RftfChild);
            ReadColumn();
            realtimeThread = new RealtimeThread(this);
            realtimeThread.RealTimeThreadEvent += realtimeThread_RealTimeThreadEvent;
            realtimeThread.DisplayStatusDataEvent += realtimeThread_DisplayStatusDataEvent;
            VisibleChanged += delegate
            {
                if (Visible)
                    ReadColumn();
                realtimeThread.EnableUpdates = Visible;
            };
        }

        /// <summary>
        /// The page's tool bar.
        /// </summary>
        public override ConsoleToolBar ToolBar
        {
            get { return toolbar; }
        }

        /// <summary>
        /// The smart column's name; "" when the column has none.
        /// </summary>
        public string ColumnName
        {
            get { return columnName; }
        }

        /// <summary>
        /// The smart column's part number; "" when the column has none.
        /// </summary>
        public string PartNumber
        {
            get { return partNumber; }
        }

        /// <summary>
        /// The smart column's serial number; "" when the column has none.
        /// </summary>
        public string SerialNumber
        {
            get { return serialNumber; }
        }

        /// <summary>
        /// Adds the column's menu to a page of the column; the menu.
        /// </summary>
        public override MenuControl AddMenu(Form f)
        {
            MenuControl menu = Globals.CreateMenu();
            Globals.AddHelpMenu(menu);
            menu.Dock = DockStyle.Top;
            f.Controls.Add(menu);
            return menu;
        }

        /// <summary>
        /// Reads the smart column's manufacturing data into the header, and unpacks its QC reports.
        /// </summary>
        private void ReadColumn()
        {
            string data = ((IRemoteSmartColumn)iRemoteSM).SmartColumnManufacturingData;
            columnName = partNumber = serialNumber = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(data))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(data);
                    XmlElement root = doc.DocumentElement;
                    columnName = root["ColumnName"] != null ? root["ColumnName"].InnerText : string.Empty;
                    partNumber = root["PartNumber"] != null ? root["PartNumber"].InnerText : string.Empty;
                    serialNumber = root["SerialNumber"] != null ? root["SerialNumber"].InnerText : string.Empty;
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex, "ColumnTopForm");
            }
            nameLabel.Text = columnName;
            partLabel.Text = Resources.GetString("ColumnDocument_PartNumber") + partNumber;
            serialLabel.Text = Resources.GetString("ColumnDocument_SerialNumber") + serialNumber;
            UnpackReports();
        }

        /// <summary>
        /// Writes the column's manufacturing file to column.zip in the system's temporary folder
        /// (the temporary path, or its subfolder named after the system style), extracts it there
        /// through the zip library and copies column.html and batch.html to columnQC.html and
        /// batchQC.html. The reports of an earlier column are removed first, so none is left when
        /// the file can't be read or the zip library refuses it.
        /// </summary>
        private void UnpackReports()
        {
            try
            {
                string folder = Path.GetTempPath();
                if (Globals.systemStyle.Name != null)
                    folder = Path.Combine(folder, Globals.systemStyle.Name);
                Directory.CreateDirectory(folder);
                foreach (string name in new string[] { "column.zip", "column.html", "batch.html", "columnQC.html", "batchQC.html" })
                    File.Delete(Path.Combine(folder, name));
                byte[] file = ((IRemoteSmartColumn)iRemoteSM).ReadSmartColumnManufacturingDataFile();
                if (file == null || file.Length == 0)
                    return;
                string zipPath = Path.Combine(folder, "column.zip");
                File.WriteAllBytes(zipPath, file);
                // The program's key for the zip library, set before an archive is opened.
                Xceed.Zip.Licenser.LicenseKey = "<XCEED_ZIP_LICENSE_KEY>";
                Xceed.Zip.ZipArchive zipArchive = new Xceed.Zip.ZipArchive(new Xceed.FileSystem.DiskFile(zipPath));
                zipArchive.CopyFilesTo(new Xceed.FileSystem.DiskFolder(folder), true, true);
                File.Copy(Path.Combine(folder, "column.html"), Path.Combine(folder, "columnQC.html"));
                File.Copy(Path.Combine(folder, "batch.html"), Path.Combine(folder, "batchQC.html"));
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex, "ColumnTopForm");
            }
        }

        private void realtimeThread_RealTimeThreadEvent(out object statusObject)
        {
            statusObject = ((IRemoteSmartColumn)iRemoteSM).SmartColumnSummaryData;
        }

        private void realtimeThread_DisplayStatusDataEvent(object statusObject)
        {
            try
            {
                injectionCounter.UpdateControl((string)statusObject);
                sampleSetsCounter.UpdateControl((string)statusObject);
                Offline = !iRemoteSM.IsOnLine;
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex, "ColumnTopForm");
            }
        }
    }
}
