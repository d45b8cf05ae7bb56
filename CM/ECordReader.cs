/*
 * Keeps the electronic column records (ECords) of a remote column manager current by polling them
 * on one background thread. The constructor creates a file-data object and a column-data object
 * for each ECord index. It then starts a loop that updates at most two of these per pass: first
 * one that is on display, then the next one in turn. Each data object decides for itself whether
 * it needs an update, either because TriggerUpdate was called or because its displayed or
 * background interval has run out. It signals completion through its UpdateCompleted event, which
 * is raised on the reading thread. Callers reach the objects through FileDataSet and
 * ColumnDataSet.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    public class ECordReader : IDisposable
    {
        #region Members

        /// <summary>
        /// The same remote handle is passed to every data object, so all of them switch the one
        /// shared SelectedColumn on it.
        /// </summary>
        private IRemoteCM iRemoteCM;
        private Thread eCordReadingThread = null;
        /// <summary>
        /// Sets the number of entries in each dictionary; keys run from 0 to this count minus one.
        /// </summary>
        private int numberOfColumns = 0;
        /// <summary>
        /// Both dictionaries are filled only in the constructor, so the reading thread and callers
        /// share them without locking.
        /// </summary>
        private Dictionary<int, ECordFileData> fileDatas = new Dictionary<int, ECordFileData>();
        private Dictionary<int, ECordColumnData> columnDatas = new Dictionary<int, ECordColumnData>();
        #endregion

        #region Construction / Destruction

        /// <summary>
        /// The dictionaries are filled before the thread starts, so the loop never sees a missing
        /// key.
        /// </summary>
        public ECordReader(IRemoteCM iRemote)
        {
            iRemoteCM = iRemote;
            numberOfColumns = CMGlobals.Compat(iRemoteCM.Name).NumEcords;
            for (int i = 0; i < numberOfColumns; i++)
            {
                fileDatas.Add(i, new ECordFileData(iRemoteCM, i));
                columnDatas.Add(i, new ECordColumnData(iRemoteCM, i));
            }

            eCordReadingThread = new Thread(new ThreadStart(readingThread));
            // As a background thread it does not keep the process alive on exit.
            eCordReadingThread.IsBackground = true;
            eCordReadingThread.Start();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns the live dictionary, not a copy; callers set IsDisplayed, the intervals or
        /// TriggerUpdate on its entries to steer the reading thread.
        /// </summary>
        public Dictionary<int, ECordFileData> FileDataSet
        {
            get { return fileDatas; }
        }

        public Dictionary<int, ECordColumnData> ColumnDataSet
        {
            get { return columnDatas; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Runs forever in two scans per pass. The first scan serves the lowest-numbered displayed
        /// item that needs an update. The second scan resumes round-robin from the last updated
        /// index. At each index the column data is checked before the file data, and each scan
        /// updates at most one item.
        /// </summary>
        private void readingThread()
        {
            int lastUpdatedColumnNumber = 0;

            while (true)
            {
                try
                {
                    // if a datablock is on display, try and update that instead
                    for (int i = 0; i < numberOfColumns; i++)
                    {
                        // A displayed item is served here even if the round-robin scan below has
                        // not reached its index yet.
                        if (columnDatas[i].UpdateRequired && columnDatas[i].IsDisplayed)
                        {
                            columnDatas[i].Update();
                            break;
                        }
                        else if (fileDatas[i].UpdateRequired && fileDatas[i].IsDisplayed)
                        {
                            fileDatas[i].Update();
                            break;
                        }
                    }

                    // With 3 ECords and only index 1 due: index 1 is updated and the index becomes
                    // 1. On the next pass indices 1 and 2 are idle, so reaching index 2 resets it
                    // to 0.
                    for (int i = lastUpdatedColumnNumber; i < numberOfColumns; i++)
                    {
                        if (columnDatas[i].UpdateRequired)
                        {
                            columnDatas[i].Update();
                            // The next pass starts again at this same index rather than the one
                            // after it, so an item still due, such as a column read being retried,
                            // is checked first.
                            lastUpdatedColumnNumber = i;
                            break;
                        }
                        else if (fileDatas[i].UpdateRequired)
                        {
                            fileDatas[i].Update();
                            lastUpdatedColumnNumber = i;
                            break;
                        }
                        else if (i == numberOfColumns - 1) { lastUpdatedColumnNumber = 0; }
                    }
                }
                catch (ThreadAbortException)
                {
                    // Dispose stops the thread by aborting it, and that ends up here.
                    return;
                }
                catch (Exception ex)
                {
                    // Any other failure is only logged and the loop goes on.
                    // lastUpdatedColumnNumber keeps its value, so no pause follows.
                    TraceLog.WriteException(ex);
                }

                // The loop pauses only when the round-robin index is 0, either after a full idle
                // scan or after updating index 0. Otherwise it loops at once to serve the next due
                // item.
                if (lastUpdatedColumnNumber == 0) Thread.Sleep(500);
            }
        }

        public void Dispose()
        {
            // Aborting raises ThreadAbortException inside readingThread, which returns from the
            // loop.
            eCordReadingThread.Abort();
        }
        #endregion

        #region ECord Base Data

        /// <summary>
        /// Holds the shared scheduling state for one ECord index. Subclasses fetch the data in
        /// Update and must call OnUpdateCompleted, or the item stays due.
        /// </summary>
        public abstract class ECordBaseData
        {
            protected IRemoteCM iRemoteCM;

            private bool updateRequired = false;
            /// <summary>
            /// MinValue marks that no update has completed yet; HasUpdated tests for it.
            /// </summary>
            private DateTime lastUpdate = DateTime.MinValue;
            private int eCordNumber = -1;
            protected bool isECordConnected = false;
            /// <summary>
            /// Intervals are in seconds; -1, or any value up to 0, turns periodic updates off, so
            /// only TriggerUpdate makes the item due.
            /// </summary>
            private int backgroundUpdateFrequency = -1;
            private int displayedUpdateFrequency = -1;
            private bool isDisplayed = false;

            public ECordBaseData(IRemoteCM iremotecm, int ecordnumber)
            {
                this.iRemoteCM = iremotecm;
                this.eCordNumber = ecordnumber;
            }

            /// <summary>
            /// Called on the reading thread whenever UpdateRequired is true.
            /// </summary>
            public abstract void Update();

            public delegate void UpdateCompletedHandler(object sender, EventArgs e);
            public event UpdateCompletedHandler UpdateCompleted;
            /// <summary>
            /// Clears the due state and stamps the time, then raises the event on the reading
            /// thread. A TriggerUpdate made while the update was running is cleared here as well.
            /// </summary>
            protected virtual void OnUpdateCompleted(EventArgs e)
            {
                lastUpdate = DateTime.Now;
                updateRequired = false;
                if (UpdateCompleted != null) UpdateCompleted(this, e);
            }

            /// <summary>
            /// Chooses the displayed interval while the item is on screen and the background
            /// interval otherwise.
            /// </summary>
            private int UpdateFrequency
            {
                get
                {
                    if (this.IsDisplayed) return this.DisplayedUpdateFrequency;
                    else return this.BackgroundUpdateFrequency;
                }
            }

            public bool HasUpdated
            {
                get { return (LastUpdate != DateTime.MinValue); }
            }

            /// <summary>
            /// True from the moment the item becomes due until OnUpdateCompleted runs.
            /// </summary>
            public bool Updating
            {
                get { return UpdateRequired; }
            }

            /// <summary>
            /// With an interval of 5 and a last update at 10:00:00, this turns true after 10:00:05.
            /// While LastUpdate is still MinValue, any positive interval makes the item due at
            /// once.
            /// </summary>
            public bool UpdateRequired
            {
                get
                {
                    if (updateRequired) return true;
                    else if (UpdateFrequency > 0) return (LastUpdate.AddSeconds(UpdateFrequency) < DateTime.Now);
                    else return false;
                }
            }

            public DateTime LastUpdate
            {
                get { return lastUpdate; }
            } 
            public int ECordNumber
            {
                get { return eCordNumber; }
            }

            public bool IsECordConnected
            {
                get { return isECordConnected; }
            }

            public int BackgroundUpdateFrequency
            {
                get { return backgroundUpdateFrequency; }
                set { backgroundUpdateFrequency = value; }
            }

            public int DisplayedUpdateFrequency
            {
                get { return displayedUpdateFrequency; }
                set { displayedUpdateFrequency = value; }
            }

            public bool IsDisplayed
            {
                get { return isDisplayed; }
                set { isDisplayed = value; }
            }

            /// <summary>
            /// Marks the item due on the next pass of the reading thread, whatever the intervals
            /// are.
            /// </summary>
            public void TriggerUpdate()
            {
                updateRequired = true;
            }
        }
        #endregion

        #region File Data

        /// <summary>
        /// Reads one ECord's manufacturing data file, writes it to disk as a zip archive and
        /// extracts it to a temporary folder. It then exposes the extracted and copied HTML paths.
        /// </summary>
        public class ECordFileData : ECordBaseData
        {
            #region Members

            /// <summary>
            /// Guards only the data reference; the array is handed out as is.
            /// </summary>
            private object datalock = new object();
            private byte[] data = null;
            private string columnInPath = string.Empty;
            private string columnOutPath = string.Empty;
            private string batchInPath = string.Empty;
            private string batchOutPath = string.Empty;
            #endregion

            #region Construction / Destruction

            public ECordFileData(IRemoteCM iremotecm, int ecordnumber) : base(iremotecm, ecordnumber)
            {
            }
            #endregion

            #region Methods

            /// <summary>
            /// Points SelectedColumn at this ECord just for the read, then restores the earlier
            /// selection so other users of the shared handle keep their column.
            /// </summary>
            public override void Update()
            {
                int tmp = ((IRemoteCMEcord)iRemoteCM).SelectedColumn;
                if (tmp != this.ECordNumber) ((IRemoteCMEcord)iRemoteCM).SelectedColumn = this.ECordNumber;
                byte[] tmpdata = ((IRemoteCMEcord)iRemoteCM).ReadSmartColumnManufacturingDataFile();
                if (tmp != ((IRemoteCMEcord)iRemoteCM).SelectedColumn) ((IRemoteCMEcord)iRemoteCM).SelectedColumn = tmp;

                lock (datalock)
                {
                    data = tmpdata;
                }
                // An ECord counts as connected only if the read returned a non-empty array.
                this.isECordConnected = !(this.Data == null || this.Data.Length == 0);

                // Files are written and the paths are set before the completion event, so handlers
                // can open them.
                readData();
                OnUpdateCompleted(EventArgs.Empty);
            }
            #endregion

            #region Properties

            /// <summary>
            /// Returns the same array the reader stored, not a copy.
            /// </summary>
            public byte[] Data
            {
                get { lock (datalock) { return data; } }
            }

            /// <summary>
            /// Stays empty until an extraction succeeds, and keeps its last value if a later one
            /// fails.
            /// </summary>
            public string ColumnInPath
            {
                get { return columnInPath; }
            }

            public string ColumnOutPath
            {
                get { return columnOutPath; }
            }

            public string BatchInPath
            {
                get { return batchInPath; }
            }

            public string BatchOutPath
            {
                get { return batchOutPath; }
            } 
            #endregion

            #region Private Methods

            /// <summary>
            /// Builds the same folder layout as readData: the temp path, then the system style name
            /// if it is set, then the ECord number. It removes the extracted files and ignores
            /// errors.
            /// </summary>
            private void deleteFiles()
            {
                string tmpPath = System.IO.Path.GetTempPath();
                string dirPath = tmpPath;
                if (Globals.systemStyle.Name != null) dirPath = System.IO.Path.Combine(tmpPath, Globals.systemStyle.Name);
                if (!System.IO.Directory.Exists(dirPath)) System.IO.Directory.CreateDirectory(dirPath);
                string columnPath = System.IO.Path.Combine(dirPath, Convert.ToString(this.ECordNumber));
                if (!System.IO.Directory.Exists(columnPath)) System.IO.Directory.CreateDirectory(columnPath);
                try
                {
                    System.IO.File.Delete(System.IO.Path.Combine(columnPath, "column.zip"));
                    System.IO.File.Delete(System.IO.Path.Combine(columnPath, "batch.html"));
                    System.IO.File.Delete(System.IO.Path.Combine(columnPath, "batchQC.html"));
                    System.IO.File.Delete(System.IO.Path.Combine(columnPath, "column.html"));
                    System.IO.File.Delete(System.IO.Path.Combine(columnPath, "columnQC.html"));
                    return;
                }
                catch (Exception)
                {
                    return;
                }
            }

            /// <summary>
            /// With data present, it replaces the zip in the ECord's temp folder and extracts it,
            /// then sets the four paths and copies column.html and batch.html to the QC names.
            /// Without data, it only removes the old files.
            /// </summary>
            private void readData()
            {
                if (this.Data != null && this.Data.Length > 0)
                {
                    try
                    {
                        string tmpPath = System.IO.Path.GetTempPath();
                        string dirPath = tmpPath;
                        // Each ECord gets its own subfolder named by its number, so archives from
                        // different ECords do not overwrite each other.
                        if (Globals.systemStyle.Name != null) dirPath = System.IO.Path.Combine(tmpPath, Globals.systemStyle.Name);
                        if (!System.IO.Directory.Exists(dirPath)) System.IO.Directory.CreateDirectory(dirPath);
                        string columnPath = System.IO.Path.Combine(dirPath, Convert.ToString(this.ECordNumber));
                        if (!System.IO.Directory.Exists(columnPath)) System.IO.Directory.CreateDirectory(columnPath);
                        try
                        {
                            // Old files are removed first and errors are ignored, so a locked file
                            // does not stop the new archive from being written.
                            System.IO.File.Delete(System.IO.Path.Combine(columnPath, "column.zip"));
                            System.IO.File.Delete(System.IO.Path.Combine(columnPath, "batch.html"));
                            System.IO.File.Delete(System.IO.Path.Combine(columnPath, "batchQC.html"));
                            System.IO.File.Delete(System.IO.Path.Combine(columnPath, "column.html"));
                            System.IO.File.Delete(System.IO.Path.Combine(columnPath, "columnQC.html"));
                        }
                        catch (Exception)
                        {
                        }
                        
                        string zipPath = System.IO.Path.Combine(columnPath, "column.zip");
                        // FileMode.Create truncates any archive left from an earlier read.
                        using (System.IO.FileStream fStream = new System.IO.FileStream(zipPath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                        {
                            fStream.Write(this.Data, 0, this.Data.Length);
                        }

                        // The library licence key is assigned before any archive is opened.
                        Xceed.Zip.Licenser.LicenseKey = "<XCEED_ZIP_LICENSE_KEY>";

                        Xceed.FileSystem.AbstractFile file = new Xceed.FileSystem.DiskFile(zipPath);
                        if (file != null)
                        {
                            try
                            {
                                Xceed.Zip.ZipArchive zipArchive = new Xceed.Zip.ZipArchive(file);
                                Xceed.FileSystem.DiskFolder folder = new Xceed.FileSystem.DiskFolder(columnPath);
                                // Extracts the archive's contents into the ECord's folder.
                                zipArchive.CopyFilesTo(folder, true, true);
                                columnInPath = System.IO.Path.Combine(columnPath, "column.html");
                                columnOutPath = System.IO.Path.Combine(columnPath, "ColumnQC.html");
                                batchInPath = System.IO.Path.Combine(columnPath, "batch.html");
                                batchOutPath = System.IO.Path.Combine(columnPath, "BatchQC.html");
                                // File.Copy without an overwrite flag throws if the target exists,
                                // and the catch below swallows that.
                                System.IO.File.Copy(columnInPath, columnOutPath);
                                System.IO.File.Copy(batchInPath, batchOutPath);
                            }
                            catch (Exception) { }
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceLog.WriteException(ex);
                    }
                }
                else
                {
                    // No data means no ECord is present, so stale files from an earlier read are
                    // removed.
                    string tmpPath = Path.GetTempPath();
                    string dirPath = tmpPath;
                    if (Globals.systemStyle.Name != null) dirPath = Path.Combine(tmpPath, Globals.systemStyle.Name);
                    if (!Directory.Exists(dirPath)) Directory.CreateDirectory(dirPath);
                    string columnPath = Path.Combine(dirPath, Convert.ToString(this.ECordNumber));
                    if (!Directory.Exists(columnPath)) Directory.CreateDirectory(columnPath);
                    try
                    {
                        File.Delete(Path.Combine(columnPath, "column.zip"));
                        File.Delete(Path.Combine(columnPath, "batch.html"));
                        File.Delete(Path.Combine(columnPath, "batchQC.html"));
                        File.Delete(Path.Combine(columnPath, "column.html"));
                        File.Delete(Path.Combine(columnPath, "columnQC.html"));
                        return;
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
            }

            /// <summary>
            /// Looks the resource up in the calling assembly's manifest and returns null when it is
            /// absent.
            /// </summary>
            private Image LoadImage(string imageName)
            {
                Assembly assem = Assembly.GetCallingAssembly();
                System.IO.Stream s = assem.GetManifestResourceStream(imageName);
                if (s != null)
                {
                    Bitmap bitmap = new Bitmap(s);
                    return bitmap;
                }
                else
                    return null;
            }

            /// <summary>
            /// Encodes the image as PNG in memory, then writes all of those bytes to the file in
            /// one read and one write.
            /// </summary>
            private void SaveImage(Image image, string filename)
            {
                System.IO.MemoryStream memStream = new System.IO.MemoryStream();
                image.Save(memStream, System.Drawing.Imaging.ImageFormat.Png);
                memStream.Position = 0;
                if (memStream.Length > 0)
                {
                    // Initialize the stream.
                    System.IO.BinaryReader Br = new System.IO.BinaryReader((Stream)memStream);
                    System.IO.BinaryWriter Bw = null;
                    System.IO.FileStream fileStream;
                    // Chain the streams.
                    fileStream = new System.IO.FileStream(filename, System.IO.FileMode.Create);
                    Bw = new System.IO.BinaryWriter(fileStream);

                    memStream.Seek(0, System.IO.SeekOrigin.Begin);
                    long bufferOffset = 0;
                    try
                    {
                        byte[] buffer = new byte[memStream.Length];
                        Br.Read(buffer, (int)bufferOffset, (int)memStream.Length);
                        Bw.Write(buffer, (int)bufferOffset, (int)memStream.Length);
                    }
                    catch (System.IO.EndOfStreamException)
                    {
                        // We have reached the end of the stream. Close the Input & Output streams
                        // after flusing the buffer
                    }

                    // Close all streams
                    Bw.Close();
                }
            }

            /// <summary>
            /// Copies an embedded image resource to a file on disk.
            /// </summary>
            private void GetAndSaveImage(string resourcePath, string filepath)
            {
                Image image = this.LoadImage(resourcePath);
                this.SaveImage(image, filepath);
            }

            #endregion
        }
        #endregion

        #region Column Data

        /// <summary>
        /// Reads one ECord's text records: manufacturing, summary, sample set and comment, and user
        /// comment. It retries a few times when some of them come back null.
        /// </summary>
        public class ECordColumnData : ECordBaseData
        {
            #region Members

            private object datalock = new object();
            /// <summary>
            /// Counts the passes made in a row with missing data; it resets to 0 once the update
            /// completes.
            /// </summary>
            private int retryAttempts = 0;

            private string smartColumnManufacturingData = string.Empty;
            private string smartColumnSummaryData = string.Empty;
            private string smartColumnSampleSetAndCommentData = string.Empty;
            private string smartColumnUserComment = string.Empty;
            #endregion

            #region Construction / Destruction

            public ECordColumnData(IRemoteCM iremotecm, int ecordnumber) : base(iremotecm, ecordnumber)
            {  
            }
            #endregion

            #region Methods

            /// <summary>
            /// Reads all four values into locals first and publishes them together. If any of the
            /// selection-based values is null, the update is left incomplete so the reading thread
            /// calls it again.
            /// </summary>
            public override void Update()
            {
                // Read by index, so it is fetched before SelectedColumn is touched.
                string tmp_smartColumnManufacturingData = ((IRemoteCMEcord)iRemoteCM).SmartColumnManufacturingData(this.ECordNumber);
                int selectedColumn = ((IRemoteCMEcord)iRemoteCM).SelectedColumn;
                if (selectedColumn != this.ECordNumber) ((IRemoteCMEcord)iRemoteCM).SelectedColumn = this.ECordNumber;
                string tmp_smartColumnSummaryData = ((IRemoteCMEcord)iRemoteCM).SmartColumnSummaryData;
                ((IRemoteCMEcord)iRemoteCM).SelectedColumn = this.ECordNumber;
                // SelectedColumn is set again before each selection-based read, so each value
                // belongs to this ECord.
                string tmp_smartColumnSampleSetAndCommentData = ((IRemoteCMEcord)iRemoteCM).SmartColumnSampleSetAndCommentData;
                ((IRemoteCMEcord)iRemoteCM).SelectedColumn = this.ECordNumber;
                string tmp_smartColumnUserComment; ((IRemoteCMEcord)iRemoteCM).GetSmartColumnUserComment(out tmp_smartColumnUserComment);
                // Restores the caller's selection once all reads are done.
                if (selectedColumn != ((IRemoteCMEcord)iRemoteCM).SelectedColumn) ((IRemoteCMEcord)iRemoteCM).SelectedColumn = selectedColumn;

                // All four fields are replaced in one locked step, so no getter runs between them.
                lock (datalock)
                {
                    smartColumnManufacturingData = tmp_smartColumnManufacturingData;
                    smartColumnSummaryData = tmp_smartColumnSummaryData;
                    smartColumnSampleSetAndCommentData = tmp_smartColumnSampleSetAndCommentData;
                    smartColumnUserComment = tmp_smartColumnUserComment;
                }
                // Connection is judged by the summary alone.
                this.isECordConnected = this.SmartColumnSummaryData != null;

                // On a miss it sleeps 1.5 s and stays due. Example: five null reads in a row give
                // retryAttempts 1 to 5. The sixth pass completes with whatever it got and resets
                // the counter.
                if ((this.SmartColumnSummaryData == null || this.SmartColumnSampleSetAndCommentData == null || this.SmartColumnUserComment == null) && retryAttempts < 5)
                {
                    Thread.Sleep(1500);
                    retryAttempts++;
                }
                else
                {
                    retryAttempts = 0;
                    OnUpdateCompleted(EventArgs.Empty);
                }
            }
            #endregion

            #region Properties

            public string SmartColumnManufacturingData
            {
                get { lock (datalock) { return smartColumnManufacturingData; } }
            }

            public string SmartColumnSummaryData
            {
                get { lock (datalock) { return smartColumnSummaryData; } }
            }

            public string SmartColumnSampleSetAndCommentData
            {
                get { lock (datalock) { return smartColumnSampleSetAndCommentData; } }
            }

            public string SmartColumnUserComment
            {
                get { lock (datalock) { return smartColumnUserComment; } }
            }
            #endregion
        }
        #endregion
    }
}
