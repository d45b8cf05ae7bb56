/*
 * Tests the column pages that a sample manager gets: the constructor builds a system of one "SM#"
 * module, publishes it in Globals.s_IRemote, opens the main console form and takes the
 * ColumnFormManager registered as "Column@" plus the id. Tests show pages by choosing navigator
 * nodes, pump the Windows Forms message loop while they wait, answer modal dialogs from a timer,
 * and reach the page's private field and the protected OnClick by reflection. The system name, the
 * system style name and the registry values are shared state; each test sets them and Dispose or a
 * finally block puts them back. The style name is unique per test and names the temp folder where
 * the column's reports land, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using AltusA30SMServerLib;
using INSTRUMENTIFCLib;
using Microsoft.Win32;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Utilities;
using Xunit;

namespace Talrelor.ACQUITY.Tests
{
    /// <summary>
    /// 002's column pages as the start joins them to a sample manager: ColumnFormManager, the
    /// Column page, the Column QC, Batch QC and Care and Use pages with their tool bar, the
    /// injection and sample-set counters and the column's picture, over the simulated module.
    /// </summary>
    public class ColumnPagesTests : IDisposable
    {
        /// <summary>
        /// Key under the local machine hive where the Care and Use addresses are read; tests write
        /// and remove values there.
        /// </summary>
        private const string CareAndUseKey = @"Software\Talrelor\Instruments\SM";
        private static int serial = 0;
        /// <summary>
        /// ToString("000") pads to three digits, so the first test instance gets "F10COL001".
        /// </summary>
        private string serialNumber = "F10COL" + Interlocked.Increment(ref serial).ToString("000");
        /// <summary>
        /// The "N" format gives the Guid as 32 hex digits without hyphens, so the name is unique
        /// and fit for a folder name.
        /// </summary>
        private string styleName = "ColumnPagesTests" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Field initializers run before the constructor body, so these capture the values before
        /// the constructor changes them.
        /// </summary>
        private string previousSystemName = AcquitySettings.SystemName;
        private string previousStyleName = Globals.systemStyle.Name;
        private string id;
        private ConsoleMainForm main;
        private ColumnFormManager column;
        private SMServerClassClass module;

        public ColumnPagesTests()
        {
            id = "SM#" + serialNumber;
            // The sample manager's control panel names the system style after the system.
            AcquitySettings.SystemName = styleName;
            List<string> modules = new List<string> { id };
            // Pages reach the module's remote objects through Globals.s_IRemote, as Summary does
            // below.
            Globals.s_IRemote = Program.CreateSystem(modules);
            module = (SMServerClassClass)Instruments.Find(id);
            main = new ConsoleMainForm(modules);
            // The form is shown so that its MDI pages can become visible.
            main.Show();
            column = (ColumnFormManager)Globals.GetFormManager("Column@" + id);
        }

        public void Dispose()
        {
            // The form goes first, then the shared globals and settings are put back.
            main.Dispose();
            Globals.s_IRemote = null;
            AcquitySettings.SystemName = previousSystemName;
            Globals.systemStyle.Name = previousStyleName;
            // The folder exists only if the program fetched the column's files into it.
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
        }

        /// <summary>
        /// Where the column's reports are unpacked and looked for.
        /// </summary>
        private string Folder
        {
            get { return Path.Combine(Path.GetTempPath(), styleName); }
        }

        /// <summary>
        /// CallerLineNumber fills in the caller's line, so a timeout message points at the wait
        /// that failed.
        /// </summary>
        private static void PumpUntil(Func<bool> done, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 8000)
            {
                // DoEvents lets forms, timers and page updates run while the test waits, for up to
                // 8000 ms in 20 ms steps.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done(), "timed out at line " + line);
        }

        /// <summary>
        /// Answers the next dialog of this kind that is shown, from within its own message loop.
        /// </summary>
        private static void Answer<T>(Action<T> answer) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread, so it also fires inside a modal
            // dialog's own loop; it must be started before the click that opens the dialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Visible and Modal pick out the dialog shown with ShowDialog, not some other open
                // form of that type.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(form => form.Visible && form.Modal);
                if (dialog != null)
                {
                    // Stopped and disposed before answering, so each call answers exactly one
                    // dialog.
                    timer.Stop();
                    timer.Dispose();
                    answer(dialog);
                }
            };
            timer.Start();
        }

        private static void Click(Control control)
        {
            // A Control's Click event is raised through its protected OnClick, so reflection calls
            // it.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        private TreeNode ColumnNode
        {
            // Looks the node up by its Name key; this is null if the column has no node.
            get { return main.Navigator.Nodes[0].Nodes["Column"]; }
        }

        /// <summary>
        /// Chooses the navigator node of the column, or of its page of this name, and gives the
        /// page shown.
        /// </summary>
        private T Show<T>(string page = null) where T : Form
        {
            // Choosing the system node first makes choosing the column node a change every time,
            // so the page is shown, and read, again.
            main.Navigator.SelectedNode = main.Navigator.Nodes[0];
            main.Navigator.SelectedNode = page == null ? ColumnNode : ColumnNode.Nodes[page];
            // Single throws unless exactly one MDI child of that type exists.
            T form = main.MdiChildren.OfType<T>().Single();
            PumpUntil(() => form.Visible);
            return form;
        }

        private static string Document(ColumnDocumentForm form)
        {
            // The page's private address field: a file URL, a web address, or "" when there is no
            // report.
            return (string)typeof(ColumnDocumentForm).GetField("document", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static string[] Header(ColumnDocumentForm form)
        {
            // Finds each header control by name in all nested controls and takes the first match's
            // text.
            return new[] { "columnName", "partNumber", "serialNumber" }.Select(name => form.Controls.Find(name, true)[0].Text).ToArray();
        }

        private static ToolStripItem Button(ConsoleToolBar toolbar, string text)
        {
            // First throws if the tool bar has no item with that text.
            return toolbar.Items.Cast<ToolStripItem>().First(item => item.Text == text);
        }

        private string Summary(string element)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(((IRemoteSmartColumn)Globals.s_IRemote.GetRemoteInterface(id)).SmartColumnSummaryData);
            // The element must exist; a missing one makes InnerText throw NullReferenceException.
            return doc.DocumentElement[element].InnerText;
        }

        /// <summary>
        /// Shows the Care and Use page with the sample manager's registry key holding these
        /// values (and no other Care and Use address); its document.
        /// </summary>
        private string CareAndUse(params string[] namesAndValues)
        {
            // The finally block removes the values even when an assertion fails, so no address
            // leaks into another test.
            try
            {
                // Both addresses are removed first; OpenSubKey gives null when the key is missing,
                // and DeleteValue with false does not throw for a missing value.
                foreach (string name in new[] { "CareAndUseBEHURL", "CareAndUseHSSURL" })
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CareAndUseKey, true))
                        if (key != null)
                            key.DeleteValue(name, false);
                // Arguments come in name, value pairs: ("CareAndUseBEHURL", "x") writes one value;
                // an odd count would throw IndexOutOfRangeException.
                if (namesAndValues.Length > 0)
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CareAndUseKey))
                        for (int i = 0; i < namesAndValues.Length; i += 2)
                            key.SetValue(namesAndValues[i], namesAndValues[i + 1]);
                ColumnDocumentForm page = Show<ColumnDocumentForm>("Care and Use");
                Assert.Equal("Console - Care and Use", main.Text);
                return Document(page);
            }
            finally
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CareAndUseKey, true))
                    if (key != null)
                        foreach (string name in new[] { "CareAndUseBEHURL", "CareAndUseHSSURL" })
                            key.DeleteValue(name, false);
            }
        }

        [Fact]
        public void TheStartJoinsTheColumnOfTheSampleManagerAndItsPageShowsTheSmartColumn()
        {
            TreeNode system = main.Navigator.Nodes[0];
            Assert.Equal(new[] { id, "Column" }, system.Nodes.Cast<TreeNode>().Select(node => node.Name));
            // Compared by node text, while the nodes themselves are looked up by their Name key.
            Assert.Equal(new[] { "Column QC", "Batch QC", "Care and Use" }, ColumnNode.Nodes.Cast<TreeNode>().Select(node => node.Text));
            Assert.Equal("Column@" + id, column.InstrumentId);
            // The column has no control panel of its own.
            Assert.Null(column.ControlPanel);

            ColumnTopForm page = Show<ColumnTopForm>();
            Assert.Same(main, page.MdiParent);
            Assert.Equal("Console - Column", main.Text);
            Assert.Equal("C18 2.1x50mm", page.ColumnName);
            Assert.Equal("C18-2.1x50", page.PartNumber);
            // The column's serial is the module's with "COL" in front, e.g. "COLF10COL001".
            Assert.Equal("COL" + serialNumber, page.SerialNumber);
            Assert.Contains(page.Controls.OfType<ConsoleLabel>(), label => label.Text == "Serial number: COL" + serialNumber);

            // The page reads the column again each time it is shown.
            module.ColumnName = "HSS T3 2.1x100mm";
            page = Show<ColumnTopForm>();
            Assert.Equal("HSS T3 2.1x100mm", page.ColumnName);

            Button(page.toolbar, "Close").PerformClick();
            Assert.False(page.Visible);
            // Closing hides the page and the title goes back to the system's.
            Assert.Equal("Console - System", main.Text);
        }

        [Fact]
        public void TheQCPagesShowTheirReportWhereItIsThereAndTheHeaderEitherWay()
        {
            // Behind the zip library's licence, which refuses the program's placeholder key, the
            // column's file is fetched but nothing is unpacked.
            Assert.True(File.Exists(Path.Combine(Folder, "column.zip")));
            Assert.False(File.Exists(Path.Combine(Folder, "column.html")));
            ColumnDocumentForm page = Show<ColumnDocumentForm>("Column QC");
            Assert.Equal("Console - Column QC", main.Text);
            // The header shows the name bare and the part and serial numbers with their labels.
            Assert.Equal(new[] { "C18 2.1x50mm", "Part number: C18-2.1x50", "Serial number: COL" + serialNumber }, Header(page));
            // With no report file the page's address stays empty.
            Assert.Equal("", Document(page));

            File.WriteAllText(Path.Combine(Folder, "columnQC.html"), "<html><body>Column QC</body></html>");
            File.WriteAllText(Path.Combine(Folder, "batchQC.html"), "<html><body>Batch QC</body></html>");
            Show<ColumnDocumentForm>("Column QC");
            Assert.Equal("file:///" + Path.Combine(Folder, "columnQC.html"), Document(page));
            Show<ColumnDocumentForm>("Batch QC");
            Assert.Equal("Console - Batch QC", main.Text);
            Assert.Equal("file:///" + Path.Combine(Folder, "batchQC.html"), Document(page));
            Assert.Equal("C18 2.1x50mm", Header(page)[0]);

            // Showing the Column page unpacks the column's reports anew: an earlier column's go.
            Show<ColumnTopForm>();
            Assert.False(File.Exists(Path.Combine(Folder, "batchQC.html")));
            Show<ColumnDocumentForm>("Batch QC");
            Assert.Equal("", Document(page));
        }

        [Fact]
        public void TheCareAndUsePageTakesItsAddressFromTheRegistryByTheColumnsKind()
        {
            Assert.Equal("http://care.invalid/beh", CareAndUse("CareAndUseBEHURL", "http://care.invalid/beh", "CareAndUseHSSURL", "http://care.invalid/hss"));
            module.ColumnName = "HSS T3 2.1x100mm";
            // Showing the Column page reads the new name again, which the Care and Use page then
            // uses to pick the address.
            Show<ColumnTopForm>();
            Assert.Equal("http://care.invalid/hss", CareAndUse("CareAndUseBEHURL", "http://care.invalid/beh", "CareAndUseHSSURL", "http://care.invalid/hss"));
        }

        [Fact]
        public void AnEmptyOrMissingCareAndUseAddressShowsABlankPage()
        {
            Assert.Equal("http://care.invalid/beh", CareAndUse("CareAndUseBEHURL", "http://care.invalid/beh"));
            // An empty address gives a blank page rather than some other address.
            Assert.Equal("", CareAndUse("CareAndUseBEHURL", ""));
            Assert.Equal("http://care.invalid/beh", CareAndUse("CareAndUseBEHURL", "http://care.invalid/beh"));
            // Only the HSS address is set while the column is not an HSS one, so the page is
            // blank.
            Assert.Equal("", CareAndUse("CareAndUseHSSURL", "http://care.invalid/hss"));
        }

        [Fact]
        public void TheDocumentToolBarPrintsSavesAndCloses()
        {
            ColumnDocumentForm page = Show<ColumnDocumentForm>("Column QC");
            StringWriter trace = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(trace);
            // The listener catches what the page traces while printing and saving.
            Trace.Listeners.Add(listener);
            try
            {
                Button(page.toolbar, "Print").PerformClick();
                Button(page.toolbar, "Save").PerformClick();
            }
            finally
            {
                // Removed even on failure, so later tests do not write into this listener.
                Trace.Listeners.Remove(listener);
            }
            // The print and save dialogs are asked for (Mono's browser has neither, and says so).
            Assert.Contains("ShowPrintDialog", trace.ToString());
            Assert.Contains("ShowSaveAsDialog", trace.ToString());
            Assert.True(page.Visible);
            // The browser's page-setup values for margin and footer are set in the current user's
            // registry; the strings are compared as written.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\PageSetup"))
            {
                Assert.Equal("0.50000", key.GetValue("margin_top"));
                Assert.Equal("&b&d &t&b&bPage: &p of &P", key.GetValue("footer"));
            }

            Button(page.toolbar, "Close").PerformClick();
            Assert.False(page.Visible);
            Assert.Equal("Console - System", main.Text);
        }

        [Fact]
        public void TheInjectionCounterShowsTheColumnsInjectionsAndSetsItsThreshold()
        {
            // Assert.Single fails unless there is exactly one counter and returns it.
            ICounterControl counter = Assert.Single(column.CounterControls);
            Assert.Same(counter, column.CounterControls[0]);
            module.SetInjCnt(12);
            // The counter does not follow the module by itself here; UpdateControl reads the new
            // count.
            counter.UpdateControl();
            Assert.Equal(12, counter.CounterValue);
            // 1000 is the threshold before any has been set.
            Assert.Equal(1000, counter.Threshold);
            Assert.Equal("Column injections", counter.Caption);
            Assert.Equal("injections", counter.Units);

            MaintenanceCounterControl control = counter.CounterControl.Controls.OfType<MaintenanceCounterControl>().First();
            // Registered before the click, since the click blocks in the dialog's own loop until
            // the timer answers it.
            Answer<SetMaintenanceLevelForm>(dialog => { dialog.Setting = 500; dialog.DialogResult = DialogResult.OK; });
            Click(control);
            // The new threshold is already in the module's summary when the click returns.
            Assert.Equal("500", Summary("InjectCountThreshold"));

            // A cancelled dialog leaves the threshold.
            Answer<SetMaintenanceLevelForm>(dialog => { dialog.Setting = 700; dialog.DialogResult = DialogResult.Cancel; });
            Click(control);
            Assert.Equal("500", Summary("InjectCountThreshold"));
            counter.UpdateControl();
            Assert.Equal(500, counter.Threshold);
        }

        [Fact]
        public void TheColumnPageCountsTheColumnsSampleSetsAndInjections()
        {
            // The counters on the shown page update without UpdateControl, so the test only pumps
            // messages until they match.
            ColumnTopForm page = Show<ColumnTopForm>();
            TotalSampleSetsCounterControl sampleSets = page.Controls.OfType<TotalSampleSetsCounterControl>().Single();
            ICounterControl injections = page.Controls.OfType<ColumnInjectionCountCounterControl>().Single();
            Assert.Equal("Total sample sets", sampleSets.Caption);
            Assert.Equal("sample sets", sampleSets.Units);
            module.ColumnSampleSets = 7;
            module.SetInjCnt(40);
            PumpUntil(() => sampleSets.CounterValue == 7 && injections.CounterValue == 40);
        }

        [Fact]
        public void AnUnreadableSummaryLeavesTheCountersAsTheyWere()
        {
            ColumnInjectionCountCounterControl injections = (ColumnInjectionCountCounterControl)column.CounterControls[0];
            TotalSampleSetsCounterControl sampleSets = new TotalSampleSetsCounterControl((IRemoteSM)Globals.s_IRemote.GetRemoteInterface(id));
            module.ColumnSampleSets = 3;
            module.SetInjCnt(5);
            // Reads the real values first, so the empty-summary calls below have something to
            // keep.
            injections.UpdateControl();
            sampleSets.UpdateControl();
            // The remote's failure value is an empty summary.
            injections.UpdateControl("");
            sampleSets.UpdateControl("");
            Assert.Equal(5, injections.CounterValue);
            Assert.Equal(3, sampleSets.CounterValue);
        }

        [Fact]
        public void TheColumnsPictureIsItsImageWithItsName()
        {
            InstrumentImage image = column.Image;
            Assert.IsType<ColumnInstrumentImage>(image);
            // The image is made once and then reused.
            Assert.Same(image, column.Image);
            Assert.Equal(id + "_Column", image.ModuleName);
            Assert.Equal("Column", image.ToolTipText);
            Assert.NotNull(image.Controls.OfType<PictureBox>().Single().Image);
        }

        [Fact]
        public void TheInstrumentIdGivesTheRemoteTheSerialNumberAndTheShortName()
        {
            column.UseLongName = true;
            // The long name puts the part of the id after "#" into "(s/n ...)".
            Assert.Equal("Column (s/n " + serialNumber + ")", column.TopFormNodeName);

            // Without "@" the whole id names the remote object.
            ColumnFormManager whole = new ColumnFormManager();
            // The two delegates are passed as no-ops; this manager is not joined to the system.
            whole.Initialize(id, main, delegate { }, delegate { });
            Assert.Equal(id + "_Column", whole.Image.ModuleName);

            // A "#" at the start gives no serial number.
            ColumnFormManager noSerial = new ColumnFormManager();
            noSerial.Initialize("#" + serialNumber, main, delegate { }, delegate { });
            noSerial.UseLongName = true;
            // An id that starts with "#" leaves nothing before it for the remote, and the serial
            // part is empty.
            Assert.Equal("Column (s/n )", noSerial.TopFormNodeName);
        }
    }
}
