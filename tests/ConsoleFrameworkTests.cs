/*
 * Exercises the console framework's pieces one at a time, against a hand-written test module and
 * simulated systems. Each fact builds its object, drives it through public calls or reflection,
 * and asserts the state that results. Globals.s_IRemote is process-wide, so the fact that replaces
 * it saves the old value and restores it in a finally block. PumpUntil is the shared wait: it runs
 * the Windows Forms message loop so that work posted to a form on the test thread can run while
 * the condition is polled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;
using Talrelor.Console.Utilities;
using Xunit;

namespace Talrelor.ACQUITY.Tests
{
    /// <summary>
    /// The rules of the console framework that the pages rest on: status updates on a worker
    /// handed to the page's thread, the control panels' connection, the status lookups, the
    /// setting dialog's range, the tool bar's way back to the system view, the ICS texts behind
    /// the licence check, the locked controls and the plot's channels.
    /// </summary>
    public class ConsoleFrameworkTests
    {
        /// <summary>
        /// A module whose status is its state, as the remote objects give it.
        /// </summary>
        private class Module : IInstrumentBase
        {
            public string Name { get; set; }
            public string InstrumentType { get { return "Test"; } }
            public string ProductName { get { return "Test"; } }
            public string SerialNumber { get { return "S1"; } }
            public string SoftwareVersion { get { return "1.50"; } }
            public bool IsOnLine { get; set; }
            public bool IsExclusive { get; set; }
            public bool IsAvailable { get { return true; } }
            public bool IsIdle { get { return true; } }
            public double Temperature { get; set; }
            /// <summary>
            /// Built from Temperature on every read, so setting Temperature changes what the status
            /// lookups return with no notification; Temperature 42 gives
            /// &lt;ColumnTemperature&gt;42&lt;/ColumnTemperature&gt;.
            /// </summary>
            public string StatusXml { get { return "<Status><ColumnTemperature>" + Temperature + "</ColumnTemperature></Status>"; } }
            public string ConfigurationXml { get { return "<Configuration/>"; } }
            public SystemRole Role { get { return SystemRole.COLUMN_MANAGER; } }
            /// <summary>
            /// Grants exclusive access unconditionally by setting granted to 1.
            /// </summary>
            public void RequestExclusive(out sbyte granted) { granted = 1; }
            public void ReleaseExclusive() { }
            public void ResetInstrument() { }
            /// <summary>
            /// Counts only commands whose XML is exactly the empty StopPump element, so the
            /// stop-flow check can require exactly one such command.
            /// </summary>
            public int StopPumpCommands;
            /// <summary>
            /// Returns false whatever the command is; only the count matters to the tests.
            /// </summary>
            public bool DoCommand(string commandXml) { if (commandXml == "<StopPump></StopPump>") StopPumpCommands++; return false; }
            public bool DoCommand(string commandXml, out string resultXml) { resultXml = ""; return false; }
        }

        /// <summary>
        /// Polls done every 10 ms for at most 5 seconds, processing pending window messages between
        /// polls. The last call to done decides the result, so a condition that turns true right at
        /// the deadline still passes. Without DoEvents, calls marshalled to a form on this thread
        /// would never run, and the wait would always time out.
        /// </summary>
        private static bool PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        [Fact]
        public void RealtimeThreadFetchesOnAWorkerAndShowsOnThePagesThread()
        {
            using (Form page = new Form())
            {
                // CreateControl and reading Handle make sure the page has a window handle on this
                // thread before the realtime thread gets it. A Windows Forms control can only
                // receive marshalled calls once its handle exists.
                page.CreateControl();
                IntPtr handle = page.Handle;
                int uiThread = Thread.CurrentThread.ManagedThreadId;
                int fetchThread = 0, displayThread = 0, fetches = 0, displays = 0;
                object shown = null;
                RealtimeThread thread = new RealtimeThread(page);
                // The fetch runs off the UI thread, so Interlocked.Increment keeps the count
                // exact; the first fetch yields "status 1".
                thread.RealTimeThreadEvent += delegate (out object status)
                {
                    fetchThread = Thread.CurrentThread.ManagedThreadId;
                    status = "status " + Interlocked.Increment(ref fetches);
                };
                // The handler records its thread so the test can require the UI thread. displays
                // is only changed there, so a plain increment is enough.
                thread.DisplayStatusDataEvent += status =>
                {
                    displayThread = Thread.CurrentThread.ManagedThreadId;
                    shown = status;
                    displays++;
                };

                // Disabled, nothing is fetched; a one-shot update fetches and shows once.
                Thread.Sleep(100);
                // After 100 ms with EnableUpdates never set, no fetch may have happened.
                Assert.Equal(0, fetches);
                thread.OneShotUpdate();
                // The display reaches the UI thread only while PumpUntil processes messages.
                Assert.True(PumpUntil(() => displays == 1));
                Assert.Equal("status 1", shown);
                Assert.NotEqual(uiThread, fetchThread);
                Assert.Equal(uiThread, displayThread);

                // Enabled, it goes on updating; disabled, it stops.
                thread.EnableUpdates = true;
                Assert.True(PumpUntil(() => displays >= 3));
                thread.EnableUpdates = false;
                // The first wait, a full interval plus a margin, lets any fetch already under way
                // finish before the baseline is taken. The second equal wait must then see no new
                // fetch.
                Thread.Sleep(RealtimeThread.Interval + 200);
                int stoppedAt = fetches;
                Thread.Sleep(RealtimeThread.Interval + 200);
                Assert.Equal(stoppedAt, fetches);
            }
        }

        [Fact]
        public void ControlPanelsConnectToTheSystemOfThisProcessAndReadStatusThroughIt()
        {
            // Saved so the finally block can put back whatever system other code had published.
            IRemote before = Globals.s_IRemote;
            try
            {
                Globals.s_IRemote = null;
                // With no system published, CreateRemoteSystem throws, and the lookups return null
                // and false instead of throwing.
                Assert.Throws<InvalidOperationException>(() => new Connection().CreateRemoteSystem("/x=CM#1"));
                Assert.Null(InstrumentGlobals<IInstrumentBase>.StatusXml("CM#1"));
                Assert.False(InstrumentGlobals<IInstrumentBase>.IsOnline("CM#1"));

                InstrumentSystem system = new InstrumentSystem();
                Module module = new Module { Name = "CM#1", IsOnLine = true, Temperature = 30 };
                system.Add(module);
                Globals.s_IRemote = system;
                Assert.Same(system, new Connection().CreateRemoteSystem("/x=CM#1"));
                // The argument list is split on semicolons and trimmed, so " a=CM#1; b " becomes
                // "a=CM#1" and "b".
                Assert.Equal(new[] { "a=CM#1", "b" }, Connection.ConsoleArgList(" a=CM#1; b "));

                // The lookups follow the module's own state, through the system.
                module.Temperature = 42;
                // The status is read through the system on each lookup, so the new temperature
                // shows without adding the module again.
                Assert.Contains("<ColumnTemperature>42</ColumnTemperature>", InstrumentGlobals<IInstrumentBase>.StatusXml("CM#1"));
                Assert.True(InstrumentGlobals<IInstrumentBase>.IsOnline("CM#1"));
                module.IsOnLine = false;
                module.IsExclusive = true;
                // Online and exclusive are read separately from the module's own flags.
                Assert.False(InstrumentGlobals<IInstrumentBase>.IsOnline("CM#1"));
                Assert.True(InstrumentGlobals<IInstrumentBase>.IsExclusive("CM#1"));

                // Stop flow asks every module to stop its pump.
                Globals.StopFlow_click(null, EventArgs.Empty);
                Assert.Equal(1, module.StopPumpCommands);

                // The system configuration names the system for its style.
                Globals.systemStyle.SetType(system.RemoteSystem.SystemConfigXml);
                // The style's Name, taken from the system configuration, must equal the system's
                // context.
                Assert.Equal(system.GetContext(), Globals.systemStyle.Name);
            }
            finally
            {
                Globals.s_IRemote = before;
            }
        }

        [Fact]
        public void TheSettingDialogTakesOnlyValuesInRangeOrOff()
        {
            using (ParameterForm form = new ParameterForm(null, "HelpID_SetColumnTemp"))
            {
                // The range is 20 to 90 with the off text allowed as zero, so 95 is rejected for
                // range and "abc" because it is not a number.
                form.Minimum = 20;
                form.Maximum = 90;
                form.OffIsZero = true;
                form.Show();
                // AcceptButton is the OK button; PerformClick runs its checks as a user click
                // would.
                Button ok = (Button)form.AcceptButton;

                form.Setting = "95";
                ok.PerformClick();
                // A rejected value leaves DialogResult other than OK, and the form stays open.
                Assert.NotEqual(DialogResult.OK, form.DialogResult);

                form.Setting = "abc";
                ok.PerformClick();
                Assert.NotEqual(DialogResult.OK, form.DialogResult);

                form.Setting = ConsoleTextBox.OffText;
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                // OffIsZero maps the off text to a value of 0.
                Assert.Equal(0f, form.SettingValue);
            }
            using (ParameterForm form = new ParameterForm(null, "HelpID_SetColumnTemp"))
            {
                // SetRange sets both limits in one call, so no OffIsZero applies here.
                form.SetRange(20, 90);
                form.Show();
                form.SettingInvariant = "45.5";
                ((Button)form.AcceptButton).PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                // 45.5 lies inside 20 to 90, so the dialog closes with OK and keeps the fraction.
                Assert.Equal(45.5f, form.SettingValue);
            }
        }

        [Fact]
        public void ToolBarButtonsCallTheirDelegatesAndHomeGoesBackToTheSystemView()
        {
            // Items follow this array's order: 0 is Return Home, 1 is Zoom Full, 2 is System
            // State.
            ConsoleToolBar.ToolButton[] buttons = { ConsoleToolBar.ToolButton.ReturnHome, ConsoleToolBar.ToolButton.ZoomFull, ConsoleToolBar.ToolButton.SystemState };
            using (ConsoleToolBar toolBar = new ConsoleToolBar(new System.Drawing.Size(100, 400), buttons))
            {
                int zooms = 0, systemViews = 0;
                toolBar.SetButtonDelegate(ConsoleToolBar.ToolButton.ReturnHome, Globals.ReturnHome_Click);
                toolBar.SetButtonDelegate(ConsoleToolBar.ToolButton.ZoomFull, (s, e) => zooms++);
                // The test expects ToolButtonClick to count clicks on Return Home and System
                // State, but not on Zoom Full, which has its own delegate.
                toolBar.ToolButtonClick += (s, e) => systemViews++;

                toolBar.Items[1].PerformClick();
                Assert.Equal(1, zooms);
                Assert.Equal(0, systemViews);
                toolBar.Items[0].PerformClick();
                toolBar.Items[2].PerformClick();
                Assert.Equal(2, systemViews);

                // The button is found by its kind, and the item at index 1 is disabled.
                toolBar.EnableButton(ConsoleToolBar.ToolButton.ZoomFull, false);
                Assert.False(toolBar.Items[1].Enabled);
            }
        }

        [Fact]
        public void StatusTextsAndVersionsAreRead()
        {
            ConsoleStatusLED led = new ConsoleStatusLED();
            // Lower-case "error" is accepted, and text that matches no mode falls back to Off.
            Assert.Equal(LED.Mode.Error, led.StringToMode("error"));
            Assert.Equal(LED.Mode.Initializing, led.StringToMode("Initializing"));
            Assert.Equal(LED.Mode.Off, led.StringToMode("unknown"));

            // The maintenance summary is offered from server version 1.50 (1050) on.
            Assert.Equal(1050, Globals.VersionStringToInt("1.50", 2));
            Assert.Equal(1049, Globals.VersionStringToInt("1.49.7", 2));
            Assert.Equal(2000, Globals.VersionStringToInt("2", 2));

            // A label shows a number with its decimals, and other text as it is.
            ConsoleLabel label = new ConsoleLabel { DecimalPlaces = 1 };
            label.Text = "35";
            // The expected text uses the current culture's F1 format, so the check holds whatever
            // the decimal separator is.
            Assert.Equal(35.0.ToString("F1"), label.Text);
            label.Text = ConsoleTextBox.OffText;
            // The off text is not a number, so it is shown unchanged.
            Assert.Equal("Off", label.Text);
        }
        [Fact]
        public void IcsTextsAreReadOnlyFromTheTablesThatTheResourcesLoaded()
        {
            // The start initializes the instruments' resources: the sample manager's loads its table,
            // the column manager's only under valid licence information, which is not here.
            Program.CreateSystem(new List<string>());
            // The column manager's licence information is not valid in the test environment.
            Assert.False(new IdentityInfo(typeof(RemoteA30CM).Assembly).IsValid);
            // The file exists on disk, so the column manager's empty result comes from its table
            // not being loaded, not from a missing file.
            Assert.True(File.Exists(Path.Combine(Path.Combine(AcquitySettings.BinDirectory, "ICS"), "ColumnManager.xml")));
            // A table that was never loaded yields an empty string, not an exception.
            Assert.Equal("", AcquityResources.GetICSEnumeration("ColumnManager", "tSystemState", "SystemStateIdle_1"));
            Assert.Equal("Idle", AcquityResources.GetICSEnumeration("SampleManager", "tSystemState", "SystemStateIdle_1"));
        }

        [Fact]
        public void AConsoleControlMarkedExclusiveTakesNoClicksOrEditsUntilItIsCleared()
        {
            using (ConsoleLabel label = new ConsoleLabel())
            using (ConsoleDropdown list = new ConsoleDropdown())
            using (ConsoleTextBox box = new ConsoleTextBox())
            {
                int clicks = 0;
                label.Click += delegate { clicks++; };
                // OnClick is protected on Control, so reflection raises the click. Invoke
                // dispatches virtually, so any override in ConsoleLabel is the one that runs.
                MethodInfo onClick = typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic);
                label.Exclusive = true;
                onClick.Invoke(label, new object[] { EventArgs.Empty });
                Assert.Equal(0, clicks);
                label.Exclusive = false;
                onClick.Invoke(label, new object[] { EventArgs.Empty });
                Assert.Equal(1, clicks);

                // A list (as a button, check box or radio button) is enabled only while neither
                // locked nor offline; a text box is read-only while locked.
                list.Exclusive = true;
                // Enabled depends on both flags: locked means disabled, and unlocked but offline
                // is still disabled. Only with both cleared does the list enable again.
                Assert.False(list.Enabled);
                list.Offline = true;
                list.Exclusive = false;
                Assert.False(list.Enabled);
                list.Offline = false;
                Assert.True(list.Enabled);
                box.Exclusive = true;
                // A text box stays enabled but becomes read-only while locked, and editable again
                // once cleared.
                Assert.True(box.ReadOnly);
                box.Exclusive = false;
                Assert.False(box.ReadOnly);
            }
        }

        [Fact]
        public void ThePlotSamplesTheChannelsTheModulesNameAsTheirRulesShowThem()
        {
            // Simulated modules are started for these IDs. Their status arrives later, hence the
            // wait until both status texts are non-empty.
            InstrumentSystem system = Program.CreateSystem(new List<string> { "CM#PLOT1", "TUV#PLOT2" });
            RemoteA30CM cm = (RemoteA30CM)system.GetRemoteInterface("CM#PLOT1");
            IInstrumentBase tuv = system.GetRemoteInterface("TUV#PLOT2");
            Assert.True(PumpUntil(() => !string.IsNullOrEmpty(cm.StatusXml) && !string.IsNullOrEmpty(tuv.StatusXml)));
            // A column manager's plot samples column temperature and valve position; the TUV's
            // plot samples only channel A absorbance.
            Assert.Equal(new[] { "ColumnTemp", "ValvePosition" }, Channels(system, cm.Name));
            Assert.Equal(new[] { "ChannelAAbsorbance" }, Channels(system, tuv.Name));

            // In advanced mode the zones that the module has take the column's and valve's place.
            cm.SetAdvancedMode(true);
            Assert.Contains("<IsAdvancedModeEnabled>true<", cm.ColumnManagerConfig);
            // Once the configuration reports advanced mode, a newly built plot samples the four
            // zone temperatures instead.
            Assert.Equal(new[] { "ColumnTempZone1", "ColumnTempZone2", "ColumnTempZone3", "ColumnTempZone4" }, Channels(system, cm.Name));
        }

        /// <summary>
        /// The channels that a new plot of the module samples.
        /// </summary>
        private static string[] Channels(IRemote system, string id)
        {
            // A fresh plot is built for each call and disposed after reading, so each result
            // reflects the module's current configuration.
            using (StatusPlot plot = new StatusPlot())
            {
                plot.Initialize(system, new[] { id }, "", 1);
                // The private channels field is read by reflection, and each entry's public Name
                // field through its run-time type. Renaming either field breaks this helper only
                // at run time.
                IEnumerable channels = (IEnumerable)typeof(StatusPlot).GetField("channels", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(plot);
                return channels.Cast<object>().Select(channel => (string)channel.GetType().GetField("Name").GetValue(channel)).ToArray();
            }
        }
    }
}
