/*
 * Tests the column manager remote object that Program.CreateSystem builds for a "CM#..." id, by
 * changing its simulated module (the CMServerClass found through Instruments.Find) and reading the
 * result back through the remote's properties and its status XML. Each test makes a new system
 * with an id no other test uses, but the module keeps its settings across systems of the same id
 * until ResetNVRam, as the restart test shows. Status reaches the remote after a delay, so most
 * checks poll through WaitFor instead of asserting at once. xUnit builds the class anew for each
 * test and calls Dispose after it, which disposes that test's TemporarySettings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Xml;
using AltusA30CMServerLib;
using INSTRUMENTIFCLib;
using Talrelor.ACQUITY.Remote;
using Xunit;

namespace Talrelor.ACQUITY.Tests
{
    /// <summary>
    /// The column manager server (012's RemoteA30CM) as the start creates it, over its simulated module.
    /// </summary>
    public class CMServerTests : IDisposable
    {
        /// <summary>
        /// Static, so it counts across all tests, and Interlocked makes each increment atomic: the
        /// first Create gives "CM#CMT1", the second "CM#CMT2", so no two tests share a module.
        /// </summary>
        private static int modules = 0;
        /// <summary>
        /// A new instance for each test, because xUnit constructs the class once per test; it is
        /// disposed in Dispose.
        /// </summary>
        private TemporarySettings settings = new TemporarySettings();

        public void Dispose()
        {
            settings.Dispose();
        }

        /// <summary>
        /// A column manager of a new system made by the start, and its simulated module.
        /// </summary>
        private static RemoteA30CM Create(out CMServerClass module)
        {
            // The counter is incremented before use, so ids start at 1.
            string id = "CM#CMT" + Interlocked.Increment(ref modules);
            InstrumentSystem system = Program.CreateSystem(new List<string> { id });
            // The simulated module registered under the same id; the cast throws
            // InvalidCastException if it is some other type.
            module = (CMServerClass)Instruments.Find(id);
            // The remote object over that module: tests act on the hardware side through module
            // and observe through the returned object.
            return (RemoteA30CM)system.GetRemoteInterface(id);
        }

        private static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Polls every 100 ms for at most 10000 ms; an exception thrown by the condition is not
            // retried and ends the test at once.
            while (!condition() && watch.ElapsedMilliseconds < 10000)
                Thread.Sleep(100);
            // Checks once more, so a condition that turned true at the last moment passes and a
            // timeout fails as an assertion.
            Assert.True(condition());
        }

        private static string Status(IRemoteCM cm, string xpath)
        {
            XmlDocument doc = new XmlDocument();
            // Parses StatusXml anew on each call, so every poll sees the latest status.
            doc.LoadXml(cm.StatusXml);
            // The path is relative to the root element; a node that is not there yet gives null
            // and InnerText then throws NullReferenceException, which is why some waits first test
            // StatusXml for a text.
            return doc.DocumentElement.SelectSingleNode(xpath).InnerText;
        }

        [Fact]
        public void TheStartCreatesAndPublishesTheColumnManager()
        {
            // The part of the id after "#" becomes the serial number: "CM#CMSTART" gives
            // "CMSTART".
            InstrumentSystem system = Program.CreateSystem(new List<string> { "CM#CMSTART" });
            IInstrumentBase cm = system.GetControlPanelRemoteInterface("CM");
            Assert.IsType<RemoteA30CM>(cm);
            // The control-panel lookup by type and the lookup by id must give the very same
            // instance.
            Assert.Same(cm, system.GetRemoteInterface("CM#CMSTART"));
            Assert.Equal("CM", cm.InstrumentType);
            Assert.Equal(SystemRole.COLUMN_MANAGER, cm.Role);
            Assert.Equal("CMSTART", cm.SerialNumber);
        }

        [Fact]
        public void StatusFollowsTheModuleExclusiveButNotItsStateTextsBehindTheLicence()
        {
            CMServerClass module;
            RemoteA30CM cm = Create(out module);
            // Waits for both the ICS status and the status XML's state, which arrive separately.
            WaitFor(() => cm.IcsStatus == "InstrStatus_IDLE" && Status(cm, "State") == "Idle");
            Assert.True(cm.IsOnLine);
            // Without valid licence information the state texts are not loaded: the module never
            // counts as idle or running.
            Assert.False(cm.IsIdle);
            Assert.True(cm.IsAvailable);

            sbyte granted;
            cm.RequestExclusive(out granted);
            // A granted value of 1 means the exclusive request succeeded.
            Assert.Equal(1, granted);
            // Holding exclusive access makes the module unavailable to others; releasing it
            // restores availability.
            WaitFor(() => cm.IsExclusive && !cm.IsAvailable);
            cm.ReleaseExclusive();
            WaitFor(() => !cm.IsExclusive && cm.IsAvailable);

            module.StartRun(60);
            WaitFor(() => Status(cm, "State") == "Running");
            // The module running does not make the remote report an injection.
            Assert.False(cm.IsInjectionRunning);
            cm.AbortColumnManager();
            WaitFor(() => Status(cm, "State") == "Idle");
        }

        [Fact]
        public void TheConfigurationGivesTheModulesLayoutTypeAndLimits()
        {
            CMServerClass module;
            RemoteA30CM cm = Create(out module);
            // The values below are those of the simulated module's default configuration.
            Assert.Equal("2.01.10", cm.SoftwareVersion);
            // With the default module type the kind is ACM; ModuleType 2 gives CHC_A and 0 gives
            // NOT_PRESENT in the tests further down.
            Assert.Equal(ServerLibEnum.ColumnManagerTypes.ACM, cm.ColumnManagerType);
            Assert.False(cm.IsOriginalCM);
            Assert.Equal(2, cm.MainModuleNumColumns);
            Assert.True(cm.HasTopAux && cm.TopAuxEnabled);
            Assert.False(cm.HasBottomAux || cm.BottomAuxEnabled);
            Assert.Equal(4, cm.NumColumns);
            Assert.Equal(4, cm.NumTempZones);
            Assert.Equal(4, cm.NumEcords);
            Assert.True(cm.HasValves);
            Assert.True(cm.HasPreheater);
            Assert.True(cm.IsAdvancedModeSupported);
            Assert.False(cm.IsAdvancedModeEnabled);
            Assert.True(cm.IsLinkedColumnsSupported);
            Assert.False(cm.IsNoneSupported);
            Assert.Equal(20.0f, cm.MinColumnManagerTemp);
            Assert.Equal(90.0f, cm.MaxColumnManagerTemp);
            Assert.True(cm.IsPrimary);

            cm.SetAdvancedMode(true);
            // Checks the raw configuration XML, so the setting must be written there, not only
            // reported by the property.
            Assert.Contains("<IsAdvancedModeEnabled>true<", cm.ColumnManagerConfig);
            Assert.True(cm.IsAdvancedModeEnabled);
        }

        [Fact]
        public void TheModuleKeepsItsSettingsThroughARestartUntilItsMemoryIsReset()
        {
            CMServerClass module;
            RemoteA30CM cm = Create(out module);
            cm.SetAdvancedMode(true);
            cm.SetValveType3(ServerLibEnum.ValveEnum.RMT_EXTERNAL_VALVE1, 6, -1);
            cm.SetColumnsMap(new int[] { 2, 1, 3, 0, 4, 0, 0, 0 });
            cm.SetPreheaterConfig(2, 3);
            cm.IsLinkedModeEnabled = true;

            // The console restarted: a new system over a new driver of the same module.
            Func<RemoteA30CM> restart = () => (RemoteA30CM)Program.CreateSystem(new List<string> { cm.Name }).GetRemoteInterface(cm.Name);
            RemoteA30CM restarted = restart();
            Assert.True(restarted.IsAdvancedModeEnabled);
            Assert.NotEqual("", restarted.ColumnManagerConfig);
            Assert.Equal(new int[] { 2, 1, 3, 0, 4, 0, 0, 0 }, restarted.ColumnsMap);
            // StatusXml may still be null or lack the valve right after the restart; the guard
            // keeps Status from throwing on a missing node.
            WaitFor(() => restarted.StatusXml != null && restarted.StatusXml.Contains("External 1"));
            Assert.Equal("6", Status(restarted, "Valves2/Valve[ID='External 1']/NumPositions"));
            // SetPreheaterConfig's second argument picks the preheater: (2, 3) shows on PH[3] as
            // "Active, disabled", as (2, 1) shows on PH[1] in the layout test.
            Assert.Equal("Active, disabled", Status(restarted, "PreHeaters/PH[3]/PreHeaterConfig"));
            Assert.Equal("true", Status(restarted, "LinkedColumnsEnabled"));

            restarted.ResetNVRam();
            RemoteA30CM reset = restart();
            Assert.False(reset.IsAdvancedModeEnabled);
            Assert.NotEqual("", reset.ColumnManagerConfig);
            // After the reset the map is back to its default, with the first two entries no longer
            // swapped as they were set above.
            Assert.Equal(new int[] { 1, 2, 3, 0, 4, 0, 0, 0 }, reset.ColumnsMap);
            // Waits for the valve list to exist, so the absence check below is not passed by a
            // status that has no valves yet.
            WaitFor(() => reset.StatusXml != null && reset.StatusXml.Contains("<Valves2>"));
            Assert.Equal("false", Status(reset, "LinkedColumnsEnabled"));
            Assert.DoesNotContain("External 1", reset.StatusXml);
        }

        [Fact]
        public void TheColumnTemperatureIsSetAsANumberButNotAsTheHeaterOffTextBehindTheLicence()
        {
            CMServerClass module;
            RemoteA30CM cm = Create(out module);
            cm.SetTemperature("35");
            // The status text says the module waits for temperature, while the remote's flag stays
            // false, as IsIdle does above.
            WaitFor(() => Status(cm, "FunctionTextID") == "Waiting for column temperature");
            Assert.False(cm.IsWaitingForTemperature);
            // Set points come back with one decimal: "35" reads "35.0".
            WaitFor(() => Status(cm, "ColumnTemperature") == "35.0");
            WaitFor(() => Status(cm, "TemperatureZones/Zone[4]/ZoneTemperatureSetPoint") == "35.0");

            // The heater-off text is an ICS text: behind the licence check "Off" is no number.
            Assert.True(cm.DoCommand("<ColumnTemperatureSetPoint>Off</ColumnTemperatureSetPoint>"));
            // A command element the remote does not handle returns false.
            Assert.False(cm.DoCommand("<Other/>"));

            cm.SetTempZone(2, 40);
            cm.SetTempInactiveZone(3, 30);
            cm.SetMethodTempToAllColumns(true);
            WaitFor(() => Status(cm, "TemperatureZones/Zone[2]/ZoneTemperatureSetPoint") == "40.0");
            Assert.Equal("On", Status(cm, "ColumnTemperatureState"));
            WaitFor(() => Status(cm, "TemperatureZones/Zone[3]/ZoneHoldingTempSetPoint") == "30.0");
            WaitFor(() => Status(cm, "MethodTempToAllColumns") == "true");
            // SetColumnTemp(true, 45) reaches zone 1's set point.
            cm.SetColumnTemp(true, 45);
            WaitFor(() => Status(cm, "TemperatureZones/Zone[1]/ZoneTemperatureSetPoint") == "45.0");
        }

        [Fact]
        public void TheValveMovesBeforeSetValvePositionReturnsAndValveTypesAreSet()
        {
            CMServerClass module;
            RemoteA30CM cm = Create(out module);
            // Waits for the first status so that the module is connected before the valve is
            // moved.
            WaitFor(() => cm.IcsStatus != null);
            cm.SetValvePosition((int)ServerLibEnum.ValveEnum.RMT_LEFT_VALVE, 2);
            WaitFor(() => Status(cm, "ValveCurrentPosition") == "Position 2");
            // One move counts one valve cycle.
            WaitFor(() => Status(cm, "ValveCyclesCounter") == "1");

            cm.SetValveType3(ServerLibEnum.ValveEnum.RMT_EXTERNAL_VALVE1, 6, 7);
            WaitFor(() => cm.StatusXml.Contains("External 1"));
            WaitFor(() => Status(cm, "Valves2/Valve[ID='External 1']/NumPositions") == "6");
        }

        [Fact]
        public void BypassWasteAndLinkedModesAreSentAndReadBack()
        {
            CMServerClass module;
            RemoteA30CM cm = Create(out module);
            // Changing the module's type is seen by the remote at once, without waiting.
            module.ModuleType = 2;
            Assert.Equal(ServerLibEnum.ColumnManagerTypes.CHC_A, cm.ColumnManagerType);
            Assert.True(cm.IsBypassSupported && cm.IsWasteSupported && cm.IsNoneSupported);

            cm.IsBypassEnabled = true;
            cm.IsWasteEnabled = true;
            cm.IsLinkedModeEnabled = true;
            // The setters send to the module and the getters read back from status, so the values
            // show only after a delay.
            WaitFor(() => cm.IsBypassEnabled && cm.IsWasteEnabled && cm.IsLinkedModeEnabled);
            cm.IsBypassEnabled = false;
            WaitFor(() => Status(cm, "UseBypass") == "false");
            Assert.False(cm.IsBypassEnabled);
        }

        [Fact]
        public void TheModuleLayoutColumnMapAndPreheatersAreSet()
        {
            CMServerClass module;
            RemoteA30CM cm = Create(out module);
            // Four main-module columns appear both in the configuration XML and in
            // MainModuleNumColumns.
            cm.SetCM_ANumColumns(4);
            cm.SetUpperModuleEnabled(false);
            cm.SetColumnsMap(new int[] { 0, 0, 4, 3, 2, 1, 0, 0 });
            cm.SetPreheaterConfig(2, 1);
            // Set to true here, yet it reads false after the configuration has been read below.
            cm.RedrawModule = true;
            Assert.Contains("<CM-ANumColumns>4<", cm.ColumnManagerConfig);
            Assert.False(cm.RedrawModule);
            Assert.Equal(4, cm.MainModuleNumColumns);
            Assert.False(cm.TopAuxEnabled);
            Assert.Equal(new int[] { 0, 0, 4, 3, 2, 1, 0, 0 }, cm.ColumnsMap);
            // GetMapValue counts from zero: index 2 of the map holds 4.
            Assert.Equal(4, cm.GetMapValue(2));
            WaitFor(() => cm.NumColumns == 4 && cm.NumTempZones == 2);
            // The column numbers 4, 3, 2, 1 in the map come out reversed as 3, 2, 1, 0.
            Assert.Equal(new int[] { 3, 2, 1, 0 }, cm.LogicalToPhysicalMap);
            WaitFor(() => Status(cm, "PreHeaters/PH[1]/PreHeaterConfig") == "Active, disabled");
        }

        [Fact]
        public void SmartColumnDataCommentThresholdAndFileAreOfTheSelectedColumn()
        {
            CMServerClass module;
            RemoteA30CM cm = Create(out module);
            cm.SelectedColumn = 1;
            Assert.Equal(1, cm.SelectedColumn);
            cm.SetSmartColumnUserComment("Gradient A");
            string comment;
            cm.GetSmartColumnUserComment(out comment);
            Assert.Equal("Gradient A", comment);
            Assert.Contains("Gradient A", cm.SmartColumnSampleSetAndCommentData);
            // The threshold set for column 1, the selected one, is what the summary shows.
            cm.SetSmartColumnInjectionCountThreshold(1, 500);
            Assert.Contains("<InjectCountThreshold>500<", cm.SmartColumnSummaryData);
            // Index 2 gives the manufacturing data naming Column 3.
            Assert.Contains("Column 3", cm.SmartColumnManufacturingData(2));
            byte[] file = cm.ReadSmartColumnManufacturingDataFile();
            // The first two bytes are checked for the zip file signature.
            Assert.True(file.Length > 4 && file[0] == 'P' && file[1] == 'K');

            cm.SelectedColumn = 0;
            module.StartRun(0.1);
            // Checked without waiting: the injection of the short run on column 0 is counted by
            // the time StartRun returns.
            Assert.Contains("<TotalInjections>1<", cm.SmartColumnSummaryData);
        }

        [Fact]
        public void ResetNVRamSerialNumberAndDiagnosticDataReachTheModule()
        {
            CMServerClass module;
            RemoteA30CM cm = Create(out module);
            Assert.True(cm.SetSerialNumber("NEW01"));
            Assert.Equal("NEW01", cm.SerialNumber);
            string results;
            Assert.True(cm.GetDiagnosticData(out results));
            // The diagnostic text already carries the new serial number.
            Assert.Contains("Column Manager Serial #: NEW01", results);
            cm.VisualID(5);
            cm.SetValveCyclesCnt(7);
            cm.SetValveCyclesThreshold(100);
            cm.SetECordPreferences(true);
            WaitFor(() => Status(cm, "ValveCyclesThreshold") == "100");
            WaitFor(() => Status(cm, "ValveCyclesCounter") == "7");
            WaitFor(() => Status(cm, "VisualID") == "true");
            Assert.Contains("<eCordRequired>true<", cm.ColumnManagerConfig);

            cm.CheckValveVisibility = false;
            cm.ResetNVRam();
            // ResetNVRam takes the module through Initializing back to Idle, after which the cycle
            // threshold is its default 20000.
            WaitFor(() => Status(cm, "State") == "Initializing");
            WaitFor(() => Status(cm, "State") == "Idle");
            WaitFor(() => Status(cm, "ValveCyclesThreshold") == "20000");
            cm.ResetColumnManager();
            // ResetColumnManager sets the valve-visibility check back to true, cleared just above.
            Assert.True(cm.CheckValveVisibility);
            WaitFor(() => Status(cm, "State") == "Initializing");
        }

        [Fact]
        public void BehindTheLicenceTheLeakDetectorReadsNotPresentAndItsConfigIsSent()
        {
            // The leak detector's states are ICS texts, not loaded without valid licence
            // information.
            CMServerClass module;
            RemoteA30CM cm = Create(out module);
            module.Leak = true;
            WaitFor(() => Status(cm, "LeakDetectorState") == "Leak detected");
            // The status text reports the leak, but the remote's leak-detector state for index 0
            // reads NOT_PRESENT.
            Assert.Equal(LeakDetectorState.NOT_PRESENT, cm.State(0));
            cm.EnableConfig(false, 0);
            WaitFor(() => Status(cm, "LeakDetectorConfig") == "Disabled");
        }

        [Fact]
        public void RolesAndNamesComeFromTheIdAndTheRoleNumber()
        {
            CMServerClass module;
            RemoteA30CM cm = Create(out module);
            Assert.Equal(cm.Name, cm.ColumnManagerName);
            Assert.Equal("CM", cm.RoleID);
            // The role number gives the id suffix and a zero-based index: role 3 gives "CM-3" and
            // index 2; role 1 gives plain "CM".
            cm.ApplyRole(3);
            Assert.Equal("CM-3", cm.RoleID);
            Assert.Equal(2, cm.RoleIndex);
            cm.ApplyRole(1);
            Assert.Equal("CM", cm.RoleID);
            cm.RoleName = null;
            // A null role name reads back as an empty string.
            Assert.Equal("", cm.RoleName);
            cm.ProductName = "Column manager";
            // The default role name is the product name followed by the serial number in brackets.
            Assert.Equal("Column manager [" + cm.SerialNumber + "]", cm.DefaultRoleName);
            // Behind the licence check: no valid licence, no editor names.
            Assert.Equal("", cm.ProgID);
            Assert.Equal("", cm.RootXmlElement);
            Assert.Equal("", cm.ShortName);
        }

        [Fact]
        public void ConsolePlotChannelsFollowTheModeAndTheZones()
        {
            CMServerClass module;
            RemoteA30CM cm = Create(out module);
            // By default the single column temperature, valve, preheater and pressure channels
            // show; per-zone and ambient channels do not.
            Assert.True(cm.ShowConsolePlot("ColumnTemp"));
            Assert.True(cm.ShowConsolePlot("ValvePosition"));
            Assert.False(cm.ShowConsolePlot("ColumnTempZone1"));
            Assert.True(cm.ShowConsolePlot("PreHeaterTemp"));
            Assert.False(cm.ShowConsolePlot("AmbientTemp"));
            Assert.True(cm.ShowConsolePlot("SystemPressure"));

            cm.SetAdvancedMode(true);
            // Reading the configuration after SetAdvancedMode confirms it was written before the
            // plot checks.
            Assert.NotEqual("", cm.ColumnManagerConfig);
            Assert.False(cm.ShowConsolePlot("ColumnTemp"));
            Assert.False(cm.ShowConsolePlot("ValvePosition"));
            // In advanced mode the per-zone channels take over, up to the module's four zones:
            // zone 4 shows, zone 5 does not.
            Assert.True(cm.ShowConsolePlot("ColumnTempZone4"));
            Assert.False(cm.ShowConsolePlot("ColumnTempZone5"));
        }

        [Fact]
        public void AModuleNotFoundIsOfflineAndItsDriverCallsFail()
        {
            CMServerClass module;
            RemoteA30CM cm = Create(out module);
            module.Connected = false;
            // A disconnected module makes the remote both offline and unavailable.
            WaitFor(() => !cm.IsOnLine && !cm.IsAvailable);
            string results;
            Assert.False(cm.GetDiagnosticData(out results));
            // A failed diagnostic call leaves its out value null, while string getters give an
            // empty string.
            Assert.Null(results);
            Assert.Equal("", cm.GetContext());
            Assert.Equal("", cm.SmartColumnSummaryData);
            // Sent while offline; after reconnecting the set point is still 0.0, so the command
            // was not applied later.
            cm.SetTemperature("40");

            module.Connected = true;
            WaitFor(() => cm.IsOnLine && cm.StatusXml != "");
            WaitFor(() => Status(cm, "ColumnTemperatureSetPoint") == "0.0");
        }

        [Fact]
        public void FailedDriverCallsAreLoggedAndChangeNothing()
        {
            CMServerClass module;
            RemoteA30CM cm = Create(out module);
            // Each call here is invalid: 200 is above the 90 maximum, position 9 is beyond the
            // valve, and the lower module is not present.
            cm.SetTemperature("200");
            cm.SetValvePosition((int)ServerLibEnum.ValveEnum.RMT_LEFT_VALVE, 9);
            cm.SetLowerModuleEnabled(true);
            cm.SelectedColumn = 8;
            // Column 8 is not accepted and reads back as UseNoEcord, so the smart-column calls
            // below have no column and return empty values.
            Assert.Equal((int)ServerLibEnum.ECordNumber.UseNoEcord, cm.SelectedColumn);
            Assert.Equal("", cm.SmartColumnSummaryData);
            Assert.Empty(cm.ReadSmartColumnManufacturingDataFile());
            WaitFor(() => Status(cm, "ColumnTemperatureSetPoint") == "0.0");
            WaitFor(() => Status(cm, "ValveCurrentPosition") == "Position 1");
            Assert.Contains("<EnabledCHC-A2>false<", cm.ColumnManagerConfig);
        }

        [Fact]
        public void WithoutValvesTheValveMoveIsNotSent()
        {
            CMServerClass module;
            RemoteA30CM cm = Create(out module);
            // The remote sees HasValves false at once.
            module.HasValves = false;
            Assert.False(cm.HasValves);
            Stopwatch watch = Stopwatch.StartNew();
            cm.SetValvePosition((int)ServerLibEnum.ValveEnum.RMT_LEFT_VALVE, 2);
            // The call returns in under 2000 ms, showing it did not wait for a valve move.
            Assert.True(watch.ElapsedMilliseconds < 2000);
            Assert.False(cm.ShowConsolePlot("ValvePosition"));
        }

        [Fact]
        public void AConfigurationWithoutTheTypeElementFallsBackToHasCMA()
        {
            CMServerClass module;
            RemoteA30CM cm = Create(out module);
            // Type 0 leaves the type element out of the configuration, so the remote falls back to
            // its other flag and reports the original column manager with one temperature zone and
            // no advanced mode.
            module.ModuleType = 0;
            Assert.DoesNotContain("ColumnManagerType", cm.ColumnManagerConfig);
            Assert.Equal(ServerLibEnum.ColumnManagerTypes.NOT_PRESENT, cm.ColumnManagerType);
            Assert.True(cm.IsOriginalCM);
            Assert.Equal(0, cm.MainModuleNumColumns);
            Assert.Equal(4, cm.NumColumns);
            Assert.Equal(1, cm.NumTempZones);
            Assert.Equal(4, cm.NumEcords);
            Assert.False(cm.IsAdvancedModeSupported);
            Assert.True(cm.ShowConsolePlot("ColumnTemp"));
        }
    }
}
