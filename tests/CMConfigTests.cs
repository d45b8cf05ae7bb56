/*
 * Drives the column manager's configuration dialogs and control panel end to end, over a module
 * each test's constructor builds for itself. Each test registers its answers first with Answer or
 * AnswerBox, then opens the dialog through Configure or Click. That call blocks in ShowDialog, so
 * the answers run from WinForms timers inside the dialog's own message loop. An exception inside
 * an answer is stored in answerFailure and thrown again by ThrowAnswerFailure once the dialog has
 * returned. Status reads the module's status XML by XPath, and PumpUntil polls it while pumping
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using AltusA30CMServerLib;
using Crownwood.DotNetMagic.Menus;
using INSTRUMENTIFCLib;
using Talrelor.ACQUITY.Remote;
using Talrelor.DALLENOR;
using Xunit;

namespace Talrelor.ACQUITY.Tests
{
    /// <summary>
    /// The column manager's configuration dialogs (valves, module, preheaters), opened from the CM
    /// page's Configure menu, and its control panel, as the start joins them over the simulated
    /// module. A dialog's OK stops at the restart confirmation (answered with Cancel), so no test
    /// resets the module behind it or restarts the test host; a watchdog closes any dialog left
    /// open.
    /// </summary>
    public class CMConfigTests : IDisposable
    {
        /// <summary>
        /// Caption of the box that asks to confirm a configuration change. Tests answer it with
        /// Cancel and use whether it appeared to tell whether the dialog sent anything.
        /// </summary>
        private const string ConfigChanged = "Configuration changed";
        /// <summary>
        /// Static, so every test instance draws the next number and gets its own id (CM#CFG1,
        /// CM#CFG2, …). Interlocked keeps the ids distinct if instances are built on several
        /// threads.
        /// </summary>
        private static int modules = 0;

        /// <summary>
        /// Every timer made through Every is kept here so Dispose can dispose it, including answers
        /// whose dialog never appeared.
        /// </summary>
        private readonly List<System.Windows.Forms.Timer> timers = new List<System.Windows.Forms.Timer>();
        /// <summary>
        /// Holds only the first exception any answer threw; the ?? in Answer drops later ones.
        /// </summary>
        private Exception answerFailure;
        /// <summary>
        /// Set only by the watchdog; Dispose asserts that it stayed false.
        /// </summary>
        private bool stuck;
        private CMServerClass module;
        private ConsoleMainForm window;
        private CMFormManager cm;
        private TemporarySettings settings = new TemporarySettings();

        /// <summary>
        /// A new system of one column manager published as the start does, with the console main
        /// window joined to it.
        /// </summary>
        public CMConfigTests()
        {
            // For example, the third instance built in a run gets "CM#CFG3".
            string id = "CM#CFG" + Interlocked.Increment(ref modules);
            List<string> list = new List<string> { id };
            // Globals.s_IRemote is static, so each constructor replaces it, and a test sees only
            // the system holding its own module.
            Globals.s_IRemote = Program.CreateSystem(list);
            // The cast requires Instruments.Find to return the module object published under this
            // id.
            module = (CMServerClass)Instruments.Find(id);
            window = new ConsoleMainForm(list);
            window.Show();
            cm = (CMFormManager)Globals.GetFormManager(id);

            // Ticks every 20 seconds, and only while messages are pumped. It cancels each modal
            // form still open, so the blocked ShowDialog returns and the test can reach Dispose,
            // which then fails it.
            System.Windows.Forms.Timer watchdog = Every(20000, delegate
            {
                stuck = true;
                // ToList copies the matches first, because setting DialogResult on a modal form
                // closes it, and that changes Application.OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
                    form.DialogResult = DialogResult.Cancel;
            });
        }

        public void Dispose()
        {
            // The timers go first, so no answer or watchdog tick runs against the disposed window.
            // The assertion comes last, so the cleanup is done even when it fails.
            foreach (System.Windows.Forms.Timer timer in timers)
                timer.Dispose();
            window.Dispose();
            settings.Dispose();
            Assert.False(stuck, "A dialog was left open");
        }

        /// <summary>
        /// Read from the form manager on every use, as the remote CM interface.
        /// </summary>
        private IRemoteCM Remote
        {
            get { return (IRemoteCM)cm.Instrument; }
        }

        /// <summary>
        /// A WinForms timer ticks on the UI thread only while a message loop runs: ShowDialog's own
        /// loop or DoEvents in PumpUntil. It keeps ticking until it is stopped or disposed.
        /// </summary>
        private System.Windows.Forms.Timer Every(int interval, EventHandler tick)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = interval };
            timer.Tick += tick;
            timers.Add(timer);
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Checks every 20 ms for up to 8 seconds, pumping messages so timers and status updates
        /// are processed. A condition that turns true after about 300 ms returns after roughly 15
        /// rounds.
        /// </summary>
        private static void PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 8000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // Checked once more after the loop, so a timeout fails the test with the condition
            // still false.
            Assert.True(done());
        }

        private string Status(string xpath)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Remote.StatusXml);
            XmlNode node = doc.DocumentElement.SelectSingleNode(xpath);
            return node == null ? null : node.InnerText;
        }

        /// <summary>
        /// Answers the next modal form that matches, from within its own message loop; a failed
        /// check closes it and fails the test once the dialog has returned.
        /// </summary>
        private void Answer<T>(Func<T, bool> match, Action<T> answer) where T : Form
        {
            // Declared before it is assigned so the tick handler can capture it and stop its own
            // timer.
            System.Windows.Forms.Timer timer = null;
            timer = Every(50, delegate
            {
                // Takes the first visible modal form of type T that match accepts. Forms that are
                // not modal are skipped, so a page or panel of the same type is never answered.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(form => form.Visible && form.Modal && match(form));
                if (dialog == null)
                    return;
                // Stopped before answering, because the answer can run nested message loops
                // (Press, PumpUntil). The timer would otherwise tick again inside them and answer
                // the same dialog twice.
                timer.Stop();
                try
                {
                    answer(dialog);
                }
                catch (Exception e)
                {
                    // Nothing above a timer tick can report a failed assertion, so it is kept.
                    // Cancel then closes the dialog, so the blocked call returns and
                    // ThrowAnswerFailure can throw.
                    answerFailure = answerFailure ?? e;
                    dialog.DialogResult = DialogResult.Cancel;
                }
            });
        }

        private void Answer<T>(Action<T> answer) where T : Form
        {
            // Requires the exact type, so a form derived from T is not answered by this overload.
            Answer<T>(dialog => dialog.GetType() == typeof(T), answer);
        }

        /// <summary>
        /// Answers the next message box of this caption with this button; true once it was shown.
        /// </summary>
        private Func<bool> AnswerBox(string caption, DialogResult result)
        {
            bool shown = false;
            // Only forms whose type is declared in the WinForms assembly itself qualify, so a
            // product dialog with the same caption is not taken for the box.
            Answer<Form>(box => box.GetType().Assembly == typeof(Form).Assembly && box.Text == caption,
                box => { shown = true; box.DialogResult = result; });
            // The closure is read after the dialog call has returned. It stays false if the box
            // never appeared, because the timer is stopped only when it answers.
            return () => shown;
        }

        private void ThrowAnswerFailure()
        {
            // Wrapped so the answer's failure shows at the test's own call, with the original as
            // inner exception.
            if (answerFailure != null)
                throw new Exception("A dialog's check failed", answerFailure);
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants. Indexing [0] throws IndexOutOfRangeException when no
            // control has the name.
            return (T)parent.Controls.Find(name, true)[0];
        }

        private static void Click(Control control)
        {
            // OnClick is protected, so reflection is used to raise Click on labels and other
            // controls that have no PerformClick.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// What a window manager does when a dialog gets (true) or loses the focus.
        /// </summary>
        private static void Activate(Form dialog, bool active)
        {
            // The module and preheater tests call this first, so handlers tied to Activated run as
            // they would for a dialog shown on screen.
            typeof(Form).GetMethod(active ? "OnActivated" : "OnDeactivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { EventArgs.Empty });
        }

        private static void Press(Form dialog, string text)
        {
            // Ampersands are removed so "&OK" matches "OK". All descendants are searched, so
            // buttons inside panels are found too. First throws if no button matches.
            Button button = All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == text);
            button.PerformClick();
        }

        /// <summary>
        /// Depth first: each child comes before its own children.
        /// </summary>
        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }

        /// <summary>
        /// Opens a dialog of the CM page's Configure menu; returns once it is closed.
        /// </summary>
        private void Configure(string item)
        {
            // Selecting the CM node in the navigator shows the module's page as an MDI child.
            window.Navigator.SelectedNode = window.Navigator.Nodes[0].Nodes[cm.InstrumentId];
            ColumnManagerTopForm page = window.MdiChildren.OfType<ColumnManagerTopForm>().First();
            // Waits until the page shows a readback, so the menu acts on a loaded page.
            PumpUntil(() => page.Visible && Find<Control>(page, "readback1").Text != "");
            MenuControl menu = page.Controls.OfType<MenuControl>().First();
            // PerformClick opens the modal dialog and returns only after it has closed, so every
            // answer must be registered before this call.
            menu.MenuCommands.First(command => command.Text == "Configure").MenuCommands.First(command => command.Text == item).PerformClick();
            ThrowAnswerFailure();
        }

        private string ValveStatus(string valve, string field)
        {
            // For example, ("External 1", "NumPositions") gives Valves2/Valve[ID='External
            // 1']/NumPositions.
            return Status("Valves2/Valve[ID='" + valve + "']/" + field);
        }

        [Fact]
        public void TheValvesDialogShowsModesAndSendsOnlyWhatChanged()
        {
            // The wait makes sure the module reports External 1 with four positions before the
            // dialog reads the valves.
            module.SetValveType(4, 4, -1);
            PumpUntil(() => ValveStatus("External 1", "NumPositions") == "4");
            // Registered before the dialog opens, because the box appears during Press(OK) inside
            // the dialog's loop.
            Func<bool> confirmed = AnswerBox(ConfigChanged, DialogResult.Cancel);
            Answer<CMConfigurationForm>(dialog =>
            {
                Assert.True(Find<RadioButton>(dialog, "radioBtSelect").Checked);
                Assert.True(Find<RadioButton>(dialog, "radioBtAdvanced").Visible);
                Assert.False(Find<Panel>(dialog, "panelColSelOptions").Visible);
                Assert.True(Find<CheckBox>(dialog, "bypassCheckbox").Checked);
                Assert.True(Find<CheckBox>(dialog, "wasteCheckbox").Checked);
                Assert.False(Find<CheckBox>(dialog, "linkedCheckBox").Checked);
                // Behind the licence check the valves' names (ICS texts) are not recognized: no
                // valve is read, and the position names are empty.
                Assert.Equal("", Find<ComboBox>(dialog, "leftPosDropdown").Text);
                Assert.False(Find<ComboBox>(dialog, "leftPosDropdown").Enabled);
                Assert.False(Find<CheckBox>(dialog, "externalValve1").Checked);
                Assert.Equal("Usable positions: 1-6, , ", Find<Control>(dialog, "info").Text);

                // Switching to advanced mode enables the position list and clears the
                // usable-positions text.
                Find<RadioButton>(dialog, "radioBtAdvanced").Checked = true;
                Assert.True(Find<ComboBox>(dialog, "leftPosDropdown").Enabled);
                Assert.Equal("", Find<Control>(dialog, "info").Text);
                // A valve chosen while the left and right valves were not read: only it is sent.
                Find<CheckBox>(dialog, "externalValve3").Checked = true;
                Find<ComboBox>(dialog, "ext3PosDropdown").Text = "6";
                Press(dialog, "OK");
            });
            Configure("Mode and valves...");

            // The dialog sent the mode and External 3 only. Left keeps 8 and External 1 keeps 4,
            // and External 3 arrives later, so it is polled.
            Assert.True(confirmed());
            Assert.Contains("<IsAdvancedModeEnabled>true<", Remote.ColumnManagerConfig);
            Assert.Equal("8", ValveStatus("Left", "NumPositions"));
            Assert.Equal("4", ValveStatus("External 1", "NumPositions"));
            PumpUntil(() => ValveStatus("External 3", "NumPositions") == "6");
            // Stopped at the confirmation: the module is not reset.
            Assert.Equal("On", Status("LedState"));
        }

        [Fact]
        public void AnUnchangedOrCancelledValvesDialogSendsNothing()
        {
            // A module in advanced mode: loading the mode is no change of mode.
            cm.SetAdvancedMode(true);
            // Reread so the dialog opens with advanced mode loaded from the module.
            cm.RereadConfigParameters(true);
            Func<bool> confirmed = AnswerBox(ConfigChanged, DialogResult.Cancel);
            Answer<CMConfigurationForm>(dialog =>
            {
                Assert.True(Find<RadioButton>(dialog, "radioBtAdvanced").Checked);
                // Away and back again: the final state equals the loaded one, so OK sends nothing
                // and no confirmation appears.
                Find<RadioButton>(dialog, "radioBtSelect").Checked = true;
                Find<RadioButton>(dialog, "radioBtAdvanced").Checked = true;
                Press(dialog, "OK");
            });
            Configure("Mode and valves...");
            // The same closure serves both dialogs, because its timer keeps polling until a box
            // appears.
            Assert.False(confirmed());

            Answer<CMConfigurationForm>(dialog =>
            {
                Find<RadioButton>(dialog, "radioBtSelect").Checked = true;
                Find<CheckBox>(dialog, "externalValve3").Checked = true;
                Find<ComboBox>(dialog, "ext3PosDropdown").Text = "6";
                // Cancel drops the changes made to the mode and to External 3.
                Press(dialog, "Cancel");
            });
            Configure("Mode and valves...");
            Assert.False(confirmed());
            Assert.Contains("<IsAdvancedModeEnabled>true<", Remote.ColumnManagerConfig);
            // Null: the status has no positions node for External 3, so nothing was sent for it.
            Assert.Null(ValveStatus("External 3", "NumPositions"));
        }

        [Fact]
        public void TheModuleDialogShowsTheLayoutRefusesAnInvalidMapAndSendsTheLayout()
        {
            // Two boxes are watched: the dialog's own refusal, answered OK, and the change
            // confirmation, answered Cancel.
            Func<bool> refused = AnswerBox("Module configuration", DialogResult.OK);
            Func<bool> confirmed = AnswerBox(ConfigChanged, DialogResult.Cancel);
            Answer<CMModuleConfiguration>(dialog =>
            {
                Activate(dialog, true);
                ComboBox numColumns = Find<ComboBox>(dialog, "numColumns");
                CheckBox upper = Find<CheckBox>(dialog, "CHC_1");
                Assert.Equal("2", numColumns.Text);
                Assert.True(upper.Checked);
                Assert.False(Find<CheckBox>(dialog, "CHC_2").Enabled);
                // Lists the eight position lists in order, writing "-" for a hidden one. The
                // default layout uses positions 1, 2, 3 and 5.
                Func<string> map = () => string.Join(",", Enumerable.Range(1, 8).Select(n => Find<ComboBox>(dialog, "comboBox" + n))
                    .Select(box => box.Visible ? box.Text : "-"));
                Assert.Equal("1,2,3,-,4,-,-,-", map());

                // Column 2 would then sit at two positions, so OK is refused. The dialog stays
                // open and no confirmation is shown.
                Find<ComboBox>(dialog, "comboBox1").Text = "2";
                Press(dialog, "OK");
                // Already true here, because the refusal box was shown and answered during Press.
                Assert.True(refused());
                Assert.True(dialog.Visible);
                Assert.False(confirmed());

                // Four columns in the main module with the upper heater: six positions, numbered
                // in their order until the user chooses otherwise.
                numColumns.SelectedIndex = 1;
                Assert.Equal("1,2,3,4,5,6,-,-", map());
                // Columns 3 and 6 swap positions, which gives the map {1,2,6,4,5,3,0,0} checked
                // after the dialog. A 0 marks an unused position.
                Find<ComboBox>(dialog, "comboBox3").Text = "6";
                Find<ComboBox>(dialog, "comboBox6").Text = "3";
                Press(dialog, "OK");
            });
            Configure("Module configuration...");
            Assert.True(confirmed());
            string config = Remote.ColumnManagerConfig;
            Assert.Contains("<CM-ANumColumns>4<", config);
            Assert.Contains("<EnabledCHC-A1>true<", config);
            Assert.Equal(new int[] { 1, 2, 6, 4, 5, 3, 0, 0 }, Remote.ColumnsMap);
            Assert.Equal("On", Status("LedState"));
        }

        [Fact]
        public void TheModuleDialogSendsTheHeatersWithTheMapAndNothingWhenTheMapStays()
        {
            Func<bool> confirmed = AnswerBox(ConfigChanged, DialogResult.Cancel);
            Answer<CMModuleConfiguration>(dialog =>
            {
                Activate(dialog, true);
                // OK with nothing changed sends nothing, so the confirmation never appears.
                Press(dialog, "OK");
            });
            Configure("Module configuration...");
            Assert.False(confirmed());

            Answer<CMModuleConfiguration>(dialog =>
            {
                Activate(dialog, true);
                // Without the upper heater, position 1 is hidden. The map sent becomes
                // {0,0,1,0,2,0,0,0}: two columns, at positions 3 and 5.
                Find<CheckBox>(dialog, "CHC_1").Checked = false;
                Assert.False(Find<ComboBox>(dialog, "comboBox1").Visible);
                Press(dialog, "OK");
            });
            Configure("Module configuration...");
            Assert.True(confirmed());
            Assert.Contains("<EnabledCHC-A1>false<", Remote.ColumnManagerConfig);
            Assert.Equal(new int[] { 0, 0, 1, 0, 2, 0, 0, 0 }, Remote.ColumnsMap);
            // The column count reaches the status later, so it is polled.
            PumpUntil(() => Status("NumColumns") == "2");
        }

        [Fact]
        public void ThePreheaterDialogShowsLivePresenceAndSendsTheConfiguration()
        {
            // Preheater 2 is given a stored configuration first, so the check after the dialog
            // shows that value being overwritten.
            cm.SetPreheaterConfig(2, 2);
            PumpUntil(() => Status("PreHeaters/PH[2]/PreHeaterConfig") == "Active, disabled");
            Func<bool> confirmed = AnswerBox(ConfigChanged, DialogResult.Cancel);
            Answer<CMConfigPreheater>(dialog =>
            {
                Activate(dialog, true);
                // The dialog is not locked, so its lists take choices.
                Assert.True(Find<ComboBox>(dialog, "dropdown3").Enabled);
                // Behind the licence check the configurations' names are ICS texts, so empty.
                Assert.Equal(new object[] { "", "" }, Find<ComboBox>(dialog, "dropdown3").Items.Cast<object>().ToArray());
                Assert.Equal("", Find<ComboBox>(dialog, "dropdown2").Text);
                // Position 5 holds column 4 in the default map.
                Assert.Equal("4", Find<Control>(dialog, "num5").Text);
                Assert.False(Find<Control>(dialog, "num4").Visible);
                // Presence arrives with a later status update, so the readback is polled instead
                // of read once.
                PumpUntil(() => Find<Control>(dialog, "readback1").Text == "Present");

                module.SetPreHeaterPresent(1, false);
                PumpUntil(() => Find<Control>(dialog, "readback1").Text == "Not present");
                // The readback goes on after the dialog has lost the focus and got it back.
                Activate(dialog, false);
                Activate(dialog, true);
                module.SetPreHeaterPresent(1, true);
                PumpUntil(() => Find<Control>(dialog, "readback1").Text == "Present");

                // Index 1 gives preheater 3 the configuration "Active, disabled" once OK is
                // pressed.
                Find<ComboBox>(dialog, "dropdown3").SelectedIndex = 1;
                Press(dialog, "OK");
            });
            Configure("Preheaters...");
            Assert.True(confirmed());
            PumpUntil(() => Status("PreHeaters/PH[3]/PreHeaterConfig") == "Active, disabled");
            Assert.Equal("Active", Status("PreHeaters/PH[1]/PreHeaterConfig"));
            // The stored configuration was not read (no name to match it), so it is sent back
            // as the first choice.
            Assert.Equal("Active", Status("PreHeaters/PH[2]/PreHeaterConfig"));
        }

        [Fact]
        public void ThePreheatersAreSentOnlyWhenAnyChangedTheLowerOnesToo()
        {
            Func<bool> confirmed = AnswerBox(ConfigChanged, DialogResult.Cancel);
            Answer<CMConfigPreheater>(dialog =>
            {
                Activate(dialog, true);
                Press(dialog, "OK");
            });
            Configure("Preheaters...");
            Assert.False(confirmed());

            // Columns 5 and 6 at the lower positions (7 and 8).
            cm.SetColumnsMap(new int[] { 1, 2, 3, 0, 4, 0, 5, 6 });
            // Reread so the dialog lays out its lists from the new map.
            cm.RereadConfigParameters(true);
            Answer<CMConfigPreheater>(dialog =>
            {
                Activate(dialog, true);
                Assert.Equal("5", Find<Control>(dialog, "num7").Text);
                // Position 8 holds column 6, so its list sets PH[6] to "Active, disabled", while
                // PH[5] keeps "Active".
                Find<ComboBox>(dialog, "dropdown8").SelectedIndex = 1;
                Press(dialog, "OK");
            });
            Configure("Preheaters...");
            Assert.True(confirmed());
            PumpUntil(() => Status("PreHeaters/PH[6]/PreHeaterConfig") == "Active, disabled");
            Assert.Equal("Active", Status("PreHeaters/PH[5]/PreHeaterConfig"));
        }

        [Fact]
        public void TheControlPanelShowsLiveStatusAndSetsTemperatureAndColumn()
        {
            // The panel the form manager created, already placed in the main window.
            CMControlPanel panel = (CMControlPanel)cm.ControlPanel;
            PumpUntil(() => Find<ConsoleStatusLED>(panel, "statusLed").Mode == LED.Mode.On);
            Assert.Equal("Column manager", Find<Control>(panel, "caption").Text);
            Assert.Equal("25.0", Find<Control>(panel, "columnTempRead").Text);
            Assert.Equal("Off", Find<Control>(panel, "columnTempSet").Text);
            // Behind the licence check the valve position texts are not compared.
            Assert.Equal("", Find<Control>(panel, "columnSelectionLabel").Text);

            // The answer types 40 into the set point dialog that the click below opens. Click
            // blocks until that dialog closes.
            Answer<ParameterForm>(dialog => { All(dialog).OfType<TextBox>().First().Text = "40"; Press(dialog, "OK"); });
            Click(Find<Control>(panel, "columnTempSet"));
            ThrowAnswerFailure();
            // The set point text changes first; the readback reaches 40.0 only as the module
            // updates.
            PumpUntil(() => Find<Control>(panel, "columnTempSet").Text == "40.0");
            PumpUntil(() => Find<Control>(panel, "columnTempRead").Text == "40.0");

            // Index 2 is position 3 of the Left valve.
            Answer<CMValvePositionForm>(dialog => { Find<ComboBox>(dialog, "position").SelectedIndex = 2; Press(dialog, "OK"); });
            Click(Find<Control>(panel, "columnSelectionLabel"));
            ThrowAnswerFailure();
            PumpUntil(() => Status("Valves2/Valve[ID='Left']/CurrentPosition") == "3");
        }

        [Fact]
        public void TheControlPanelPopupLaunchesResetsAndHelps()
        {
            CMControlPanel panel = (CMControlPanel)cm.ControlPanel;
            // The popup is a private field of the panel, so it is read by reflection.
            PopupMenu popup = (PopupMenu)typeof(CMControlPanel).GetField("popup", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
            Assert.Equal(new[] { "Launch console", "Reset column manager", "Help" }, popup.MenuCommands.Cast<MenuCommand>().Select(command => command.Text).ToArray());
            MenuCommand reset = popup.MenuCommands[1];
            // OnUpdate refreshes Enabled before it is checked.
            reset.OnUpdate();
            Assert.True(reset.Enabled);
            reset.PerformClick();
            // Behind the licence check the state is shown as the module reports it.
            PumpUntil(() => Find<Control>(panel, "stateText").Text == "Initializing");
            Assert.Equal(LED.Mode.Initializing, Find<ConsoleStatusLED>(panel, "statusLed").Mode);
            // The module goes back to On after the reset.
            PumpUntil(() => Status("LedState") == "On");

            // Reset first, so the ID read afterwards is the one the Help command set.
            F1HelpFilter.SetDefaultHelpID();
            popup.MenuCommands[2].PerformClick();
            string file = null, id = null;
            F1HelpFilter.GetHelpID(ref file, ref id);
            Assert.Equal("HelpID_SetColumnTemp", id);

            // Launching runs the console program beside this one with the panel's arguments.
            FieldInfo click = typeof(MenuCommand).GetField("Click", BindingFlags.Instance | BindingFlags.NonPublic);
            // The Click handler is read from a private field and not invoked, so no console
            // process is started.
            Delegate launch = (Delegate)click.GetValue(popup.MenuCommands[0]);
            Assert.Equal("LaunchConsoleMenuEvent", launch.Method.Name);
            Assert.IsType<CPConsoleButton>(launch.Target);
            Assert.True(File.Exists(Path.Combine(AcquitySettings.BinDirectory, "Console.exe")));
        }

        [Fact]
        public void TheControlPanelWarnsPastThresholdsAndShowsTheErrorState()
        {
            CMControlPanel panel = (CMControlPanel)cm.ControlPanel;
            CPConsoleButton button = panel.Controls.OfType<CPConsoleButton>().First();
            // Threshold 1 with 2 cycles is past the threshold, which turns the button gold.
            // Threshold 0 then clears the warning.
            Remote.SetValveCyclesThreshold(1);
            module.SetValveCyclesCnt(2);
            PumpUntil(() => button.BackColor == Color.Gold);
            Remote.SetValveCyclesThreshold(0);
            PumpUntil(() => button.BackColor != Color.Gold);

            // Behind the licence check the error state is not recognized: the panel shows the
            // state as the module reports it, with no alarm text or help.
            module.Leak = true;
            PumpUntil(() => Find<Control>(panel, "stateText").Text == "Error");
            Assert.False(Find<Control>(panel, "alarmHelp").Visible);
            Assert.Equal(LED.Mode.Error, Find<ConsoleStatusLED>(panel, "statusLed").Mode);
            module.Leak = false;
            PumpUntil(() => Find<Control>(panel, "stateText").Text == "Idle");
        }

        [Fact]
        public void AHostConnectsThePanelByTheConsoleArgumentsOrIsToldItIsNotConnected()
        {
            using (CMControlPanel panel = new CMControlPanel())
            {
                window.Controls.Add(panel);
                // Only the /module argument picks the instrument; the other argument is passed
                // over.
                Assert.True(panel.ConnectToServer("/module=" + cm.InstrumentId + " /other=TUV#1"));
                Assert.Equal(cm.InstrumentId, panel.InstrumentID);
                PumpUntil(() => Find<Control>(panel, "columnTempRead").Text == "25.0");
            }

            using (CMControlPanel panel = new CMControlPanel())
            {
                window.Controls.Add(panel);
                // With no /module argument the panel stays unconnected and cannot reset.
                Assert.False(panel.ConnectToServer("/other=TUV#1"));
                PumpUntil(() => Find<Control>(panel, "stateText").Text == "Not connected");
                Assert.Equal(LED.Mode.Initializing, Find<ConsoleStatusLED>(panel, "statusLed").Mode);
                Assert.False(panel.ResetInstrument());
            }

            // The static system is cleared to check a panel that finds no system. The finally
            // restores it for the rest of the test and for Dispose.
            IRemote system = Globals.s_IRemote;
            Globals.s_IRemote = null;
            try
            {
                using (CMControlPanel panel = new CMControlPanel(cm.InstrumentId))
                    Assert.False(panel.ConnectToServer(""));
            }
            finally
            {
                Globals.s_IRemote = system;
            }
        }
    }
}
