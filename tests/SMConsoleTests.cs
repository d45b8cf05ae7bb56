/*
 * Tests the sample manager console over a one-module system from Program.CreateSystem, reached
 * through its SMDIFormManager and that manager's RemoteFTN instrument. Each test object uses its
 * own temporary folder for AcquitySettings.xml and its own module id; Dispose deletes the folder
 * and restores the thread and default cultures. Helpers read private fields by reflection (Find,
 * Startup, ControlPanel), answer dialogs with timers armed before the blocking call (Answer,
 * AnswerMessageBox), and pump messages while polling (PumpUntil), reporting the caller's line on
 * timeout. The tests cover the navigator and control panel, the schematic's valves and
 * temperatures, the startup sequence and its registry settings, the calibration and volume
 * dialogs, the maintenance report and the parsing of diagnostic text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Menus;
using Talrelor.ACQUITY.Remote;
using Xunit;

namespace Talrelor.ACQUITY.Tests
{
    /// <summary>
    /// 008's sample manager console as the start joins it: SMDIFormManager in the main window over
    /// the simulated sample manager, its page, interactive display, control panel, startup,
    /// diagnostic dialogs and maintenance report.
    /// </summary>
    public class SMConsoleTests : IDisposable
    {
        /// <summary>
        /// Incremented atomically for each test object, so ids run SM#F10SMC001, SM#F10SMC002 and
        /// so on.
        /// </summary>
        private static int serial = 0;
        /// <summary>
        /// A GUID in "N" format (32 hex digits, no hyphens) gives each test its own folder under
        /// the temp path.
        /// </summary>
        private string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private string id = "SM#F10SMC" + Interlocked.Increment(ref serial).ToString("000");
        private ConsoleMainForm main;
        private SMDIFormManager formManager;
        private RemoteFTN sm;
        /// <summary>
        /// Captured when the test object is built, so Dispose can undo the culture changes made by
        /// the startup theory.
        /// </summary>
        private CultureInfo machineCulture = Thread.CurrentThread.CurrentCulture;

        public SMConsoleTests()
        {
            // The settings path and system name are set before the system is created. The folder
            // is created before anything writes there.
            AcquitySettings.SettingsFilePath = Path.Combine(folder, "AcquitySettings.xml");
            AcquitySettings.SystemName = "Lab 1";
            Directory.CreateDirectory(folder);
            List<string> modules = new List<string> { id };
            Globals.s_IRemote = Program.CreateSystem(modules);
            main = new ConsoleMainForm(modules);
            main.Show();
            formManager = (SMDIFormManager)Globals.GetFormManager(id);
            // The cast succeeds only if the form manager's instrument is a RemoteFTN.
            sm = (RemoteFTN)formManager.Instrument;
        }

        public void Dispose()
        {
            main.Dispose();
            Globals.s_IRemote = null;
            Thread.CurrentThread.CurrentCulture = machineCulture;
            // The theory also sets the default culture for new threads; resetting it to null
            // leaves new threads on the system culture.
            CultureInfo.DefaultThreadCurrentCulture = null;
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        /// <summary>
        /// The caller's line number is filled in by the compiler, so a timeout names the line that
        /// waited.
        /// </summary>
        private static void PumpUntil(Func<bool> done, int milliseconds = 8000, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // done() is evaluated again for the assert, so a condition that becomes true just
            // after the deadline still passes.
            Assert.True(done(), "timed out at line " + line);
        }

        /// <summary>
        /// Answers the next dialog that matches, once it is shown; disposing the timer returned
        /// stops the waiting.
        /// </summary>
        private static System.Windows.Forms.Timer Answer(Func<Form, bool> match, Action<Form> answer)
        {
            // Ticks arrive while a modal loop pumps messages, which lets the answer run inside
            // calls such as ShowSetColumnTemp.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // All open forms are scanned, modal or not; the first visible one that matches is
                // answered.
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Visible && match(form))
                    {
                        timer.Stop();
                        // Stopped and disposed before the answer runs, so an answer can arm
                        // further timers, and this one never fires twice.
                        timer.Dispose();
                        answer(form);
                        return;
                    }
                }
            };
            timer.Start();
            // The caller may dispose the returned timer to stop waiting when no dialog is
            // expected, as the using block in the valve test does.
            return timer;
        }

        private static void AnswerMessageBox(DialogResult result)
        {
            // The message box form is matched by type name. Setting DialogResult on a modal form
            // closes it with that result.
            Answer(form => form.GetType().Name == "MessageBoxForm", form => form.DialogResult = result);
        }

        /// <summary>
        /// A control of a form, by its field's name.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            // GetField with DeclaredOnly finds only fields declared on the exact type, so the loop
            // walks each base type until one declares the field.
            for (Type type = parent.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (field != null)
                    return (T)field.GetValue(parent);
            }
            // Returns null when no type in the chain declares the field; a field of the wrong type
            // makes the cast throw.
            return null;
        }

        private A30SMControlPanel ControlPanel()
        {
            // The first child of the main window's controlPanels field is this module's panel.
            return (A30SMControlPanel)Find<Control>(main, "controlPanels").Controls[0];
        }

        private static Button Button(Control parent, string text)
        {
            // Only direct children are searched; null means no button with that text.
            foreach (Control control in parent.Controls)
                if (control is Button && control.Text == text)
                    return (Button)control;
            return null;
        }

        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        private string Status(string element)
        {
            XmlDocument status = new XmlDocument();
            // Reads the current status; the indexer returns null for a missing element, so
            // InnerText then throws.
            status.LoadXml(sm.AutosamplerStatusXml);
            return status.DocumentElement[element].InnerText;
        }

        private string Diagnostic(string key)
        {
            string text;
            Assert.True(sm.GetDiagnosticData(out text));
            // The text is split on CRLF, and a key matches the line that starts with the key and a
            // colon: "Wash time: 6" gives "6".
            foreach (string line in text.Split(new string[] { "\r\n" }, StringSplitOptions.None))
                if (line.StartsWith(key + ":"))
                    return line.Substring(key.Length + 1).Trim();
            // Null when no line carries the key.
            return null;
        }

        private static string Log()
        {
            // An absent log file reads as empty text.
            return File.Exists(LogWriter.LogFilePath) ? File.ReadAllText(LogWriter.LogFilePath) : "";
        }

        private CoreSMFormManagerCompatibility Startup()
        {
            // The startup handling lives in CoreSMFormManager's private compat field.
            return (CoreSMFormManagerCompatibility)typeof(CoreSMFormManager).GetField("compat", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(formManager);
        }

        private Form Page(string name)
        {
            // Only visible MDI children count, matched by type name.
            foreach (Form page in main.MdiChildren)
                if (page.Visible && page.GetType().Name == name)
                    return page;
            return null;
        }

        /// <summary>
        /// An item of the sample manager's page's menu, the page shown.
        /// </summary>
        private MenuCommand Menu(string top, string item)
        {
            // Selecting the module node shows its page, and the menu is read from that page.
            main.Navigator.SelectedNode = main.Navigator.Nodes[0].Nodes[0];
            PumpUntil(() => Page("SampleManagerDITopForm") != null);
            MenuControl menu = Page("SampleManagerDITopForm").Controls.OfType<MenuControl>().First();
            return menu.MenuCommands.First(command => command.Text == top).MenuCommands.First(command => command.Text == item);
        }

        [Fact]
        public void TheStartJoinsTheSampleManagerWithItsNodesControlPanelAndCompatibility()
        {
            TreeNode node = main.Navigator.Nodes[0].Nodes[0];
            // The module node's Name is the id and its Text the display name.
            Assert.Equal(id, node.Name);
            Assert.Equal("Sample Manager", node.Text);
            Assert.Equal("Interactive Display", node.Nodes[0].Text);
            // SMGlobals.Compat returns the form manager itself for this id.
            Assert.Same(formManager, SMGlobals.Compat(id));
            Assert.True(SMGlobals.Compat(id).HasSampleHeaterCooler);
            // Characters 3 to 8 of the id skip the "SM#" prefix, so they are "F10SMC".
            Assert.Equal("F10SMC", formManager.InstrumentId.Substring(3, 6));
            Assert.NotNull(formManager.Image);

            // The page is shown first, then the schematic, each waited for before going on.
            main.Navigator.SelectedNode = node;
            PumpUntil(() => Page("SampleManagerDITopForm") != null);
            main.Navigator.SelectedNode = node.Nodes[0];
            PumpUntil(() => Page("SMDISchematicForm") != null);

            Assert.IsType<A30SMControlPanel>(ControlPanel());
            // Its Console button launches a console on the arguments this one was started with.
            Assert.Equal(Connection.ConsoleArguments(Environment.GetCommandLineArgs()), ControlPanel().Controls.OfType<CPConsoleButton>().Single().ConsoleArgs);
        }

        [Fact]
        public void TheInteractiveDisplayShowsTheStatusAndTurnsTheValves()
        {
            formManager.ShowForm("Interactive Display");
            Form schematic = Page("SMDISchematicForm");
            // The injection valve starts at Load; waiting for it means the first status has been
            // shown.
            PumpUntil(() => Find<Label>(schematic, "injectionValveState").Text == "Load");
            // The eCord LED and serial number show the fitted column, the one the Column page shows.
            Assert.Equal(LED.Mode.On, Find<ConsoleStatusLED>(schematic, "eCordPresentLED").Mode);
            // The column serial number is "SN COL" plus the id without its "SM#" prefix.
            Assert.Equal("SN COL" + id.Substring(3), Find<Label>(schematic, "columnSerialNumber").Text);
            Assert.Equal("Water", Find<Label>(schematic, "weakWashName").Text);
            Assert.Equal("Off", Find<Label>(schematic, "pressureAssistValveState").Text);

            // Interactive control, then the valves as the user picks them.
            Globals.s_IRemote.RemoteSystem.RequestInteractive();
            // Valve labels take clicks only once the schematic's controls are unlocked.
            PumpUntil(() => !((SMDISchematicForm)schematic).Exclusive);
            // Radio index 1 moves the injection valve to Inject; index 2 on the syringe valve
            // means Bypass.
            Answer(form => form is RadioParameterForm, form => { ((RadioParameterForm)form).Setting = 1; form.DialogResult = DialogResult.OK; });
            Click(Find<Label>(schematic, "injectionValveState"));
            PumpUntil(() => Find<Label>(schematic, "injectionValveState").Text == "Inject");
            Answer(form => form is RadioParameterForm, form => { ((RadioParameterForm)form).Setting = 2; form.DialogResult = DialogResult.OK; });
            Click(Find<Label>(schematic, "sampleSyringeValveState"));
            PumpUntil(() => Find<Label>(schematic, "sampleSyringeValveState").Text == "Bypass");
            Answer(form => form is RadioParameterForm, form => { ((RadioParameterForm)form).Setting = 1; form.DialogResult = DialogResult.OK; });
            Click(Find<Label>(schematic, "pressureAssistValveState"));
            PumpUntil(() => Find<Label>(schematic, "pressureAssistValveState").Text == "On");
            // With pressure assist on, the status reports 15 psi sample pressure.
            Assert.Equal("15", Status("SamplePressurePsi"));

            // The column set point: "off" typed is sent as the module's off text.
            Answer(form => form is ParameterForm, form => { ((ParameterForm)form).Setting = "40"; form.DialogResult = DialogResult.OK; });
            Click(Find<Label>(schematic, "columnTempSetPoint"));
            PumpUntil(() => Find<Label>(schematic, "columnTempSetPoint").Text.StartsWith("40"));
            Answer(form => form is ParameterForm, form => { ((ParameterForm)form).Setting = "off"; form.DialogResult = DialogResult.OK; });
            Click(Find<Label>(schematic, "columnTempSetPoint"));
            // "off" typed in lower case reaches the module and comes back shown as "Off".
            PumpUntil(() => Find<Label>(schematic, "columnTempSetPoint").Text == "Off");
            Answer(form => form is RadioParameterForm, form => { ((RadioParameterForm)form).Setting = 1; form.DialogResult = DialogResult.OK; });
            // The chamber light picture opens a radio dialog too, and index 1 turns the light on.
            Click(Find<PictureBox>(schematic, "chamberLight"));
            PumpUntil(() => Status("ChamberLight") == "true");

            // The Exclusive button gives interactive control back and resets the module; the
            // valves are then locked (Exclusive) and take no clicks.
            AnswerMessageBox(DialogResult.OK);
            ((SMDISchematicForm)schematic).toolbar.Items[2].PerformClick();
            // Control is released first, then the schematic locks again.
            PumpUntil(() => !Globals.s_IRemote.RemoteSystem.IsInteractive);
            PumpUntil(() => ((SMDISchematicForm)schematic).Exclusive);
            bool asked = false;
            // Disposing the timer at the end of the block stops the wait, so asked stays false
            // unless one of the clicks opened a dialog.
            using (Answer(form => form is RadioParameterForm, form => { asked = true; form.DialogResult = DialogResult.Cancel; }))
            {
                Click(Find<Label>(schematic, "injectionValveState"));
                Click(Find<PictureBox>(schematic, "chamberLight"));
            }
            Assert.False(asked);
        }

        [Fact]
        public void ThePressureDetailWaitsForTheFirstStatus()
        {
            formManager.LoadForms();
            // LoadForms creates the schematic without showing it, so no status has reached it yet.
            SMDISchematicForm schematic = (SMDISchematicForm)typeof(CoreSMFormManager).GetField("smSchematicForm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(formManager);
            Click(Find<PictureBox>(schematic, "samplePressureDetail"));
            // Clicking the pressure detail before the first status opens nothing, and the private
            // info field stays null.
            Assert.Null(typeof(SMDISchematicForm).GetField("info", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(schematic));
        }

        [Fact]
        public void TheControlPanelShowsTheTemperaturesAndSetsThem()
        {
            A30SMControlPanel panel = ControlPanel();
            // The panel starts with the column heater Off and the sample at 25.0.
            PumpUntil(() => Find<Label>(panel, "columnBox").Text == "Off" && Find<Label>(panel, "sampleTempBox").Text == "25.0");

            Answer(form => form is ParameterForm, form => { ((ParameterForm)form).Setting = "35"; form.DialogResult = DialogResult.OK; });
            // Accepting 35 turns the column heater on and sets it.
            Assert.True(panel.ShowSetColumnTemp());
            PumpUntil(() => Find<Label>(panel, "columnBox").Text == "35");
            Assert.Equal("On", Status("ColumnTempState"));

            // Out of the fixed 4 to 40 range the dialog stays open; 0 turns the cooler off.
            Answer(form => form is ParameterForm, form => { ((ParameterForm)form).Setting = "50"; form.AcceptButton.PerformClick(); form.DialogResult = DialogResult.Cancel; });
            Assert.True(panel.ShowSetSampleTemp());
            Assert.Equal("Off", Status("SampleTempState"));
            Answer(form => form is ParameterForm, form => { ((ParameterForm)form).Setting = "10"; form.DialogResult = DialogResult.OK; });
            Assert.True(panel.ShowSetSampleTemp());
            PumpUntil(() => Find<Label>(panel, "sampleBox").Text == "10");

            // The control panel's reset reports success.
            Assert.True(panel.ResetInstrument());
        }

        [Fact]
        public void TheControlPanelPrimesAndWashesTheNeedle()
        {
            A30SMControlPanel panel = ControlPanel();
            // Pressing the prime dialog's accept button starts priming at once, so the context
            // reads "Prime" right after the call.
            Answer(form => form is FTNPrime, form => { form.AcceptButton.PerformClick(); });
            Assert.True(panel.ShowPrimeSystem());
            Assert.Equal("Prime", sm.GetContext());
            // An empty context means the module has finished.
            PumpUntil(() => sm.GetContext() == "");
            // After the prime, the wash time counter reads 6; a 3 second needle wash raises it to
            // 9.
            Assert.Equal("6", Diagnostic("Wash time"));
            Answer(form => form is FTNWashNeedle, form => { Find<TextBox>(form, "washTimeTb").Text = "3"; Click(Find<Button>(form, "oKButton")); });
            Assert.True(panel.ShowWashNeedle());
            PumpUntil(() => sm.GetContext() == "");
            Assert.Equal("9", Diagnostic("Wash time"));

            // A blank wash time is refused and the dialog stays.
            Answer(form => form is FTNWashNeedle, form =>
            {
                Find<TextBox>(form, "washTimeTb").Text = "";
                AnswerMessageBox(DialogResult.OK);
                Click(Find<Button>(form, "oKButton"));
                Assert.True(form.Visible);
                form.DialogResult = DialogResult.Cancel;
            });
            // The call still reports true after the cancel.
            Assert.True(panel.ShowWashNeedle());
        }

        [Theory]
        [InlineData("en-US")]
        [InlineData("de-DE")]
        public void TheStartupPrimesPromptsCharacterizesAndLogsTheSeal(string culture)
        {
            CoreSMFormManagerCompatibility startup = Startup();
            // A fresh MessageLog is set before the startup is used.
            startup.Log = new MessageLog();
            startup.RestoreSettings();
            startup.Settings = "<Startup><WashSolvent>true</WashSolvent><PurgeSolvent>false</PurgeSolvent><WashTime>2.5</WashTime><PurgeCycles>3</PurgeCycles>" +
                "<SampleTemperature>10.00</SampleTemperature><ColumnTemperature>30.00</ColumnTemperature><CharacterizeSeal>true</CharacterizeSeal><LampOn>false</LampOn></Startup>";
            // The wash time keeps its decimal text through the settings round trip.
            Assert.Contains("<WashTime>2.5</WashTime>", startup.Settings);
            Assert.Equal("false", startup.Get("Lamp"));
            // Setting an unknown key leaves Lamp unchanged.
            startup.Set("Other", "true");
            Assert.Equal("false", startup.Get("Lamp"));

            // Under a machine culture with a decimal comma the module still reads the setpoints.
            Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(culture);
            Assert.True(startup.RunStartup());
            // A second RunStartup while the first is running is refused.
            Assert.False(startup.RunStartup());
            // The startup pauses for a prompt; up to 15 seconds are allowed.
            PumpUntil(() => startup.StartupState == StState.IsPrompting, 15000);
            // The setpoints written as "10.00" and "30.00" arrive as 10 and 30 under either
            // culture.
            Assert.Equal("10", Status("SampleTempSetpoint"));
            Assert.Equal("30", Status("ColumnTempSetpoint"));
            Assert.True(startup.AdvanceStartup());
            // Stage 0 and Dormant mean the sequence has finished.
            PumpUntil(() => startup.StartupStage == 0 && startup.StartupState == StState.Dormant, 15000);
            // With CharacterizeSeal true, the seal results appear in the log.
            Assert.Contains("CalibrateSealResults", Log());
            // Logging a result under the system name set in the constructor succeeds.
            Assert.True(startup.LogResult("Seal,1", null, "Lab 1"));
        }

        [Fact]
        public void TheStartupRefusesAFieldThatIsNotANumber()
        {
            CoreSMFormManagerCompatibility startup = Startup();
            List<string> refusals = new List<string>();
            Exception error = null;
            // Everything happens inside the startup dialog's modal loop.
            Answer(form => form is SMStartupForm, form =>
            {
                // Exceptions inside the tick are kept and checked after the menu returns, so they
                // fail the test instead of escaping into the message loop.
                try
                {
                    // A blank sample temperature is refused with an Error box; after it is
                    // restored, 2.5 purge cycles is refused as well.
                    Find<TextBox>(startup.EquilControl, "sampleTemperature").Text = "";
                    Answer(box => box.GetType().Name == "MessageBoxForm", box => { refusals.Add(box.Text); box.DialogResult = DialogResult.OK; });
                    Button(form, "Start").PerformClick();
                    Find<TextBox>(startup.EquilControl, "sampleTemperature").Text = "10";
                    Find<TextBox>(startup.PrimeControl, "purgeCycles").Text = "2.5";
                    Answer(box => box.GetType().Name == "MessageBoxForm", box => { refusals.Add(box.Text); box.DialogResult = DialogResult.OK; });
                    Button(form, "Start").PerformClick();
                }
                catch (Exception e)
                {
                    error = e;
                }
                // Closing the dialog returns control to the menu click.
                form.Close();
            });
            Menu("Control", "Startup...").PerformClick();
            Assert.Null(error);
            Assert.Equal(new[] { "Error", "Error" }, refusals);
            // Neither Start took, so the startup never ran.
            Assert.Equal(StState.Dormant, startup.StartupState);
        }

        [Fact]
        public void StartupSettingsAreKeptInTheRegistry()
        {
            CoreSMFormManagerCompatibility startup = Startup();
            startup.Log = new MessageLog();
            startup.RestoreSettings();
            startup.Settings = "<Startup><WashSolvent>false</WashSolvent><PurgeSolvent>true</PurgeSolvent><WashTime>7</WashTime><PurgeCycles>4</PurgeCycles>" +
                "<SampleTemperature>12.00</SampleTemperature><ColumnTemperature>45.00</ColumnTemperature><CharacterizeSeal>true</CharacterizeSeal><LampOn>true</LampOn></Startup>";
            // DefaultSettings replaces the values just set, putting the wash time back to 15.
            startup.DefaultSettings();
            Assert.Contains("<WashTime>15</WashTime>", startup.Settings);
            ((SMPrimeControl)startup.PrimeControl).Controls[1].Text = "7";
            startup.StoreSettings();

            // A new compatibility object for the same id reads the registry: the wash time 7 that
            // was typed, and CharacterizeSeal false from the defaults rather than the true set
            // earlier.
            SMDIFormManagerCompatibility again = new SMDIFormManagerCompatibility(id);
            again.RestoreSettings();
            Assert.Contains("<WashTime>7</WashTime>", again.Settings);
            Assert.Contains("<CharacterizeSeal>false</CharacterizeSeal>", again.Settings);
        }

        [Fact]
        public void TheSealCalibrationRunsShowsLogsAndPrintsItsResults()
        {
            using (FTNCalSeal dialog = new FTNCalSeal(sm))
            {
                dialog.Show();
                // One click starts the seal test at once; waiting for "Yes" means it has passed.
                Click(Find<Button>(dialog, "startStopButton"));
                Assert.Equal("CalibrateSeal", sm.GetContext());
                PumpUntil(() => Find<Label>(dialog, "testPassed").Text == "Yes");
                // The distance to the seal is shown with one decimal, and the results panel
                // becomes visible.
                Assert.Equal("2.0", Find<Label>(dialog, "distanceToSeal").Text);
                Assert.True(Find<Control>(dialog, "resultsPanel").Visible);
                Assert.Contains("Characterize Needle Seal", Log());
                string xml;
                Assert.True(sm.GetCalibrateSealResults(out xml));
                // XmlToText turns the results XML into readable lines; text that is not XML is
                // returned unchanged.
                Assert.Contains("Test: Passed", FTNCalSeal.XmlToText(xml));
                Assert.Equal("not xml", FTNCalSeal.XmlToText("not xml"));

                // Abort resets the module.
                Click(Find<Button>(dialog, "startStopButton"));
                Click(Find<Button>(dialog, "startStopButton"));
                PumpUntil(() => sm.GetContext() == "");
                Assert.Equal("", sm.GetContext());
            }
        }

        [Fact]
        public void TheNeedleCalibrationStartsAfterTheWarningAndResetsOnClose()
        {
            using (FTNCalNeedleZ dialog = new FTNCalNeedleZ(sm))
            {
                dialog.Show();
                Button start = Button(dialog, "Start"), up = Button(dialog, "Up"), accept = Button(dialog, "Accept");
                // Cancelling the warning leaves the jog buttons disabled; OK enables Up and
                // disables Start.
                AnswerMessageBox(DialogResult.Cancel);
                start.PerformClick();
                Assert.False(up.Enabled);
                AnswerMessageBox(DialogResult.OK);
                start.PerformClick();
                Assert.True(up.Enabled && !start.Enabled);
                up.PerformClick();
                up.PerformClick();
                accept.PerformClick();
                // Accept starts the Z calibration, whose results are polled until they are
                // available.
                Assert.Equal("CalibrateZ", sm.GetContext());
                string xml = null;
                PumpUntil(() => sm.GetCalibrateZResults(out xml));
                Assert.Contains("<ZOffset>0.2</ZOffset>", xml);
                // Closing after a start resets the module, which ends what it runs.
                sm.CalibrateSeal();
                dialog.Close();
                Assert.Equal("", sm.GetContext());
            }
        }

        [Fact]
        public void TheVolumesAreSentAfterTheUserAgrees()
        {
            using (FTNConfigVolumes dialog = new FTNConfigVolumes(sm))
            {
                dialog.Show();
                ComboBox syringe = Find<ComboBox>(dialog, "sampSyrSize");
                // The syringe combo opens on the module's current size, uL_250.
                Assert.Equal("uL_250", syringe.SelectedItem);
                syringe.SelectedItem = "uL_500";
                // A blank needle size is refused and the dialog stays open.
                Find<TextBox>(dialog, "needleSize").Text = "";
                Click(Find<Button>(dialog, "acceptButton"));
                Assert.True(dialog.Visible);
                Find<TextBox>(dialog, "needleSize").Text = "15";
                Find<TextBox>(dialog, "loopSize").Text = "20";
                // The Yes to the confirmation box sends the volumes, and the status then shows a
                // 500 µL syringe, a 20 µL loop and needle size 15.
                AnswerMessageBox(DialogResult.Yes);
                Click(Find<Button>(dialog, "acceptButton"));
                PumpUntil(() => Status("SampleSyringeSize") == "500" && Status("LoopSizeUl") == "20");
                Assert.Equal("15", Status("NeedleSize"));
                Assert.Contains("Syringe uL_500, loop 20 uL", Log());
            }
        }

        [Fact]
        public void TheMaintenanceReportListsTheModulesCounters()
        {
            // Only the second call changes the column (Off to 40), and the chamber stays Off
            // throughout, giving 1 column change and 0 chamber changes.
            sm.SetTemperature("Off", "Off");
            sm.SetTemperature("40", "Off");
            // Two tray moves give 2 theta axis moves, and the Z-prime move gives 1.
            sm.SetTrayPosition(90);
            sm.SetTrayPosition(180);
            sm.ZPrimeMoveDiag(ServerLibEnum.ZPrimeAxisLocations.Top);
            XmlDocument report = new XmlDocument();
            // The report is XML whose root name attribute is the id; each value is a Property
            // element selected by its name.
            report.LoadXml(formManager.DetailXml);
            Assert.Equal(id, report.DocumentElement.GetAttribute("name"));
            Assert.Equal(id.Substring(3), report.SelectSingleNode("//Property[@name='Serial number']").InnerText);
            Assert.Equal("true", report.SelectSingleNode("//Property[@name='Column leak detector']").InnerText);
            // Injections is typed int in the report.
            Assert.Equal("int", report.SelectSingleNode("//Property[@name='Injections']").Attributes["type"].Value);
            Assert.Equal("1.20", report.SelectSingleNode("//Property[@name='Version']").InnerText);
            Assert.Equal("5C3E", report.SelectSingleNode("//Property[@name='Checksum']").InnerText);
            Assert.Equal("2", report.SelectSingleNode("//Property[@name='Theta axis moves']").InnerText);
            Assert.Equal("1", report.SelectSingleNode("//Property[@name='Z-prime axis moves']").InnerText);
            Assert.Equal("1", report.SelectSingleNode("//Property[@name='Column temperature changes']").InnerText);
            Assert.Equal("0", report.SelectSingleNode("//Property[@name='Chamber temperature changes']").InnerText);
        }

        [Fact]
        public void ThePagesMaintainMenuShowsTheMaintenanceSummary()
        {
            string caption = null, summary = null;
            // The summary form is read before closing: for each list item, column 1 = column 2,
            // joined with "|".
            Answer(form => form is SummaryForm, form =>
            {
                caption = form.Text;
                summary = string.Join("|", form.Controls.OfType<ListView>().First().Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text + "=" + item.SubItems[2].Text));
                form.Close();
            });
            Menu("Maintain", "Maintenance summary...").PerformClick();
            // The summary's caption is the module id.
            Assert.Equal(id, caption);
            Assert.Contains("Serial number=" + id.Substring(3), summary);
        }

        [Fact]
        public void TheDiagnosticTextIsReadBySection()
        {
            SMDIDiagnosticData data = new SMDIDiagnosticData(sm);
            // The minutes convert to hours (150 / 60 = 2.5), the T-axis line yields both moves and
            // re-homes, and each "Changes" belongs to the section header above it. "Yes" becomes
            // true, and the unparseable last line still leaves the parse successful.
            Assert.True(data.Parse("Total on mins.: 150\nT-axis: 120 re-home: 3\nChamber temp:\nChanges: 4\nColumn temp:\nChanges: 6\nSample leak det:\nIs supported: Yes\nBad line"));
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(data.GetXml());
            Assert.Equal("2.5", xml.SelectSingleNode("//Property[@name='Power-on hours']").InnerText);
            Assert.Equal("120", xml.SelectSingleNode("//Property[@name='Theta axis moves']").InnerText);
            Assert.Equal("3", xml.SelectSingleNode("//Property[@name='Theta axis re-homes']").InnerText);
            Assert.Equal("4", xml.SelectSingleNode("//Property[@name='Chamber temperature changes']").InnerText);
            Assert.Equal("6", xml.SelectSingleNode("//Property[@name='Column temperature changes']").InnerText);
            Assert.Equal("true", xml.SelectSingleNode("//Property[@name='Sample manager leak detector']").InnerText);

            // A section's key before any section header fails the parse.
            Assert.False(new SMDIDiagnosticData(sm).Parse("Changes: 4"));
        }

        [Fact]
        public void TheFlowControlShowsTheTrappingValve()
        {
            SMFlowControl flow = new SMFlowControl();
            // The flow control reads the module through its Remote property and starts on the
            // analytical position.
            flow.Remote = (IInstrumentBase2)sm;
            Assert.True(flow.analyticalButton.Checked);
            sm.DoCommand("<SetTrappingValvePositionNonDiagnostic><TrappingOn>true</TrappingOn></SetTrappingValvePositionNonDiagnostic>");
            PumpUntil(() => Status("TrapValveState") == "On");
            // Establish reads the status again and selects trapping once the valve is on; OnOk
            // then returns false.
            flow.Establish();
            Assert.True(flow.trappingButton.Checked);
            Assert.False(flow.OnOk());

            // Off is position 2.
            sm.DoCommand("<SetTrappingValvePositionNonDiagnostic><TrappingOn>false</TrappingOn></SetTrappingValvePositionNonDiagnostic>");
            // Turning trapping off reports valve position 2, and Establish moves the selection
            // back to analytical.
            PumpUntil(() => Status("TrappingValvePosition") == "2");
            flow.Establish();
            Assert.True(flow.analyticalButton.Checked && !flow.trappingButton.Checked);
        }
    }
}
