/*
 * Checks the column manager's console pieces as the main window joins them. Each test calls Join
 * to build its own system and window, and the using at the end of the test disposes the window.
 * Dialogs are answered by a WinForms timer that ticks inside the modal loop; it is registered
 * before the click or menu command that blocks in ShowDialog. This class keeps no watchdog and no
 * captured failure: an assertion thrown inside an answer is not caught by these helpers. Status
 * and PumpUntil read the module's status XML and wait up to 8 seconds for updates that arrive
 * later.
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
using AltusA30CMServerLib;
using Crownwood.DotNetMagic.Menus;
using INSTRUMENTIFCLib;
using Talrelor.ACQUITY.Remote;
using Talrelor.DALLENOR;
using Xunit;

namespace Talrelor.ACQUITY.Tests
{
    /// <summary>
    /// The column manager's console (005) as the start joins it: the CM form manager, its page,
    /// control panel, status tile, counter, picture and eCord reader, over the simulated module.
    /// </summary>
    public class CMConsoleTests : IDisposable
    {
        /// <summary>
        /// Static, so each test's module gets its own id (CM#CMC1, CM#CMC2, …), even across
        /// instances.
        /// </summary>
        private static int modules = 0;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own settings, and
        /// Dispose disposes them.
        /// </summary>
        private TemporarySettings settings = new TemporarySettings();

        public void Dispose()
        {
            settings.Dispose();
        }

        /// <summary>
        /// A new system of one column manager published as the start does, with the console main
        /// window joined to it; the module's form manager and simulated module.
        /// </summary>
        private static CMFormManager Join(out CMServerClass module, out ConsoleMainForm window)
        {
            // For example, the fifth Join in a run publishes "CM#CMC5".
            string id = "CM#CMC" + Interlocked.Increment(ref modules);
            List<string> list = new List<string> { id };
            // Replaces the static system, so later lookups by id resolve against this test's
            // module.
            Globals.s_IRemote = Program.CreateSystem(list);
            module = (CMServerClass)Instruments.Find(id);
            window = new ConsoleMainForm(list);
            window.Show();
            // The cast requires the form manager registered for this id to be a CMFormManager.
            return (CMFormManager)Globals.GetFormManager(id);
        }

        private static void PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Polls every 20 ms for up to 8 seconds while pumping messages, then asserts once more
            // so a timeout fails with the condition still false.
            while (!done() && watch.ElapsedMilliseconds < 8000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        /// <summary>
        /// Takes the instrument as an argument because this class keeps no per-test fields. Returns
        /// null when the XPath matches nothing.
        /// </summary>
        private static string Status(IInstrumentBase cm, string xpath)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(cm.StatusXml);
            XmlNode node = doc.DocumentElement.SelectSingleNode(xpath);
            return node == null ? null : node.InnerText;
        }

        /// <summary>
        /// Answers the next dialog of this kind that is shown, from within its own message loop.
        /// </summary>
        private static void Answer<T>(Action<T> answer) where T : Form
        {
            // Not kept anywhere: after its first match it stops, and until then it keeps ticking.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Matches any visible modal T, derived types included, and has no match filter.
                // Answer<Form> therefore takes whichever modal form comes first.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(form => form.Visible && form.Modal);
                if (dialog != null)
                {
                    // Stopped before answering, so nested message loops inside the answer don't
                    // answer the same dialog again.
                    timer.Stop();
                    answer(dialog);
                }
            };
            timer.Start();
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        private static void SetText<T>(Form dialog, string text) where T : Control
        {
            // Only direct children are searched, and the first one of type T gets the text.
            dialog.Controls.OfType<T>().First().Text = text;
        }

        private static void Press(Form dialog, string text)
        {
            // Unlike the helper in CMConfigTests, only direct children are searched, so a button
            // inside a panel is not found. Ampersands are removed before comparing.
            dialog.Controls.OfType<Button>().First(button => button.Text.Replace("&", "") == text).PerformClick();
        }

        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        private static MenuCommand Menu(ColumnManagerTopForm page, string top, string item)
        {
            MenuControl menu = page.Controls.OfType<MenuControl>().First();
            MenuCommand topCommand = menu.MenuCommands.First(command => command.Text == top);
            // Finds the top-level menu by its text, then the item under it. First throws if either
            // is absent.
            return topCommand.MenuCommands.First(command => command.Text == item);
        }

        private static ColumnManagerTopForm ShowPage(ConsoleMainForm window, string id)
        {
            // Selecting the node shows the page; the wait below makes sure it has loaded before a
            // test uses it.
            window.Navigator.SelectedNode = window.Navigator.Nodes[0].Nodes[id];
            ColumnManagerTopForm page = window.MdiChildren.OfType<ColumnManagerTopForm>().First();
            PumpUntil(() => page.Visible && Find<Control>(page, "readback1").Text != "");
            return page;
        }

        [Fact]
        public void TheStartJoinsTheColumnManagerWithItsPageAndControlPanel()
        {
            CMServerClass module;
            ConsoleMainForm window;
            CMFormManager cm = Join(out module, out window);
            using (window)
            {
                string id = cm.InstrumentId;
                // Compat resolves the id to the same form manager the start registered.
                Assert.Same(cm, CMGlobals.Compat(id));
                // The form manager holds the very remote interface the system publishes for this
                // id.
                Assert.Same(Globals.s_IRemote.GetRemoteInterface(id), cm.Instrument);
                TreeNode node = window.Navigator.Nodes[0].Nodes[id];
                Assert.Equal("Column manager", node.Text);
                // The control panel sits in the window's first FlowLayoutPanel.
                Assert.Contains(cm.ControlPanel, window.Controls.OfType<FlowLayoutPanel>().First().Controls.Cast<Control>());
                Assert.IsType<CMControlPanel>(cm.ControlPanel);
                Assert.IsType<CMStatusControl>(cm.StatusControl);
                // Assert.Single also checks that exactly one counter exists.
                Assert.IsType<ValveCyclesCounterControl>(Assert.Single(cm.CounterControls));

                ColumnManagerTopForm page = ShowPage(window, id);
                Assert.Same(window, page.MdiParent);
                Assert.Equal("Console - Column manager", window.Text);
                cm.UseLongName = true;
                // The long name adds the module's context without its first three characters, in
                // parentheses.
                Assert.Equal("Column manager (" + module.GetContext().Substring(3) + ")", cm.TopFormNodeName);
            }
        }

        [Fact]
        public void ThePageShowsLiveLedsZonesColumnMapValvesAndTheAlarm()
        {
            CMServerClass module;
            ConsoleMainForm window;
            CMFormManager cm = Join(out module, out window);
            using (window)
            {
                ColumnManagerTopForm page = ShowPage(window, cm.InstrumentId);
                PumpUntil(() => Find<Talrelor.Console.Utilities.ConsoleStatusLED>(page, "statusLed").Mode == LED.Mode.On);
                Assert.Equal(LED.Mode.On, Find<Talrelor.Console.Utilities.ConsoleStatusLED>(page, "powerLed").Mode);
                // Behind the licence check the ICS texts are not loaded: no valve position, active
                // column, valve name or heater-off text is recognized.
                Assert.Equal("", Find<Control>(page, "rightValvePosition").Text);
                Assert.Equal("Column selection", Find<Control>(page, "rightValveLabel").Text);
                Assert.Equal("1", Find<Control>(page, "num1").Text);
                Assert.Equal("3", Find<Control>(page, "num3").Text);
                Assert.False(Find<Control>(page, "num4").Visible);
                Assert.Equal("0.0", Find<Control>(page, "setpoint2").Text);

                // Zone 2 is set to 40; zone 1 keeps 0.0, which shows the zones are kept apart.
                cm.SetTempZone(2, 40);
                PumpUntil(() => Find<Control>(page, "setpoint2").Text == "40.0" && Find<Control>(page, "readback2").Text == "40.0");
                Assert.Equal("0.0", Find<Control>(page, "setpoint1").Text);

                module.SetValveType(4, 6, 7);
                module.Leak = true;
                // The leak puts the module in error. The alarm text stays empty and the external
                // valve 1 position is hidden.
                PumpUntil(() => Find<Control>(page, "stateText").Text == "Error");
                Assert.Equal("", Find<Control>(page, "alarmText").Text);
                Assert.False(Find<Control>(page, "externalValve1Position").Visible);
                Assert.Equal(LED.Mode.Error, Find<Talrelor.Console.Utilities.ConsoleStatusLED>(page, "statusLed").Mode);
                module.Leak = false;
                // The leak is cleared and the state waited back to Idle before the window is
                // disposed.
                PumpUntil(() => Find<Control>(page, "stateText").Text == "Idle");
            }
        }

        [Fact]
        public void TheToolBarTogglesThePlotZoomsAndGoesHome()
        {
            CMServerClass module;
            ConsoleMainForm window;
            CMFormManager cm = Join(out module, out window);
            using (window)
            {
                ColumnManagerTopForm page = ShowPage(window, cm.InstrumentId);
                StatusPlot plot = page.Controls.OfType<StatusPlot>().First();
                Func<string, ToolStripItem> button = text => page.toolbar.Items.Cast<ToolStripItem>().First(item => item.Text == text);
                Assert.True(plot.EnableUpdates);
                // Clicked twice, so updates end enabled as they began.
                button("Toggle Update").PerformClick();
                Assert.False(plot.EnableUpdates);
                button("Toggle Update").PerformClick();
                Assert.True(plot.EnableUpdates);
                Assert.False(button("Zoom Full").Enabled);
                Assert.False(button("Zoom Out").Enabled);
                button("Stop Flow").PerformClick();

                // Return Home hides the page and puts the title back to the system's.
                button("Return Home").PerformClick();
                Assert.False(page.Visible);
                Assert.Equal("Console - System", window.Text);
            }
        }

        [Fact]
        public void AZoneSetPointAndAValvePositionAreSetFromThePage()
        {
            CMServerClass module;
            ConsoleMainForm window;
            CMFormManager cm = Join(out module, out window);
            using (window)
            {
                ColumnManagerTopForm page = ShowPage(window, cm.InstrumentId);
                Answer<CMValvePositionForm>(dialog =>
                {
                    // The right valve's position opens the dialog for both valves.
                    Assert.Equal((int)ServerLibEnum.ValveEnum.RMT_BOTH_VALVES, dialog.Valve);
                    // Index 2 is position 3, which the status then reports for the Right valve.
                    Find<ComboBox>(dialog, "position").SelectedIndex = 2;
                    Press(dialog, "OK");
                });
                Click(Find<Control>(page, "rightValvePosition"));
                PumpUntil(() => Status(cm.Instrument, "Valves2/Valve[ID='Right']/CurrentPosition") == "3");
                Assert.Equal("", Find<Control>(page, "rightValvePosition").Text);
                Assert.Equal("3", Find<Control>(page, "num3").Text);

                // The first direct TextBox child of the parameter dialog takes the new set point.
                Answer<ParameterForm>(dialog => { SetText<TextBox>(dialog, "45"); Press(dialog, "OK"); });
                Click(Find<Control>(page, "setpoint1"));
                PumpUntil(() => Status(cm.Instrument, "TemperatureZones/Zone[1]/ZoneTemperatureSetPoint") == "45.0");
            }
        }

        [Fact]
        public void TheMenusResetConfigureAndMaintainTheModule()
        {
            CMServerClass module;
            ConsoleMainForm window;
            CMFormManager cm = Join(out module, out window);
            using (window)
            {
                ColumnManagerTopForm page = ShowPage(window, cm.InstrumentId);
                IRemoteCM remote = (IRemoteCM)cm.Instrument;

                // The reset is seen through the LED state: first Initializing, then On again.
                Menu(page, "Reset CM", "Reset CM").PerformClick();
                PumpUntil(() => Status(remote, "LedState") == "Initializing");
                PumpUntil(() => Status(remote, "LedState") == "On");

                // Checks the preference starts false, then sets it; the config read after the
                // dialog returns carries the new value.
                Answer<ColumnPreferences>(dialog => { Assert.False(dialog.EcordRequired); dialog.EcordRequired = true; Press(dialog, "OK"); });
                Menu(page, "Configure", "eCord preferences...").PerformClick();
                Assert.Contains("<eCordRequired>true<", remote.ColumnManagerConfig);

                Answer<ModuleInformation>(dialog => { SetText<TextBox>(dialog, "NEW77"); Press(dialog, "OK"); });
                Menu(page, "Configure", "View module information...").PerformClick();
                Assert.Equal("NEW77", remote.SerialNumber);

                // Checking all columns applies method temperatures to every column. Only zone 2's
                // holding set point changes to 35; zone 1 stays -1.0.
                Answer<TemperatureControlForm>(dialog =>
                {
                    Find<CheckBox>(dialog, "allColumns").Checked = true;
                    Find<ComboBox>(dialog, "holding2").Text = "35";
                    Press(dialog, "OK");
                });
                Menu(page, "Configure", "Temperature control...").PerformClick();
                PumpUntil(() => Status(remote, "MethodTempToAllColumns") == "true");
                Assert.Equal("35.0", Status(remote, "TemperatureZones/Zone[2]/ZoneHoldingTempSetPoint"));
                Assert.Equal("-1.0", Status(remote, "TemperatureZones/Zone[1]/ZoneHoldingTempSetPoint"));

                module.SetValveCyclesCnt(12);
                // Whatever modal form comes first is answered Yes: here the confirmation of the
                // count reset.
                Answer<Form>(dialog => dialog.DialogResult = DialogResult.Yes);
                Menu(page, "Maintain", "Reset valve cycles count").PerformClick();
                PumpUntil(() => Status(remote, "ValveCyclesCounter") == "0");

                // A Guid makes the entry unique, so earlier text in the log file cannot satisfy
                // Contains.
                string entry = "Column manager check " + Guid.NewGuid();
                Answer<AddLogEntry>(dialog => { SetText<TextBox>(dialog, entry); Press(dialog, "OK"); });
                Menu(page, "Maintain", "Create log entry...").PerformClick();
                Assert.Contains(entry, File.ReadAllText(LogWriter.LogFilePath));

                string summary = null;
                // Each row becomes name=value from sub-items 1 and 2, joined with |. The summary
                // is kept in a local, and the dialog is closed directly.
                Answer<SummaryForm>(dialog => { summary = string.Join("|", dialog.Controls.OfType<ListView>().First().Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text + "=" + item.SubItems[2].Text)); dialog.Close(); });
                Menu(page, "Maintain", "Maintenance summary...").PerformClick();
                Assert.Contains("Serial number=NEW77", summary);
                Assert.Contains("Firmware version=2.01.10", summary);
                // Zero because the model's left valve has not moved.
                Assert.Contains("Left valve moves=0", summary);

                MenuCommand resetNVRam = Menu(page, "Troubleshoot", "Reset NVRAM");
                // OnUpdate hides the command. PerformClick still runs its handler; the answer says
                // No, so the serial number is kept.
                resetNVRam.OnUpdate();
                Assert.False(resetNVRam.Visible);
                Answer<Form>(dialog => dialog.DialogResult = DialogResult.No);
                resetNVRam.PerformClick();
                Assert.Equal("NEW77", remote.SerialNumber);
            }
        }

        [Fact]
        public void TheStatusTileShowsStatusSetsTemperatureAndValveAndEditsAMethod()
        {
            CMServerClass module;
            ConsoleMainForm window;
            CMFormManager cm = Join(out module, out window);
            using (window)
            {
                CMStatusControl tile = (CMStatusControl)cm.StatusControl;
                // UpdateControl is called in each poll round, so the tile reads the latest status
                // before its text is checked.
                window.Controls.Add(tile);
                PumpUntil(() => { tile.UpdateControl(); return Find<Control>(tile, "columnTempBox").Text == "25.0"; });
                Assert.Equal("Off", Find<Control>(tile, "columnBox").Text);
                // Behind the licence check the valve position texts are not compared.
                Assert.Equal("", Find<Control>(tile, "valvePosition").Text);

                Answer<ParameterForm>(dialog => { SetText<TextBox>(dialog, "50"); Press(dialog, "OK"); });
                Click(Find<Control>(tile, "columnBox"));
                PumpUntil(() => { tile.UpdateControl(); return Find<Control>(tile, "columnBox").Text == "50.0"; });

                // Index 1 is "Position 2" in the status.
                Answer<CMValvePositionForm>(dialog => { Find<ComboBox>(dialog, "position").SelectedIndex = 1; Press(dialog, "OK"); });
                Click(Find<Control>(tile, "valvePosition"));
                PumpUntil(() => Status(cm.Instrument, "ValveCurrentPosition") == "Position 2");

                string method;
                Answer<ParameterForm>(dialog => { SetText<TextBox>(dialog, "60"); Press(dialog, "OK"); });
                // ShowInstDialog edits the method XML passed in. The returned method carries the
                // value typed in the dialog: 60 in place of 0.
                tile.ShowInstDialog("CMColumnTemperature", "<Method><ColumnTemperature>0</ColumnTemperature></Method>", out method);
                Assert.Contains("<ColumnTemperature>60</ColumnTemperature>", method);

                // Empty before any threshold is set. With threshold 1 and 2 cycles, the text names
                // the cycles threshold.
                Assert.Equal("", tile.MaintenanceThresholdExceededText);
                ((IRemoteCM)cm.Instrument).SetValveCyclesThreshold(1);
                module.SetValveCyclesCnt(2);
                PumpUntil(() => { tile.UpdateControl(); return tile.MaintenanceThresholdExceededText.Contains("cycles threshold"); });
            }
        }

        [Fact]
        public void TheValveCyclesCounterShowsTheCountAndSetsTheThreshold()
        {
            CMServerClass module;
            ConsoleMainForm window;
            CMFormManager cm = Join(out module, out window);
            using (window)
            {
                ICounterControl counter = cm.CounterControls[0];
                module.SetValveCyclesCnt(5);
                // UpdateControl runs in each round, so CounterValue follows the module's count.
                PumpUntil(() => { counter.UpdateControl(); return counter.CounterValue == 5; });
                Assert.Equal(20000, counter.Threshold);
                Assert.Equal("CM Valve cycles", counter.Caption);
                Assert.Equal("cycles", counter.Units);

                string title = null;
                // The title is captured inside the answer and checked after the dialog returns.
                // 300 becomes the module's valve cycles threshold.
                Answer<SetMaintenanceLevelForm>(dialog => { title = dialog.Title; dialog.Controls.OfType<NumericUpDown>().First().Value = 300; Press(dialog, "OK"); });
                Click(counter.CounterControl.Controls.OfType<MaintenanceCounterControl>().First());
                PumpUntil(() => Status(cm.Instrument, "ValveCyclesThreshold") == "300");
                Assert.Equal("Valve cycles", title);
            }
        }

        [Fact]
        public void TheECordReaderReadsEachChipInTheBackgroundAndKeepsTheZipLicence()
        {
            CMServerClass module;
            ConsoleMainForm window;
            CMFormManager cm = Join(out module, out window);
            using (window)
            using (ECordReader reader = new ECordReader((IRemoteCM)cm.Instrument))
            {
                Assert.Equal(4, reader.ColumnDataSet.Count);
                // The events are set from the reader's background work. WaitOne bounds each wait
                // at 8 seconds.
                ManualResetEvent columnRead = new ManualResetEvent(false), fileRead = new ManualResetEvent(false);
                reader.ColumnDataSet[1].UpdateCompleted += delegate { columnRead.Set(); };
                reader.FileDataSet[1].UpdateCompleted += delegate { fileRead.Set(); };
                reader.ColumnDataSet[1].TriggerUpdate();
                reader.FileDataSet[1].TriggerUpdate();
                Assert.True(columnRead.WaitOne(8000));
                Assert.Contains("Column 2", reader.ColumnDataSet[1].SmartColumnManufacturingData);
                Assert.Contains("<TotalInjections>0<", reader.ColumnDataSet[1].SmartColumnSummaryData);
                Assert.True(reader.ColumnDataSet[1].HasUpdated);
                // Only the chip that was triggered is read; index 0 stays not updated.
                Assert.False(reader.ColumnDataSet[0].HasUpdated);

                Assert.True(fileRead.WaitOne(8000));
                // The file data begins with 'P', the first byte of a zip file's signature.
                Assert.Equal((byte)'P', reader.FileDataSet[1].Data[0]);
                // Behind the zip library's licence: the placeholder key is refused, nothing is extracted.
                Assert.Equal("", reader.FileDataSet[1].ColumnInPath);
                // The constructor checks the key before it touches the file, and no key passes, so
                // the path need not exist.
                Assert.Throws<System.ComponentModel.LicenseException>(() => new Xceed.Zip.ZipArchive(new Xceed.FileSystem.DiskFile("column.zip")));
            }
        }

        [Fact]
        public void ThePictureIsTheModulesWithItsLeds()
        {
            CMServerClass module;
            ConsoleMainForm window;
            CMFormManager cm = Join(out module, out window);
            using (window)
            {
                InstrumentImage image = cm.Image;
                Assert.IsType<CmInstrumentImage>(image);
                // Image returns the same object on every read.
                Assert.Same(image, cm.Image);
                Assert.Equal("Column manager", image.ToolTipText);
                image.SetLed(1, LED.Mode.Error);
                // The bottom auxiliary image is disposed here, because the form manager does not
                // own it.
                using (CmBottomAuxInstrumentImage both = new CmBottomAuxInstrumentImage("both"))
                {
                    both.SetLed(5, LED.Mode.On);
                    Assert.NotNull(both.ToolTipText);
                }
            }
        }

        [Fact]
        public void BehindTheLicenceValvePositionAndHeaterTextsAreNotDecoded()
        {
            CMServerClass module;
            ConsoleMainForm window;
            CMFormManager cm = Join(out module, out window);
            using (window)
            {
                // Without valid licence information the ICS texts are empty: a position is no
                // column, and set points show as numbers.
                string id = cm.InstrumentId;
                Assert.Equal("", CMGlobals.GetLocalValvePosition(id, "Position 4"));
                Assert.Equal(-1, CMGlobals.GetActiveColumn(id));

                // Zone 3's set point shows as a plain number.
                Assert.Equal("0.0", CMGlobals.GetTemperatureSetPoint(id, 3));
                Assert.Equal("", CMGlobals.GetHoldingTemprature(id, 1));
                cm.SetTempInactiveZone(1, 30);
                // The holding temperature appears only after the module reports it, so it is
                // polled.
                PumpUntil(() => CMGlobals.GetHoldingTemprature(id, 1) == "30.0");
                Assert.Equal("", CMGlobals.GetTemperature(id, 0));
                // Zone index 9 is out of the module's range and throws NullReferenceException,
                // while 0 gives "".
                Assert.Throws<NullReferenceException>(() => CMGlobals.GetTemperature(id, 9));
                // Index 2 names the third column: "Column 3".
                Assert.Equal("Column 3", CMGlobals.ECordName(id, 2));
                // The default module is two columns in the main module with the top auxiliary
                // heater.
                Assert.Equal(CMGlobals.ModuleConfiguration.MAIN_2COL_TOP_AUX, CMGlobals.GetModuleConfiguration(id));
            }
        }

        [Fact]
        public void DiagnosticTextBecomesReadOnlyPropertiesByModuleType()
        {
            CMServerClass module;
            ConsoleMainForm window;
            CMFormManager cm = Join(out module, out window);
            using (window)
            {
                // Uses the diagnostic line format the parser reads: name, colon, value, with valve
                // sections indented.
                string text = "Column Manager Serial #: A1\nVersion: 1.2 CS: AB\nTotal power on time: 125 min\nPower cycle count: 3\n" +
                    "Left Valve:\n  Move count: 7\n  Move count since power up: 2\nRight Valve:\n  Move count: 9\nValve move count: 16\n";
                CoreCMDiagnosticData data = new CoreCMDiagnosticData(cm.InstrumentId);
                Assert.True(data.Parse(text));
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(data.GetXml());
                Func<string, string> value = name => doc.SelectSingleNode("/Properties/Property[@name='" + name + "']").InnerText;
                Assert.Equal("1.2", value("Firmware version"));
                Assert.Equal("AB", value("Checksum"));
                // 125 minutes become hours with one decimal. 125/60 is 2.083, which gives "2.1" in
                // the current culture; it is computed the same way so the culture does not matter.
                Assert.Equal((125 / 60f).ToString("F1"), value("Total power on time"));
                Assert.Equal("7", value("Left valve moves"));
                Assert.Equal("9", value("Right valve moves"));
                // The default module type gives separate left and right valve moves and no
                // combined count.
                Assert.Null(doc.SelectSingleNode("/Properties/Property[@name='Valve moves']"));
                Assert.Equal("true", doc.SelectSingleNode("/Properties/Property").Attributes["readonly"].Value);

                // Module type 2, after the reread, adds the combined "Valve moves" property.
                module.ModuleType = 2;
                cm.RereadConfigParameters(true);
                data = new CoreCMDiagnosticData(cm.InstrumentId);
                Assert.True(data.Parse(text));
                Assert.Contains("name=\"Valve moves\"", data.GetXml());
                // A version line without a checksum is rejected, and so is null text.
                Assert.False(new CoreCMDiagnosticData(cm.InstrumentId).Parse("Version: 1.3: no checksum"));
                Assert.False(new CoreCMDiagnosticData(cm.InstrumentId).Parse(null));
            }
        }

        [Fact]
        public void CountersWarnOnlyPastANonZeroThreshold()
        {
            CMServerClass module;
            ConsoleMainForm window;
            CMFormManager cm = Join(out module, out window);
            using (window)
            {
                CMStatusControl tile = (CMStatusControl)cm.StatusControl;
                window.Controls.Add(tile);
                IRemoteCM remote = (IRemoteCM)cm.Instrument;
                // Threshold 0 for valve cycles: a count of 5 raises no warning, since only a
                // threshold above zero warns.
                remote.SetValveCyclesThreshold(0);
                module.SetValveCyclesCnt(5);
                // Column 0's injection threshold is 1. The first run brings the count to 1, which
                // is not past it, so the text ends empty.
                remote.SetSmartColumnInjectionCountThreshold(0, 1);
                module.StartRun(0.01);
                PumpUntil(() => { tile.UpdateControl(); return Status(remote, "eCord1/ColumnInjectionCount") == "1" && tile.MaintenanceThresholdExceededText != null; });
                // Waits for the short run to end before the tile reads the status again.
                Thread.Sleep(700);
                tile.UpdateControl();
                PumpUntil(() => tile.MaintenanceThresholdExceededText == "");
                // The second run makes the count 2, past the threshold of 1, so the text names the
                // column warning.
                module.StartRun(0.01);
                PumpUntil(() => { tile.UpdateControl(); return tile.MaintenanceThresholdExceededText == "A column is past its injection count threshold. \n"; });
            }
        }

        [Fact]
        public void AnOfflineModuleOpensNoDialogsAndBadHoldingTemperaturesAreRefused()
        {
            CMServerClass module;
            ConsoleMainForm window;
            CMFormManager cm = Join(out module, out window);
            using (window)
            {
                ColumnManagerTopForm page = ShowPage(window, cm.InstrumentId);
                Answer<TemperatureControlForm>(dialog =>
                {
                    // 500 is outside 20 to 90. The dialog stays open with the message, and Cancel
                    // leaves zone 1 at -1.0.
                    Find<ComboBox>(dialog, "holding1").Text = "500";
                    Press(dialog, "OK");
                    Assert.StartsWith("Zone 1: enter 20 to 90", Find<Label>(dialog, "message").Text);
                    Assert.True(dialog.Visible);
                    Press(dialog, "Cancel");
                });
                Menu(page, "Configure", "Temperature control...").PerformClick();
                Assert.Equal("-1.0", Status(cm.Instrument, "TemperatureZones/Zone[1]/ZoneHoldingTempSetPoint"));

                // Offline, both requests return false without opening a set point dialog.
                // Connected is set back before the window is disposed.
                module.Connected = false;
                PumpUntil(() => !cm.Instrument.IsOnLine);
                Assert.False(page.ShowSetColumnTemp());
                Assert.False(((CMControlPanel)cm.ControlPanel).ShowSetColumnSelection());
                Assert.Empty(Application.OpenForms.OfType<ParameterForm>());
                module.Connected = true;
            }
        }
    }
}
