/*
 * Drives the console main window end to end over systems of simulated modules. Open publishes a
 * new system in Globals.s_IRemote and shows the window. The helpers select navigator nodes, pump
 * messages and inspect visibility or LED pixels. Dispose releases interactive control, disposes
 * the window and clears the global. Each test instance gets its own serial suffix from a static
 * counter and the process id, so module IDs differ between facts and between test processes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using AltusA30CMServerLib;
using INSTRUMENTIFCLib;
using Talrelor.ACQUITY.Remote;
using Xunit;

namespace Talrelor.ACQUITY.Tests
{
    /// <summary>
    /// The console main window as Console.exe opens it over a system of simulated modules: the
    /// names of two modules of a kind, the system view, and leaving a page.
    /// </summary>
    public class ConsoleMainFormTests : IDisposable
    {
        private static int systems = 0;
        /// <summary>
        /// Interlocked.Increment gives each instance a distinct number even if instances are
        /// created concurrently; with process id 1234 the first suffix is "W1X1234".
        /// </summary>
        private string serial = "W" + Interlocked.Increment(ref systems) + "X" + Process.GetCurrentProcess().Id;
        private ConsoleMainForm main;

        /// <summary>
        /// Interactive control is released only if it is still held, before the window is disposed.
        /// Clearing s_IRemote last leaves no system published for the next fact.
        /// </summary>
        public void Dispose()
        {
            if (Globals.s_IRemote.RemoteSystem.IsInteractive)
                Globals.s_IRemote.RemoteSystem.ReleaseInteractive();
            main.Dispose();
            Globals.s_IRemote = null;
        }

        /// <summary>
        /// Publishes the system of these modules as the start does and opens the main window.
        /// </summary>
        private void Open(params string[] modules)
        {
            List<string> list = modules.ToList();
            // The window gets the same list, so its navigator matches the published system.
            Globals.s_IRemote = Program.CreateSystem(list);
            main = new ConsoleMainForm(list);
            main.Show();
        }

        private TreeNode Node(string text)
        {
            TreeNode system = main.Navigator.Nodes[0];
            // null returns the system root. Otherwise exactly one direct child must carry the
            // text, or Single throws.
            return text == null ? system : system.Nodes.Cast<TreeNode>().Single(node => node.Text == text);
        }

        private void Choose(TreeNode node)
        {
            main.Navigator.SelectedNode = node;
            // Processing messages lets the page switch caused by the selection finish before
            // anything is inspected.
            Application.DoEvents();
        }

        /// <summary>
        /// Waits up to 8 seconds, polling every 20 ms, and fails by assertion instead of returning
        /// a result.
        /// </summary>
        private static void PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 8000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        /// <summary>
        /// Closes the next modal box that opens, from within its own loop.
        /// </summary>
        private static void CloseNextBox()
        {
            // A forms timer ticks on the UI thread inside the modal box's own message loop, so it
            // can close a box that blocks the caller.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Visible && form.Modal);
                if (box != null)
                {
                    // The timer is disposed as soon as it finds a box, so exactly one box is
                    // closed; until then it keeps ticking every 50 ms.
                    timer.Dispose();
                    box.Close();
                }
            };
            timer.Start();
        }

        private static bool Shows(Control control)
        {
            // A control counts as shown only if it and every ancestor are Visible.
            for (; control != null; control = control.Parent)
                if (!control.Visible)
                    return false;
            return true;
        }

        /// <summary>
        /// True when the LED of this number (from 1) on the picture shows this state.
        /// </summary>
        private static bool Led(InstrumentImage image, int number, LED.Mode mode)
        {
            // Searches recursively for the PictureBox named ledPictureBox plus the number and
            // samples pixel (6, 6). The colours are compared through ToArgb because Color equality
            // also compares names.
            Color color = ((Bitmap)((PictureBox)image.Controls.Find("ledPictureBox" + number, true)[0]).Image).GetPixel(6, 6);
            return color.ToArgb() == ConsoleStatusLED.ModeColor(mode).ToArgb();
        }

        [Fact]
        public void TwoModulesOfAKindHaveTheirSerialNumbersAndEachColumnPageShowsItsOwnModule()
        {
            Open("CM#A" + serial, "CM#B" + serial, "SM#C" + serial, "SM#D" + serial, "TUV#E" + serial);

            // The two column managers are told apart by serial in parentheses. Each sample manager
            // brings its own column node labelled by serial, and the lone TUV keeps its plain
            // name.
            Assert.Equal(new[] { "Column manager (A" + serial + ")", "Column manager (B" + serial + ")",
                "Sample Manager C" + serial, "Column (s/n C" + serial + ")", "Sample Manager D" + serial,
                "Column (s/n D" + serial + ")", "TUV Detector" }, Node(null).Nodes.Cast<TreeNode>().Select(node => node.Text));
            Choose(Node("Column manager (B" + serial + ")"));
            Assert.Equal("Console - Column manager (B" + serial + ")", main.Text);

            foreach (string module in new[] { "C", "D" })
            {
                TreeNode column = Node("Column (s/n " + module + serial + ")");
                Choose(Node(null));
                Choose(column);
                // A column's serial is COL followed by its sample manager's letter and suffix, so
                // C gives COLC plus the suffix.
                Assert.Equal("COL" + module + serial, main.MdiChildren.OfType<ColumnTopForm>().Single(form => form.Visible).SerialNumber);
                Choose(column.Nodes["Column QC"]);
                Assert.Equal("Serial number: COL" + module + serial,
                    main.MdiChildren.OfType<ColumnDocumentForm>().Single(form => form.Visible).Controls.Find("serialNumber", true)[0].Text);
            }

            // Each module of a kind has its role: the second CM's counter reads CM-2.
            Choose(Node(null));
            ICounterControl second = Globals.GetFormManager("CM#B" + serial).CounterControls[0];
            // The caption arrives with the status updates, hence the wait.
            PumpUntil(() => second.Caption == "CM-2 Valve cycles");
        }

        [Fact]
        public void TheSystemViewStacksThePicturesWithTheirCountersAndTheLedsFollowTheStatus()
        {
            Open("SM#F" + serial, "CM#G" + serial, "PDA#H" + serial, "RI#I" + serial);
            IFormManager sm = Globals.GetFormManager("SM#F" + serial);
            IFormManager column = Globals.GetFormManager("Column@SM#F" + serial);
            IFormManager cm = Globals.GetFormManager("CM#G" + serial);
            Choose(Node("Column manager"));
            Choose(Node(null));

            Assert.Equal("Console - System", main.Text);
            foreach (IFormManager formManager in new[] { sm, column, cm })
            {
                Assert.True(Shows(formManager.Image));
                Assert.All(formManager.CounterControls, counter => Assert.True(Shows(counter.CounterControl)));
            }
            Assert.Single(cm.CounterControls);
            // A larger Top places the sample manager's picture panel below the column manager's.
            Assert.True(sm.Image.Parent.Top > cm.Image.Parent.Top);
            // The column manager's single counter sits in the same parent as its picture.
            Assert.Same(cm.Image.Parent, cm.CounterControls[0].CounterControl.Parent);

            // The CM's status LED follows the module's state; a page hides the view.
            CMServerClass module = (CMServerClass)Instruments.Find("CM#G" + serial);
            Assert.True(Led(cm.Image, 1, LED.Mode.On) && Led(cm.Image, 2, LED.Mode.On));
            Assert.True(Led(sm.Image, 2, LED.Mode.On));
            Assert.True(Led(Globals.GetFormManager("RI#I" + serial).Image, 2, LED.Mode.On));
            // Setting Leak on the simulated server should turn LED 2 to Error while LED 1 stays
            // On.
            module.Leak = true;
            PumpUntil(() => Led(cm.Image, 2, LED.Mode.Error));
            Assert.True(Led(cm.Image, 1, LED.Mode.On));
            Choose(Node("Column manager"));
            Assert.False(Shows(cm.Image));
        }

        [Fact]
        public void LeavingTheSchematicForAPageOrTheSystemReleasesControl()
        {
            Open("RI#J" + serial);
            IRemoteRI ri = (IRemoteRI)Globals.s_IRemote.GetRemoteInterface("RI#J" + serial);
            TreeNode node = Node("RI Detector");
            // Runs twice: first leaving the schematic by choosing the page node, then through the
            // schematic's Return Home button.
            foreach (bool forThePage in new[] { true, false })
            {
                // The page, then the schematic: shown first, then again once it was left.
                Choose(node);
                Choose(node.Nodes[0]);
                RISchematicForm schematic = main.MdiChildren.OfType<RISchematicForm>().Single();
                // A non-empty signal field shows that the schematic has received status.
                PumpUntil(() => schematic.Controls.Find("uRIUSignal", true)[0].Text != "");
                Globals.s_IRemote.RemoteSystem.RequestInteractive();
                // Control is taken and the valve is switched so the checks after leaving can show
                // control released, exclusivity gone and the valve reported as Waste.
                ri.SetRecycleValve(true);

                // Leaving is expected to open a modal box; the timer closes it so the navigation
                // call returns.
                CloseNextBox();
                if (forThePage)
                    Choose(node);
                else
                    schematic.toolbar.Items.Cast<ToolStripItem>().Single(item => item.Text == "Return Home").PerformClick();
                Assert.False(Globals.s_IRemote.RemoteSystem.IsInteractive);
                Assert.False(ri.IsExclusive);
                XmlDocument status = new XmlDocument();
                status.LoadXml(ri.RIStatusXml);
                Assert.Equal("Waste", status.DocumentElement["RecycleValveState"].InnerText);
            }
            Assert.Equal("Console - System", main.Text);
        }
    }
}
