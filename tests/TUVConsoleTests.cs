/*
 * Drives the TUV detector's console end to end as xUnit facts. Each test instance builds a
 * one-detector instrument system, publishes it in Globals.s_IRemote, opens the main window and
 * waits for the detector to report Idle; Dispose then undoes that shared global state. Tests find
 * controls by name, raise protected events through reflection, and read results back from the
 * detector's status and configuration XML. A modal dialog is answered by a WinForms timer armed
 * with Answer before the click that opens it, because that click blocks in the dialog's modal loop
 * until the answer closes it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Menus;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Utilities;
using Xunit;

namespace Talrelor.ACQUITY.Tests
{
    /// <summary>
    /// The TUV detector's console: 004's page, control panel, status control and auto-zero
    /// offsets with 009's flow-cell part, as Console.exe joins them over the simulated detector.
    /// </summary>
    public class TUVConsoleTests : IDisposable
    {
        /// <summary>
        /// Shared by all instances, so each test instance gets its own detector id; Interlocked
        /// makes the increment atomic.
        /// </summary>
        private static int serial = 0;
        /// <summary>
        /// The counter is formatted to three digits, so the first instance gets the suffix 001 and
        /// the second 002. The id serves as the module name given to CreateSystem and as the key of
        /// both the navigator node and the form manager.
        /// </summary>
        private string id = "TUV#F10UVC" + Interlocked.Increment(ref serial).ToString("000");
        private ConsoleMainForm main;
        private IRemoteTUV tuv;

        /// <summary>
        /// Creates the system of one TUV detector as Console.exe does, publishes it, opens the
        /// main window and waits until the detector's status says it is idle.
        /// </summary>
        public TUVConsoleTests()
        {
            // The same one-module list goes to CreateSystem and to ConsoleMainForm, so the system
            // and the window agree on the id.
            List<string> modules = new List<string> { id };
            InstrumentSystem system = Program.CreateSystem(modules);
            // Published before the main form is constructed, and cleared again in Dispose so the
            // next test starts without it.
            Globals.s_IRemote = system;
            tuv = (IRemoteTUV)system.GetRemoteInterface(id);
            main = new ConsoleMainForm(modules);
            main.Show();
            // Every test starts from an online, idle detector; if that is not reached within five
            // seconds, WaitFor fails the constructor.
            WaitFor(() => tuv.IsOnLine && Status("State") == "Idle");
        }

        /// <summary>
        /// Runs after each test. It switches service mode back off (some tests turn it on), closes
        /// the main window and clears the published system, because these globals outlive the test
        /// instance.
        /// </summary>
        public void Dispose()
        {
            Globals.isServiceMode = false;
            main.Dispose();
            Globals.s_IRemote = null;
        }

        /// <summary>
        /// Polls the condition until it holds or 5000 ms pass, then asserts on the last result, so
        /// a timeout fails the test with "timed out".
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            bool met;
            // The condition is assigned to met before the time is checked, so a try that succeeds
            // late, for example at 4990 ms, still ends the loop with met true.
            while (!(met = condition()) && watch.ElapsedMilliseconds < 5000)
            {
                // DoEvents lets Answer timers and the page's updates run on this thread while the
                // test waits.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(met, "timed out");
        }

        /// <summary>
        /// Parses a fresh copy of the status XML on each call and returns the inner text of the
        /// node at a path relative to the root, such as "ChannelA/Wavelength". A missing node
        /// throws NullReferenceException; it does not yield an empty string.
        /// </summary>
        private string Status(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(tuv.TuvStatusXml);
            return doc.DocumentElement.SelectSingleNode(path).InnerText;
        }

        /// <summary>
        /// Same lookup as Status, but over the detector's configuration XML, where the dialogs'
        /// settings such as FlowCell/PartNumber are stored.
        /// </summary>
        private string Config(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(tuv.TuvConfig);
            return doc.DocumentElement.SelectSingleNode(path).InnerText;
        }

        private TUVDetectorTopForm Page()
        {
            // Selecting the detector's navigator node brings up its page as an MDI child; DoEvents
            // lets the selection be handled before the page is looked for.
            main.Navigator.SelectedNode = main.Navigator.Nodes[0].Nodes[id];
            Application.DoEvents();
            // Single with the Visible filter throws unless exactly one detector page is showing.
            TUVDetectorTopForm page = main.MdiChildren.OfType<TUVDetectorTopForm>().Single(f => f.Visible);
            // The page fills its wavelength label only once status arrives, so an empty label
            // means the page is not ready yet.
            WaitFor(() => Label(page, "waveBoxA").Text != "");
            return page;
        }

        /// <summary>
        /// Searches nested controls too. Index 0 throws if no control has that name, and the cast
        /// throws if the control is not a ConsoleLabel.
        /// </summary>
        private static ConsoleLabel Label(Control form, string name)
        {
            return (ConsoleLabel)form.Controls.Find(name, true)[0];
        }

        private static void Click(Control control)
        {
            // OnClick is protected, so reflection is used to raise the Click event on labels,
            // which have no PerformClick.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        private static ToolStripItem Button(ConsoleToolBar toolbar, string text)
        {
            // Matches toolbar items by exact Text; First throws if none matches.
            return toolbar.Items.Cast<ToolStripItem>().First(item => item.Text == text);
        }

        /// <summary>
        /// A command of the page's menu, brought up to date as its menu opens.
        /// </summary>
        private static MenuCommand Menu(Form page, string menu, string command)
        {
            // The page must host exactly one MenuControl, and each menu and command text must be
            // unique within its level.
            MenuControl bar = page.Controls.OfType<MenuControl>().Single();
            MenuCommand item = bar.MenuCommands.Cast<MenuCommand>().Single(m => m.Text == menu).MenuCommands.Cast<MenuCommand>().Single(m => m.Text == command);
            // OnUpdate refreshes the command's Enabled and Visible state as opening its menu
            // would, so callers read current values.
            item.OnUpdate();
            return item;
        }

        /// <summary>
        /// Answers the next dialog of type T that opens, from within its modal loop.
        /// </summary>
        private static void Answer<T>(Action<T> answer) where T : Form
        {
            // A WinForms timer ticks on the UI thread even while a modal dialog's loop is running,
            // which is how the answer reaches a dialog the caller's click is blocked on.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // Only a visible modal form of type T counts, so an open non-modal form of the
                // same type is passed over.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Modal);
                if (dialog != null)
                {
                    // The timer stops before answering, so it handles a single dialog; a further
                    // dialog needs another call to Answer.
                    timer.Stop();
                    answer(dialog);
                }
            };
            timer.Start();
        }

        private static void Press(Form dialog, string text)
        {
            // PerformClick goes through the button's normal Click handling, including any
            // DialogResult assigned to the button.
            dialog.Controls.OfType<Button>().First(b => b.Text == text).PerformClick();
        }

        /// <summary>
        /// Types into the dialog's first text box and presses OK. It returns an empty string when
        /// the dialog accepted the value; otherwise it returns the text of the first red label as
        /// the refusal, and the dialog stays open for another try.
        /// </summary>
        private static string Enter(ParameterForm dialog, string text)
        {
            dialog.Controls.OfType<TextBox>().First().Text = text;
            Press(dialog, "OK");
            return dialog.DialogResult == DialogResult.OK ? "" : dialog.Controls.OfType<Label>().First(l => l.ForeColor == System.Drawing.Color.Red).Text;
        }

        [Fact]
        public void TheStartJoinsTheDetectorAndItsPageShowsLiveStatus()
        {
            // The first root node holds the modules, keyed by their ids.
            TreeNode node = main.Navigator.Nodes[0].Nodes[id];
            Assert.Equal("TUV Detector", node.Text);
            Assert.IsType<TUVFormManager>(Globals.GetFormManager(id));
            // TUVGlobals.Compat must return the very same form manager object that Globals
            // returns.
            Assert.Same(TUVGlobals.Compat(id), Globals.GetFormManager(id));
            Assert.Same(tuv, Globals.GetFormManager(id).Instrument);
            Assert.IsType<A10UVControlPanel>(Globals.GetFormManager(id).ControlPanel);
            // The control panel is hosted in the main window itself, not in the detector's page.
            Assert.Same(main, Globals.GetFormManager(id).ControlPanel.FindForm());

            TUVDetectorTopForm page = Page();
            Assert.Contains("TUV Detector", main.Text);
            Assert.Equal("254", Label(page, "waveBoxA").Text);
            Assert.Equal("Idle", Label(page, "stateText").Text);
            WaitFor(() => page.Controls.Find("powerLed", true).Concat(page.Controls.Find("lampLed", true)).Cast<ConsoleStatusLED>().All(l => l.Mode == LED.Mode.On));
            TUVLampCounterControl counter = page.Controls.Find("lampCounter", true).OfType<TUVLampCounterControl>().Single();
            Assert.InRange(counter.CounterValue, 120, 121);
            Assert.Equal(2000, counter.Threshold);
            Assert.False(Label(page, "shutterPosition").Visible);
        }

        [Fact]
        public void TheLicenceGateLeavesTheStatusTextsUncompared()
        {
            // Without valid licence information every ICS text is empty: the lamp never counts
            // as on (its state text stands in the absorbance field), dual mode is never seen.
            tuv.SetMode(ServerLibEnum.TUVWavelengthMode.Dual);
            // Waiting on the status first confirms the detector really is in dual mode, so the
            // hidden channel B label reflects the page, not a slow detector.
            WaitFor(() => Status("DataMode") == "Dual wavelength");
            TUVDetectorTopForm page = Page();
            WaitFor(() => Label(page, "channelAAbsorbance").Text == "Lamp on");
            Assert.False(Label(page, "channelAAULabel").Visible);
            Assert.False(Label(page, "waveBoxB").Visible);
            Assert.False(((ToolStripButton)Button(page.toolbar, "Lamp Ignite Analog")).Checked);
        }

        [Fact]
        public void ClickingAWavelengthSetsItWithinItsLimits()
        {
            TUVDetectorTopForm page = Page();
            string refused = null;
            // Armed before the click, which blocks until the dialog closes: 720 is refused and
            // leaves the dialog open, then 280 is accepted and closes it.
            Answer<ParameterForm>(dialog => { refused = Enter(dialog, "720"); Enter(dialog, "280"); });
            Click(Label(page, "waveBoxA"));
            Assert.NotEqual("", refused);
            // The detector's status changes first and the page label follows on a later update, so
            // each is awaited separately.
            WaitFor(() => Status("ChannelA/Wavelength") == "280");
            WaitFor(() => Label(page, "waveBoxA").Text == "280");

            string instrument = null;
            // The dialog names its channel in Instrument; capturing it shows that the B label
            // opened the dialog for channel B.
            Answer<ParameterForm>(dialog => { instrument = dialog.Instrument; Enter(dialog, "300"); });
            Click(Label(page, "waveBoxB"));
            Assert.Equal("Channel B", instrument);
            WaitFor(() => Status("ChannelB/Wavelength") == "300");
        }

        [Fact]
        public void TheToolBarZeroesSwitchesTheLampAndSetsTheMode()
        {
            TUVDetectorTopForm page = Page();
            Button(page.toolbar, "Auto Zero").PerformClick();
            // A nonzero offset together with a zero absorbance shows that the auto-zero took
            // effect on channel A.
            WaitFor(() => Status("ChannelA/AutoZeroOffset") != "0.0000" && Status("ChannelA/Absorbance") == "0.0000");

            // Setting 1 of the radio dialog selects the mode that the following wait expects,
            // "Dual wavelength".
            Answer<RadioParameterForm>(dialog => { dialog.Setting = 1; dialog.DialogResult = DialogResult.OK; });
            Button(page.toolbar, "Wavelength Mode").PerformClick();
            WaitFor(() => Status("DataMode") == "Dual wavelength");

            // The page reads the lamp as off (licence gate), so its button lights it.
            tuv.SetLamp(false);
            WaitFor(() => Status("Lamp") == "Lamp off");
            Button(page.toolbar, "Lamp Ignite Analog").PerformClick();
            WaitFor(() => Status("Lamp") == "Lamp on");
        }

        [Fact]
        public void ControlMenuScansAndResets()
        {
            TUVDetectorTopForm page = Page();
            ListBox lines = null;
            // The answer starts the scan, keeps the dialog's result list and closes the dialog, so
            // the menu click can return.
            Answer<TUVNewScan>(dialog =>
            {
                Press(dialog, "Scan");
                lines = dialog.Controls.OfType<ListBox>().Single();
                dialog.Close();
            });
            Menu(page, "Control", "Scan wavelengths...").PerformClick();
            // The list is read only after the click returns, because the modal dialog was closed
            // inside the answer.
            Assert.Equal(52, lines.Items.Count);
            Assert.Equal("190 nm: 0.0010 AU", lines.Items[0]);

            // With the lamp off, the same scan's first line is a refusal message instead of a
            // reading.
            tuv.SetLamp(false);
            Answer<TUVNewScan>(dialog => { Press(dialog, "Scan"); lines = dialog.Controls.OfType<ListBox>().Single(); dialog.Close(); });
            Menu(page, "Control", "Scan wavelengths...").PerformClick();
            Assert.StartsWith("The detector refused", (string)lines.Items[0]);

            // An auto-zero first gives the reset a nonzero offset to clear.
            tuv.Autozero();
            Menu(page, "Control", "Reset TUV").PerformClick();
            WaitFor(() => Status("State") == "Initializing");
            // The reset has already returned channel A's offset to zero while the detector
            // reinitializes.
            Assert.Equal("0.0000", Status("ChannelA/AutoZeroOffset"));
        }

        [Fact]
        public void BehindTheLicenceCheckMenuCommandsDoNotWaitWhileTheDetectorInitializes()
        {
            // The initializing state is an ICS text, which is not loaded without valid licence
            // information: the detector stays available and its commands stay enabled.
            tuv.ResetTuv();
            TUVDetectorTopForm page = Page();
            WaitFor(() => Status("State") == "Initializing");
            Assert.True(tuv.IsAvailable);
            Assert.True(Menu(page, "Control", "Lamp on/off").Enabled);
            Assert.True(Menu(page, "Control", "Reset TUV").Enabled);
            Assert.False(Menu(page, "Troubleshoot", "Minimize initialization").Enabled);
        }

        [Fact]
        public void PreferencesSetShutterIdleAndTheFlowCellMemoryRequirement()
        {
            TUVDetectorTopForm page = Page();
            bool temperatureEnabled = true;
            Answer<TUVPreferences>(dialog =>
            {
                // The temperature field is read from inside the open dialog, before any setting is
                // changed.
                temperatureEnabled = dialog.Controls.OfType<NumericUpDown>().Single().Enabled;
                dialog.ShutterIdleEnabled = true;
                dialog.RequireFlowCellMemDevice = true;
                Press(dialog, "OK");
            });
            Menu(page, "Configure", "Preferences...").PerformClick();
            Assert.False(temperatureEnabled);
            Assert.True(tuv.ShutterIdleEnabled);
            Assert.True(tuv.FlowCellMemDevRequired);
            // With shutter idle enabled, the idle detector reports its filter in the Shutter
            // position.
            WaitFor(() => Status("FilterPosition") == "Shutter");
            // The shutter text shows only when the ICS texts can be compared (licence gate).
            Assert.False(Label(page, "shutterPosition").Visible);

            bool shown = false;
            // Reopening shows the saved settings. Shutter idle is then unchecked but dismissed
            // with Cancel, which the next assertion confirms left the detector unchanged.
            Answer<TUVPreferences>(dialog => { shown = dialog.ShutterIdleEnabled && dialog.RequireFlowCellMemDevice; dialog.ShutterIdleEnabled = false; Press(dialog, "Cancel"); });
            Menu(page, "Configure", "Preferences...").PerformClick();
            Assert.True(shown);
            Assert.True(tuv.ShutterIdleEnabled);
        }

        [Fact]
        public void TheFlowCellIsConfiguredInServiceModeOnly()
        {
            TUVDetectorTopForm page = Page();
            Assert.False(Menu(page, "Configure", "Flow cell...").Visible);
            // Service mode is a global flag. Each WaitFor try calls Menu again, which runs
            // OnUpdate, so the command's visibility is re-read.
            Globals.isServiceMode = true;
            WaitFor(() => Menu(page, "Configure", "Flow cell...").Visible);

            Answer<FlowCellData>(dialog =>
            {
                ComboBox part = dialog.Controls.OfType<ComboBox>().Single();
                // The combo box lists FlowCellPart items, and the HighSensitivity part is picked
                // by its type rather than its display text.
                part.SelectedItem = part.Items.Cast<FlowCellPart>().Single(p => p.typeFCP == ServerLibEnum.TUVFlowCellType.HighSensitivity);
                dialog.Controls.OfType<TextBox>().Single().Text = "FC123";
                Press(dialog, "OK");
            });
            Menu(page, "Configure", "Flow cell...").PerformClick();
            // The configuration then holds the part's number, type, path length and the serial
            // number entered in the dialog.
            Assert.Equal("FC-25-2", Config("FlowCell/PartNumber"));
            Assert.Equal("1", Config("FlowCell/Type"));
            Assert.Equal("25.0", Config("FlowCell/PathLength"));
            Assert.Equal("FC123", Config("FlowCell/SerialNumber"));

            string shown = null;
            // Reopening shows the stored part as the combo box's text.
            Answer<FlowCellData>(dialog => { shown = dialog.Controls.OfType<ComboBox>().Single().Text; dialog.Close(); });
            Menu(page, "Configure", "Flow cell...").PerformClick();
            Assert.Equal("FC-25-2", shown);
        }

        [Fact]
        public void ModuleInformationShowsTheConfigurationAndSetsTheSerialNumber()
        {
            TUVDetectorTopForm page = Page();
            string text = null;
            Answer<ModuleInformation>(dialog =>
            {
                // The texts of all top-level controls are joined with a separator, so one Contains
                // can search the whole dialog.
                text = string.Join("|", dialog.Controls.Cast<Control>().Select(c => c.Text));
                // The serial number goes into the first editable text box; read-only boxes only
                // display configuration.
                dialog.Controls.OfType<TextBox>().First(t => !t.ReadOnly).Text = "NEW001";
                Press(dialog, "OK");
            });
            Menu(page, "Configure", "Module information...").PerformClick();
            Assert.Contains("0x5A3C", text);
            Assert.Equal("NEW001", Config("SerialNumber"));
        }

        [Fact]
        public void MaintainChangesTheLampAndCalibratesTheWavelength()
        {
            TUVDetectorTopForm page = Page();
            string result = null;
            // After Start returns, the result is read from the second Label in the dialog's
            // control order.
            Answer<TUVCalibrateWavelength>(dialog => { Press(dialog, "Start"); result = dialog.Controls.OfType<Label>().ElementAt(1).Text; dialog.Close(); });
            Menu(page, "Maintain", "Calibrate wavelength...").PerformClick();
            Assert.Equal("Error found and corrected: 0.12 nm", result);

            Answer<TUVChangeLamp>(dialog => Press(dialog, "OK"));
            Menu(page, "Maintain", "Change lamp...").PerformClick();
            // Parsed with the invariant culture so the decimal separator is read the same under
            // any system locale.
            WaitFor(() => double.Parse(Status("LampHours"), System.Globalization.CultureInfo.InvariantCulture) < 1);
            TUVLampCounterControl counter = page.Controls.Find("lampCounter", true).OfType<TUVLampCounterControl>().Single();
            // The page's counter catches up on a later update, so it is awaited apart from the
            // status.
            WaitFor(() => counter.CounterValue < 1);

            tuv.SetLamp(false);
            Answer<TUVCalibrateWavelength>(dialog => { Press(dialog, "Start"); result = dialog.Controls.OfType<Label>().ElementAt(1).Text; dialog.Close(); });
            Menu(page, "Maintain", "Calibrate wavelength...").PerformClick();
            Assert.StartsWith("The detector refused", result);
        }

        [Fact]
        public void TroubleshootMeasuresNoiseSetsSwitchesAndResetsTheOffset()
        {
            TUVDetectorTopForm page = Page();
            string noise = null;
            // The first label holds the measurement, and only its leading text is checked.
            Answer<TUVAnalogNoiseAndDrift>(dialog => { Press(dialog, "Start"); noise = dialog.Controls.OfType<Label>().First().Text; dialog.Close(); });
            Menu(page, "Troubleshoot", "Noise and drift...").PerformClick();
            Assert.StartsWith("Noise: 1.06E-005 AU", noise);

            // Switch2 is checked and the dialog is then closed without OK; the following wait
            // shows the change still reaches the detector.
            Answer<TUVRearPanel>(dialog => { ((CheckBox)dialog.Controls["Switch2"]).Checked = true; dialog.Close(); });
            Menu(page, "Troubleshoot", "Rear panel...").PerformClick();
            WaitFor(() => Status("Switch2") == "true");
            // Only the changed switch moves; Switch1 stays false.
            Assert.Equal("false", Status("Switch1"));

            tuv.Autozero();
            WaitFor(() => Status("ChannelA/AutoZeroOffset") != "0.0000");
            string offset = null;
            Answer<TUVAutoZeroOffsets>(dialog =>
            {
                // Without a window manager a modal dialog is not activated: raise it as the
                // window manager would.
                typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { EventArgs.Empty });
                // The offset label is filled after activation, so it is awaited inside the answer
                // before being read.
                WaitFor(() => dialog.Controls["ChannelAAUValueLabel"].Text != "");
                offset = dialog.Controls["ChannelAAUValueLabel"].Text;
                Press(dialog, "Reset offset");
                dialog.Close();
            });
            Menu(page, "Troubleshoot", "Auto-zero offsets...").PerformClick();
            Assert.Equal("0.0009", offset);
            WaitFor(() => Status("ChannelA/AutoZeroOffset") == "0.0000");
        }

        [Fact]
        public void ResetNVRamIsAServiceCommandThatAsksFirst()
        {
            TUVDetectorTopForm page = Page();
            Assert.False(Menu(page, "Troubleshoot", "Reset NVRAM").Visible);
            Globals.isServiceMode = true;
            Assert.True(Menu(page, "Troubleshoot", "Reset NVRAM").Visible);
            tuv.SetWavelength(ServerLibEnum.TUVChannel.ChannelA, 300);
            // Answer<Form> takes the first modal form of any type; only a message box is given
            // Yes, which confirms the command so it runs.
            Answer<Form>(box => { if (box.GetType().Name.Contains("MessageBox")) box.DialogResult = DialogResult.Yes; });
            Menu(page, "Troubleshoot", "Reset NVRAM").PerformClick();
            // Resetting NVRAM returns the wavelength set to 300 to 254, the value seen at start.
            WaitFor(() => Status("ChannelA/Wavelength") == "254");
        }

        [Fact]
        public void TheStatusControlShowsLiveValuesAndSetsAWavelength()
        {
            // The status control comes from the same form manager and is hosted in the main
            // window.
            TUVStatusControl status = (TUVStatusControl)Globals.GetFormManager(id).StatusControl;
            Assert.Same(main, status.FindForm());
            WaitFor(() => Label(status, "waveBoxA").Text == "254");
            Assert.Equal("TUV Detector", Label(status, "label2").Text);
            Answer<ParameterForm>(dialog => Enter(dialog, "260"));
            Click(Label(status, "waveBoxA"));
            WaitFor(() => Status("ChannelA/Wavelength") == "260");
            WaitFor(() => Label(status, "waveBoxA").Text == "260");
            tuv.SetLamp(false);
            WaitFor(() => Status("Lamp") == "Lamp off");
            // With the lamp off, the status control reports no maintenance threshold text.
            Assert.Equal("", ((IStatusControl)status).MaintenanceThresholdExceededText);
        }

        [Fact]
        public void AnOfflineDetectorsPageAndStatusControlLogNothingWhileTheyPoll()
        {
            // A module with this id does not come online here, as the page.Offline assertion below
            // confirms.
            List<string> modules = new List<string> { "TUV#" };
            Globals.s_IRemote = Program.CreateSystem(modules);
            System.IO.StringWriter log = new System.IO.StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(log);
            // A separate main window for this system, disposed by the using block.
            using (ConsoleMainForm offline = new ConsoleMainForm(modules))
            {
                offline.Show();
                offline.Navigator.SelectedNode = offline.Navigator.Nodes[0].Nodes["TUV#"];
                TUVDetectorTopForm page = offline.MdiChildren.OfType<TUVDetectorTopForm>().Single(f => f.Visible);
                // The listener is added only after the page exists, so it collects only what is
                // traced while the page polls.
                Trace.Listeners.Add(listener);
                try
                {
                    Stopwatch watch = Stopwatch.StartNew();
                    // Waiting three polling intervals gives the page and the status control
                    // several polls.
                    while (watch.ElapsedMilliseconds < 3 * RealtimeThread.Interval)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                }
                finally
                {
                    // Removed in finally so that a failure does not leave the listener collecting
                    // traces from other tests.
                    Trace.Listeners.Remove(listener);
                }
                Assert.True(page.Offline);
            }
            // An empty log shows that nothing was traced during the polling.
            Assert.Equal("", log.ToString());
        }

        [Fact]
        public void TheControlPanelConnectsOnlyWithValidLicenceInformation()
        {
            A10UVControlPanel panel = (A10UVControlPanel)Globals.GetFormManager(id).ControlPanel;
            // Without valid licence information, the panel shows Not connected with an error LED
            // and refuses Autozero.
            WaitFor(() => Label(panel, "stateText").Text == "Not connected");
            Assert.Equal(LED.Mode.Error, ((ConsoleStatusLED)panel.Controls["statusLed"]).Mode);
            Assert.False(panel.Autozero());
        }

        [Fact]
        public void BehindTheLicenceCheckTheControlPanelShowsAndCommandsTheDetector()
        {
            // Bound to the detector's configuration (SetConfig is not behind the check), with the
            // updates the connection started.
            A10UVControlPanel panel = (A10UVControlPanel)Globals.GetFormManager(id).ControlPanel;
            panel.SetConfig(id);
            WaitFor(() => Label(panel, "waveBoxA").Text == "254");
            WaitFor(() => Label(panel, "channelAAbsorbance").Text == "Lamp on");
            Assert.Equal("TUV Detector", Label(panel, "consoleLabel1").Text);

            Answer<ParameterForm>(dialog => Enter(dialog, "230"));
            // ShowWaveLengthA blocks in the parameter dialog until the answer enters 230, then
            // reports true.
            Assert.True(panel.ShowWaveLengthA());
            WaitFor(() => Status("ChannelA/Wavelength") == "230");
            Assert.True(panel.Autozero());
            WaitFor(() => Status("ChannelA/AutoZeroOffset") != "0.0000");
            // A reset from the panel puts the detector back into the Initializing state.
            Assert.True(panel.ResetInstrument());
            WaitFor(() => Status("State") == "Initializing");
        }

        [Fact]
        public void TheOtherHostsPanelConnectsAsTheConsoleOne()
        {
            TUVControlPanel panel = new TUVControlPanel();
            // An empty server name gives no connection, and the panel is disposed directly because
            // it was never placed on a form.
            Assert.False(panel.ConnectToServer(""));
            panel.Dispose();
        }
    }
}
