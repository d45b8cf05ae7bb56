/*
 * Tests the refractive-index detector console over a one-detector system that Program.CreateSystem
 * builds, publishes in Globals.s_IRemote and shows in a ConsoleMainForm. The tests drive the
 * navigator, toolbars, menus and labels, then check the detector's status XML, which is fetched
 * fresh on each read. Modal dialogs are answered by a WinForms timer armed before the click that
 * opens them, because that click blocks inside the dialog's modal loop. WaitFor pumps messages
 * while it polls so that status updates and UI changes can arrive. Each test object gets its own
 * detector id; Dispose releases interactive control, clears service mode and the global remote,
 * and deletes that id's registry configuration. A private Detector class implements IRemoteRI with
 * settable status and online state, for the refused, missing-status and offline paths.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Menus;
using Microsoft.Win32;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Utilities;
using Xunit;

namespace Talrelor.ACQUITY.Tests
{
    /// <summary>
    /// The RI detector: 007's schematic, globals, image and startup settings with the RI page,
    /// as Console.exe joins them over the simulated detector.
    /// </summary>
    public class RITests : IDisposable
    {
        /// <summary>
        /// Shared by all instances and incremented atomically, so each test object gets a distinct
        /// suffix: the first gets RI#F10RIT001, the second RI#F10RIT002.
        /// </summary>
        private static int serial = 0;
        /// <summary>
        /// The id is the module name passed to CreateSystem, the navigator node key, the form
        /// manager key and the registry subkey that Dispose deletes.
        /// </summary>
        private string id = "RI#F10RIT" + Interlocked.Increment(ref serial).ToString("000");
        private ConsoleMainForm main;
        private IRemoteRI ri;

        /// <summary>
        /// Creates the system of one RI detector as Console.exe does, publishes it and opens the
        /// main window.
        /// </summary>
        public RITests()
        {
            // The system and the main form are built from the same one-element module list, so the
            // navigator shows exactly this detector.
            List<string> modules = new List<string> { id };
            InstrumentSystem system = Program.CreateSystem(modules);
            // Published before ConsoleMainForm is created; Dispose reads it back to release
            // interactive control.
            Globals.s_IRemote = system;
            // The cast succeeds only if the system's remote interface for this id implements
            // IRemoteRI.
            ri = (IRemoteRI)system.GetRemoteInterface(id);
            main = new ConsoleMainForm(modules);
            // Showing the form creates the navigator and MDI host that Choose depends on.
            main.Show();
        }

        /// <summary>
        /// Interactive control is released while Globals.s_IRemote is still set, because the global
        /// is nulled afterwards.
        /// </summary>
        public void Dispose()
        {
            if (Globals.s_IRemote.RemoteSystem.IsInteractive)
                Globals.s_IRemote.RemoteSystem.ReleaseInteractive();
            // Service mode is global state; InServiceModeTheSupplyDetailShowsTheVoltages turns it
            // on, so it is cleared here for the tests that follow.
            Globals.isServiceMode = false;
            main.Dispose();
            Globals.s_IRemote = null;
            // Passing false means no exception is thrown when no key exists. Deleting the key
            // stops a LampOn value stored by one test from being restored by another.
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Talrelor\Instruments\ACQ-RI\Configurations\" + id, false);
        }

        /// <summary>
        /// Polls the condition every 20 ms for up to 5000 ms and pumps messages between polls.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            bool met;
            // The last result is kept in met, so the assert reports that result and the condition
            // is not evaluated again.
            while (!(met = condition()) && watch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(met, "timed out");
        }

        /// <summary>
        /// Chooses a navigator node below the system: the detector ("") or its child.
        /// </summary>
        private Form Choose(string child)
        {
            // Nodes[0] is the system root; indexing its children by the id matches the node's Name
            // key.
            TreeNode node = main.Navigator.Nodes[0].Nodes[id];
            // An empty child string selects the detector node itself; any other value selects that
            // named child of the detector.
            main.Navigator.SelectedNode = child == "" ? node : node.Nodes[child];
            // Pumping lets the selection handler show the matching MDI child before the search
            // below.
            Application.DoEvents();
            // Returns the first visible MDI child of the expected type (the detector page for "",
            // otherwise the schematic), or null if none is shown.
            return main.MdiChildren.FirstOrDefault(f => f.Visible && (child == "" ? f is RIDetectorTopForm : f is RISchematicForm));
        }

        private RISchematicForm Schematic()
        {
            // The signal label stays empty until the first status update reaches the form, so
            // waiting on it means later reads see live values.
            RISchematicForm schematic = (RISchematicForm)Choose("Interactive Display");
            WaitFor(() => Label(schematic, "uRIUSignal").Text != "");
            return schematic;
        }

        /// <summary>
        /// The interactive display once interactive control is taken: its controls are no longer
        /// locked (Exclusive).
        /// </summary>
        private RISchematicForm InteractiveSchematic()
        {
            RISchematicForm schematic = Schematic();
            // Exclusive stays true while the schematic's controls are locked; requesting
            // interactive control clears it once the form notices.
            Globals.s_IRemote.RemoteSystem.RequestInteractive();
            WaitFor(() => !schematic.Exclusive);
            return schematic;
        }

        private static ConsoleLabel Label(Form form, string name)
        {
            // Find searches all descendants; indexing [0] throws if no control has the name.
            return (ConsoleLabel)form.Controls.Find(name, true)[0];
        }

        private XmlElement Status()
        {
            XmlDocument doc = new XmlDocument();
            // Each call reads RIStatusXml again, so it reflects commands sent just before it.
            doc.LoadXml(ri.RIStatusXml);
            return doc.DocumentElement;
        }

        private static void Click(Control control)
        {
            // OnClick is protected, so it is invoked by reflection. This raises Click on labels
            // and picture boxes, which have no PerformClick.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        private static ToolStripItem Button(ConsoleToolBar toolbar, string text)
        {
            return toolbar.Items.Cast<ToolStripItem>().First(item => item.Text == text);
        }

        /// <summary>
        /// Answers the next dialog of type T that opens, from within its modal loop.
        /// </summary>
        private static void Answer<T>(Action<T> answer) where T : Form
        {
            // The timer runs on the UI thread and still ticks while a modal dialog's loop pumps
            // messages, which lets it act on that dialog from inside the blocking call.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // Only visible modal forms match. With T as Form this matches any such form, for
                // example the message box shown on release.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Modal);
                if (dialog != null)
                {
                    // Stopped before the answer runs, so that messages pumped during the answer
                    // cannot trigger a second answer.
                    timer.Stop();
                    answer(dialog);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Enters a text in a setting dialog and presses OK; the dialog's message, or "" when it
        /// took the value.
        /// </summary>
        private static string Enter(ParameterForm dialog, string text)
        {
            // Uses the dialog's first TextBox directly on the form.
            dialog.Controls.OfType<TextBox>().First().Text = text;
            dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            // A refused value leaves the dialog open with its DialogResult not OK, and the error
            // is read from the red label. A single answer can therefore call Enter several times.
            return dialog.DialogResult == DialogResult.OK ? "" : dialog.Controls.OfType<Label>().First(l => l.ForeColor == System.Drawing.Color.Red).Text;
        }

        [Fact]
        public void TheStartJoinsTheDetectorAndItsPageShowsItsStateAndLeds()
        {
            // The detector node is found by its id, while its text is the display name.
            TreeNode node = main.Navigator.Nodes[0].Nodes[id];
            Assert.Equal("RI Detector", node.Text);
            Assert.Equal("Interactive Display", node.Nodes[0].Text);
            Assert.IsType<RIFormManager>(Globals.GetFormManager(id));
            // The form manager's Instrument is the same remote object that the constructor fetched
            // from the system.
            Assert.Same(ri, Globals.GetFormManager(id).Instrument);

            RIDetectorTopForm page = (RIDetectorTopForm)Choose("");
            Assert.NotNull(page);
            Assert.Contains("RI Detector", main.Text);
            // Waits for the state label to show "Idle", then for every LED on the page's single
            // panel to turn on; Single throws if the page has more than one ConsolePanel.
            WaitFor(() => page.Controls.OfType<ConsoleLabel>().Any(l => l.Text == "Idle"));
            WaitFor(() => page.Controls.OfType<ConsolePanel>().Single().Controls.OfType<ConsoleStatusLED>().All(l => l.Mode == LED.Mode.On));
            // Some label on the page shows the signal in µRIU.
            Assert.Contains(page.Controls.OfType<ConsoleLabel>(), l => l.Text.EndsWith(" \u00b5RIU"));
        }

        [Fact]
        public void TheSchematicShowsTheLiveSignalValvesTemperatureAndLeds()
        {
            RISchematicForm schematic = Schematic();
            Assert.EndsWith(" \u00b5RIU", Label(schematic, "uRIUSignal").Text);
            Assert.Equal("Waste", Label(schematic, "recycleValveState").Text);
            Assert.Equal("Normal", Label(schematic, "purgeValveState").Text);
            // Only the first two characters are compared, so the decimals may be formatted
            // differently in the status text and the label.
            Assert.Equal(Status()["FlowCellTempCurrent"].InnerText.Substring(0, 2), Label(schematic, "flowCellTemp").Text.Substring(0, 2));
            Assert.EndsWith(" \u00b0C", Label(schematic, "flowCellTemp").Text);
            // Both the power LED and the run LED must be On; the cast assumes both found controls
            // are ConsoleStatusLED.
            WaitFor(() => schematic.Controls.Find("powerLed", true).Concat(schematic.Controls.Find("runLED", true))
                .Cast<ConsoleStatusLED>().All(l => l.Mode == LED.Mode.On));
            // With service mode off, the power supply state control is hidden.
            Assert.False(schematic.Controls.Find("powerSupplyState", true)[0].Visible);
        }

        [Fact]
        public void TheLicenceGateLeavesTheStatusTextsUncompared()
        {
            // Without valid licence information every ICS text is empty: the heater's Off text is
            // empty, the leak sensor shows its disabled picture and stays shown, no valve picture
            // is chosen.
            RISchematicForm schematic = Schematic();
            // The heater starts disabled, so the set point label is empty.
            Assert.Equal("false", Status()["FlowCellTempEnable"].InnerText);
            Assert.Equal("", Label(schematic, "flowCellTempSetpoint").Text);
            PictureBox leak = (PictureBox)schematic.Controls.Find("leakDetector", true)[0];
            // The leak detector picture stays visible and has an image, while the valve picture
            // boxes have none.
            Assert.True(leak.Visible);
            Assert.NotNull(leak.Image);
            Assert.Null(((PictureBox)schematic.Controls.Find("pictureBox1", true)[0]).Image);
            Assert.Null(((PictureBox)schematic.Controls.Find("recycleValvePictureBox", true)[0]).Image);
        }

        [Fact]
        public void InServiceModeTheSupplyDetailShowsTheVoltages()
        {
            // Set before the schematic is chosen; Dispose clears it again.
            Globals.isServiceMode = true;
            RISchematicForm schematic = Schematic();
            Control detail = schematic.Controls.Find("powerSupplyDetail", true)[0];
            WaitFor(() => detail.Visible);
            // Clicking the detail opens a non-modal ComponentInfo form, so it can be read directly
            // without a timer.
            Click(detail);
            ComponentInfo info = Application.OpenForms.OfType<ComponentInfo>().Single(f => f.Visible);
            string text = info.Controls[0].Text;
            // Each supply voltage is shown with two decimals and its sign.
            Assert.Contains("+24 V supply: 24.00 V", text);
            Assert.Contains("+15 V supply: 15.00 V", text);
            Assert.Contains("-15 V supply: -15.00 V", text);
            // The info form is not modal, so the test disposes it itself.
            info.Dispose();
        }

        [Fact]
        public void TheToolBarStopsTheFlowAndAutozeroesTheSignal()
        {
            // The Detector is added to the system so that Stop Flow has a module that takes the
            // stop command; it counts only the exact "<StopPump></StopPump>" command.
            Detector pump = new Detector();
            ((InstrumentSystem)Globals.s_IRemote).Add(pump);
            RISchematicForm schematic = Schematic();
            Assert.True(Button(schematic.toolbar, "Stop Flow").Enabled);
            Button(schematic.toolbar, "Stop Flow").PerformClick();
            // One click sends exactly one stop command.
            Assert.Equal(1, pump.Commands);

            // The signal starts more than 5 away from zero; after Autozero its magnitude is below
            // 1. It is parsed with the invariant culture because the status text uses a point.
            Assert.True(Math.Abs(double.Parse(Status()["RIUSignal"].InnerText, CultureInfo.InvariantCulture)) > 5);
            // Autozero becomes enabled only after the page has seen the detector's state.
            WaitFor(() => Button(schematic.toolbar, "Autozero").Enabled);
            Button(schematic.toolbar, "Autozero").PerformClick();
            Assert.True(Math.Abs(double.Parse(Status()["RIUSignal"].InnerText, CultureInfo.InvariantCulture)) < 1);
        }

        [Fact]
        public void TheToolBarTakesAndReleasesInteractiveControl()
        {
            RISchematicForm schematic = Schematic();
            // The recycle valve is moved first so that the reset on release can be seen to return
            // it to Waste.
            ri.SetRecycleValve(true);
            Button(schematic.toolbar, "System State").PerformClick();
            Assert.True(Globals.s_IRemote.RemoteSystem.IsInteractive);
            Assert.True(ri.IsExclusive);
            // The button shows as checked once the form sees interactive control.
            WaitFor(() => ((ToolStripButton)Button(schematic.toolbar, "System State")).Checked);

            // Releasing gives the detector back, resets it (valves to waste and normal) and says so.
            string caption = null;
            // Armed before the second click, because releasing shows a modal message box whose
            // caption is checked below.
            Answer<Form>(box => { caption = box.Text; box.Close(); });
            Button(schematic.toolbar, "System State").PerformClick();
            Assert.False(Globals.s_IRemote.RemoteSystem.IsInteractive);
            Assert.False(ri.IsExclusive);
            Assert.Equal("Waste", Status()["RecycleValveState"].InnerText);
            // After release the detector reports Initializing, because it is reset.
            Assert.Equal("Initializing", Status()["State"].InnerText);
            Assert.Equal("RI Interactive Display", caption);
        }

        [Fact]
        public void ReturnHomeShowsTheSystem()
        {
            RISchematicForm schematic = Schematic();
            Button(schematic.toolbar, "Return Home").PerformClick();
            // One pump lets the navigator change and the schematic hide.
            Application.DoEvents();
            Assert.False(schematic.Visible);
            Assert.Same(main.Navigator.Nodes[0], main.Navigator.SelectedNode);
        }

        [Fact]
        public void ClickingTheRecycleValveSetsIt()
        {
            RISchematicForm schematic = InteractiveSchematic();
            int preselected = -1;
            // Setting is the radio index: 0 is Waste, 1 is Recycle. The first value is recorded to
            // check the preselection.
            Answer<RadioParameterForm>(dialog => { preselected = dialog.Setting; dialog.Setting = 1; dialog.DialogResult = DialogResult.OK; });
            Click(Label(schematic, "recycleValveState"));
            // The dialog first opened on 0, the Waste position shown.
            Assert.Equal(0, preselected);
            Assert.Equal("Recycle", Status()["RecycleValveState"].InnerText);
            WaitFor(() => Label(schematic, "recycleValveState").Text == "Recycle");

            // The dialog opens on the position shown; Cancel leaves the valve.
            Answer<RadioParameterForm>(dialog => { preselected = dialog.Setting; dialog.Setting = 0; dialog.DialogResult = DialogResult.Cancel; });
            Click(Label(schematic, "recycleValveState"));
            // The second dialog opens on 1 because the label now shows Recycle; Cancel sends
            // nothing, even though Setting was changed to 0.
            Assert.Equal(1, preselected);
            Assert.Equal("Recycle", Status()["RecycleValveState"].InnerText);
        }

        [Fact]
        public void ClickingThePurgeValveSetsIt()
        {
            RISchematicForm schematic = InteractiveSchematic();
            // Index 1 on the purge dialog means Purge.
            Answer<RadioParameterForm>(dialog => { dialog.Setting = 1; dialog.DialogResult = DialogResult.OK; });
            Click(Label(schematic, "purgeValveState"));
            Assert.Equal("Purge", Status()["PurgeValveState"].InnerText);
            WaitFor(() => Label(schematic, "purgeValveState").Text == "Purge");
        }

        [Fact]
        public void ClickingTheSetPointSetsTheFlowCellTemperatureWithinItsLimits()
        {
            RISchematicForm schematic = InteractiveSchematic();
            List<string> messages = new List<string>();
            // All three entries happen in one dialog: 29.9 and 55.1 are refused and leave it open,
            // then 40.5 is accepted and closes it.
            Answer<ParameterForm>(dialog =>
            {
                messages.Add(Enter(dialog, "29.9"));
                messages.Add(Enter(dialog, "55.1"));
                messages.Add(Enter(dialog, "40.5"));
            });
            Click(Label(schematic, "flowCellTempSetpoint"));
            // Both bounds are refused with the same message, so the accepted range is 30 to 55.
            Assert.Equal("The value must be from 30 to 55.", messages[0]);
            Assert.Equal("The value must be from 30 to 55.", messages[1]);
            Assert.Equal("", messages[2]);
            // Accepting a set point also enables the heater.
            Assert.Equal("true", Status()["FlowCellTempEnable"].InnerText);
            Assert.Equal("40.5", Status()["FlowCellTempSetpoint"].InnerText);
            WaitFor(() => Label(schematic, "flowCellTempSetpoint").Text == "40.5 \u00b0C");

            // The dialog opens on the set point shown; 0 turns the heater off.
            string shown = null;
            // The dialog opens on the set point shown, and 0 disables the heater instead of
            // setting 0 °C.
            Answer<ParameterForm>(dialog => { shown = dialog.Setting; Enter(dialog, "0"); });
            Click(Label(schematic, "flowCellTempSetpoint"));
            Assert.Equal("40.5", shown);
            Assert.Equal("false", Status()["FlowCellTempEnable"].InnerText);
        }

        [Fact]
        public void TheSetPointShowsInTheUsersNumberFormatAndIsSentInvariant()
        {
            // Set through the remote before the schematic is shown, so the label's first text
            // already carries 37.5.
            ri.SetFlowCellTemp(true, 37.5f);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // A German culture uses a decimal comma; the old culture is restored in finally so
            // later tests are not affected.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // The dialog opens on the set point as shown, and OK takes it.
                RISchematicForm schematic = InteractiveSchematic();
                // The label formats the set point with the thread culture: 37.5 shows as "37,5
                // °C".
                WaitFor(() => Label(schematic, "flowCellTempSetpoint").Text == "37,5 \u00b0C");
                string shown = null, message = null;
                // Entering the shown text back unchanged must be accepted, which proves the dialog
                // parses in the same culture it displays in.
                Answer<ParameterForm>(dialog => { shown = dialog.Setting; message = Enter(dialog, dialog.Setting); });
                Click(Label(schematic, "flowCellTempSetpoint"));
                Assert.Equal("37,5", shown);
                Assert.Equal("", message);

                // Armed before the direct call, which blocks in the dialog; "35,5" is typed the
                // German way.
                Answer<ParameterForm>(dialog => Enter(dialog, "35,5"));
                Assert.True(RIGlobals.ShowSetFlowCellTemp(ri, "", "HelpID_interactive_control"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // Read after the culture is restored: the detector holds "35.5", so the value was sent
            // in invariant form.
            Assert.Equal("35.5", Status()["FlowCellTempSetpoint"].InnerText);
        }

        [Fact]
        public void ThePageSetsThePolarityAndTheAutozeroButtonFollowsExclusiveControl()
        {
            RIDetectorTopForm page = (RIDetectorTopForm)Choose("");
            // Polarity starts Positive; the label showing it opens the dialog when clicked.
            WaitFor(() => page.Controls.OfType<ConsoleLabel>().Any(l => l.Text == "Positive"));
            int preselected = -1;
            Answer<RadioParameterForm>(dialog => { preselected = dialog.Setting; dialog.Setting = 0; dialog.DialogResult = DialogResult.OK; });
            Click(page.Controls.OfType<ConsoleLabel>().First(l => l.Text == "Positive"));
            // Index 1 is Positive and 0 is Negative; the dialog opened on the current polarity.
            Assert.Equal(1, preselected);
            Assert.Equal("Negative", Status()["Polarity"].InnerText);
            WaitFor(() => page.Controls.OfType<ConsoleLabel>().Any(l => l.Text == "Negative"));

            // Autozero is offered while the detector is online and not held exclusively.
            WaitFor(() => Button(page.toolbar, "Autozero").Enabled);
            sbyte granted;
            ri.RequestExclusive(out granted);
            WaitFor(() => !Button(page.toolbar, "Autozero").Enabled);
            ri.ReleaseExclusive();
            WaitFor(() => Button(page.toolbar, "Autozero").Enabled);
        }

        [Fact]
        public void SetPolarityOnTheInteractiveDisplayPreselectsThePolarityTheDetectorReports()
        {
            RISchematicForm schematic = Schematic();
            // Sets Negative through the remote, so the dialog must reflect the detector's report
            // rather than earlier UI state.
            ri.SetPolarity(false);
            int preselected = -1;
            Answer<RadioParameterForm>(dialog => { preselected = dialog.Setting; dialog.DialogResult = DialogResult.Cancel; });
            MenuControl menu = schematic.Controls.OfType<MenuControl>().First();
            // The Set Polarity item of the Control menu opens the same radio dialog; Cancel leaves
            // the polarity unchanged.
            menu.MenuCommands.First(command => command.Text == "Control").MenuCommands.First(command => command.Text == "Set Polarity...").PerformClick();
            Assert.Equal(0, preselected);
        }

        [Fact]
        public void TheDetectorsImageShowsItsPictureAndTwoLeds()
        {
            InstrumentImage image = Globals.GetFormManager(id).Image;
            Assert.IsType<RiInstrumentImage>(image);
            // The image is created once and the same instance is returned on later reads.
            Assert.Same(image, Globals.GetFormManager(id).Image);
            Assert.Equal("RI Detector", image.ToolTipText);
            PictureBox[] boxes = image.Controls.OfType<PictureBox>().ToArray();
            Assert.NotNull(boxes.Single(b => b.Name == "riPictureBox").Image);
            // Every picture box whose name starts with "led" has an image.
            Assert.All(boxes.Where(b => b.Name.StartsWith("led")), b => Assert.NotNull(b.Image));
        }

        [Fact]
        public void TheLampOnAtStartupSettingIsRestoredStoredAndWrittenAsXml()
        {
            RIFormManager manager = (RIFormManager)Globals.GetFormManager(id);
            // With no stored value, restoring yields the default, LampOn true.
            manager.RestoreSettings();
            Assert.Equal("<Startup><LampOn>true</LampOn></Startup>", manager.Settings);
            manager.Settings = "<Startup><LampOn>false</LampOn></Startup>";
            // Stores false under this id's registry configuration, which Dispose deletes.
            manager.StoreSettings();

            // A second manager on the same id starts with the default until RestoreSettings reads
            // the stored false, and DefaultSettings puts true back.
            RIFormManager other = new RIFormManager();
            other.Initialize(id, main, null, null);
            Assert.Equal("<Startup><LampOn>true</LampOn></Startup>", other.Settings);
            other.RestoreSettings();
            Assert.Equal("<Startup><LampOn>false</LampOn></Startup>", other.Settings);
            other.DefaultSettings();
            Assert.Equal("<Startup><LampOn>true</LampOn></Startup>", other.Settings);

            // Only the text "true" turns the lamp on.
            other.Settings = "<Startup><LampOn>True</LampOn></Startup>";
            Assert.Equal("<Startup><LampOn>false</LampOn></Startup>", other.Settings);
        }

        /// <summary>
        /// An RI detector whose status and online state a test sets.
        /// </summary>
        private class Detector : IRemoteRI
        {
            /// <summary>
            /// A null Status makes RIStatusXml throw, which simulates a failed status fetch;
            /// StatusXml returns it unchecked.
            /// </summary>
            public string Status;
            public bool IsOnLine { get; set; }
            public int Commands;
            /// <summary>
            /// Counts every read of RIStatusXml, including reads that throw, so a test can wait for
            /// the first poll.
            /// </summary>
            public int Fetches;
            public string RIStatusXml { get { Fetches++; if (Status == null) throw new InvalidOperationException("no status"); return Status; } }
            public string Name { get { return "RI#X"; } }
            public string InstrumentType { get { return "RI"; } }
            public string ProductName { get { return "RI"; } }
            public string SerialNumber { get { return "X"; } }
            public string SoftwareVersion { get { return "1"; } }
            public bool IsExclusive { get { return false; } }
            public bool IsAvailable { get { return true; } }
            public bool IsIdle { get { return true; } }
            public string StatusXml { get { return Status; } }
            public string ConfigurationXml { get { return "<Configuration/>"; } }
            public SystemRole Role { get { return SystemRole.RI_DETECTOR; } }
            public void RequestExclusive(out sbyte granted) { granted = 1; }
            public void ReleaseExclusive() { }
            public void ResetInstrument() { }
            /// <summary>
            /// Only the exact stop-pump command is counted, and every DoCommand call reports
            /// failure.
            /// </summary>
            public bool DoCommand(string commandXml) { if (commandXml == "<StopPump></StopPump>") Commands++; return false; }
            public bool DoCommand(string commandXml, out string resultXml) { resultXml = ""; return false; }
            /// <summary>
            /// Autozero and SetFlowCellTemp throw, which exercises the refused-command paths.
            /// </summary>
            public void Autozero() { throw new InvalidOperationException("refused"); }
            public void SetRecycleValve(bool recycle) { Commands++; }
            public void SetPurgeValve(bool purge) { Commands++; }
            public void SetPolarity(bool positive) { Commands++; }
            public void SetFlowCellTemp(bool on, float temperature) { throw new ArgumentOutOfRangeException("temperature"); }
            public void ResetRI() { Commands++; }
        }

        [Fact]
        public void AStatusWithoutAnElementOrNoStatusLeavesTheScreenAndStandsTheLedsBy()
        {
            // The status has a state and a signal but no valve elements.
            Detector detector = new Detector { IsOnLine = true, Status = "<RIStatus><State>Idle</State><RIUSignal>1.5</RIUSignal></RIStatus>" };
            // The page and schematic are built directly over the Detector instead of through the
            // navigator; the schematic is attached to the main window as an MDI child.
            RIDetectorTopForm page = new RIDetectorTopForm(detector);
            RISchematicForm schematic = new RISchematicForm(detector, page);
            schematic.MdiParent = main;
            schematic.Show();
            schematic.Activate();
            // Waits for the first poll, then sleeps and pumps so the update it triggers can
            // finish.
            WaitFor(() => detector.Fetches > 0);
            Thread.Sleep(100);
            Application.DoEvents();
            // The missing valve element stops the update before the signal; the LEDs are not set.
            Assert.Equal("", Label(schematic, "uRIUSignal").Text);

            // From now on every fetch throws, and the power LED drops to Standby.
            detector.Status = null;
            ConsoleStatusLED power = (ConsoleStatusLED)schematic.Controls.Find("powerLed", true)[0];
            WaitFor(() => power.Mode == LED.Mode.Standby);
            // Both forms were created by hand, so the test disposes them.
            schematic.Dispose();
            page.Dispose();
        }

        [Fact]
        public void RefusedOrOfflineCommandsAreLoggedAndReported()
        {
            Detector detector = new Detector { IsOnLine = false, Status = "<RIStatus/>" };
            // While the detector is offline, setting the temperature returns false.
            Assert.False(RIGlobals.ShowSetFlowCellTemp(detector, "35", "HelpID_interactive_control"));
            // AutoZero must return without an exception escaping, even though the Detector's
            // Autozero throws.
            RIGlobals.AutoZero(detector);

            detector.IsOnLine = true;
            // Once online, 35 is entered, but the Detector's SetFlowCellTemp throws, so the call
            // returns false.
            Answer<ParameterForm>(dialog => Enter(dialog, "35"));
            Assert.False(RIGlobals.ShowSetFlowCellTemp(detector, "", "HelpID_interactive_control"));

            // A stand-alone toolbar that carries only the Autozero button.
            ConsoleToolBar toolbar = new ConsoleToolBar(new System.Drawing.Size(90, 300), ConsoleToolBar.ToolButton.Autozero);
            // The status decides the button: without IsExclusive it is enabled, and with
            // IsExclusive true it is disabled.
            RIGlobals.SetAutozeroButton(toolbar, false, Xml("<RIStatus/>"), detector.Name);
            Assert.True(Button(toolbar, "Autozero").Enabled);
            RIGlobals.SetAutozeroButton(toolbar, false, Xml("<RIStatus><IsExclusive>true</IsExclusive></RIStatus>"), detector.Name);
            Assert.False(Button(toolbar, "Autozero").Enabled);
        }

        private static XmlElement Xml(string xml)
        {
            // Parses the text and returns its root element; malformed XML throws.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }
    }
}
