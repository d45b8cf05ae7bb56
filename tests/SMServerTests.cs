/*
 * Runs xUnit facts against one RemoteFTN sample manager server backed by a simulated module. Each
 * test instance points the settings file at its own temporary folder. It then builds a one-module
 * system, publishes it in the static Globals.s_IRemote and keeps the server in sm. Dispose
 * interrupts any startup, clears the shared Globals fields and deletes the folder. The module
 * answers asynchronously, so most tests issue a command and then poll the status XML, the context,
 * a results getter or the diagnostic text through WaitFor. Each poll waits until the expected
 * value appears or the time budget runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;
using Talrelor.ACQUITY.Remote;
using Xunit;

namespace Talrelor.ACQUITY.Tests
{
    /// <summary>
    /// 014's sample manager server: RemoteFTN as the start creates it, over the simulated sample manager.
    /// </summary>
    public class SMServerTests : IDisposable
    {
        /// <summary>
        /// Has the same shape as the server's Get...Results methods, so ResultOf can take any of
        /// them as a method group and poll it.
        /// </summary>
        private delegate bool ResultGetter(out string resultsXml);

        /// <summary>
        /// Shared by every test instance and incremented with Interlocked, so each constructed
        /// instance gets its own number and module name.
        /// </summary>
        private static int serial = 0;
        /// <summary>
        /// Per-instance folder under the temp path for the settings file and plate files; Dispose
        /// deletes it only if something created it.
        /// </summary>
        private string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private RemoteFTN sm;

        public SMServerTests()
        {
            // Set before Start so the system built below works against this instance's settings
            // file and not a shared one.
            AcquitySettings.SettingsFilePath = Path.Combine(folder, "AcquitySettings.xml");
            AcquitySettings.SystemName = "Lab 1";
            // Zero-pads the counter to three digits, so the seventh instance is named
            // SM#F10SMB007; StatusAndCapabilitiesComeFromTheModule expects the serial number to be
            // the name without its first three characters.
            sm = Start("SM#F10SMB" + Interlocked.Increment(ref serial).ToString("000"));
        }

        public void Dispose()
        {
            // Runs before the globals are reset and the folder is deleted, so a startup a test
            // left running is stopped first.
            sm.InterruptStartup();
            // These statics are shared by all tests; clearing them keeps a scan override or a
            // published system from reaching the next instance.
            Globals.DebugScanXml = null;
            Globals.s_IRemote = null;
            // Recursive delete removes the settings and plate files written during the test.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        /// <summary>
        /// Creates the system of one module as Console.exe does and publishes it.
        /// </summary>
        private static RemoteFTN Start(string module)
        {
            // CreateSystem takes a list of module names; here the list holds the one module under
            // test.
            InstrumentSystem system = Program.CreateSystem(new List<string> { module });
            // The system is stored in the shared static field, which Dispose sets back to null.
            Globals.s_IRemote = system;
            // The cast requires the module's remote interface to be a RemoteFTN; any other type
            // throws InvalidCastException here.
            return (RemoteFTN)system.GetRemoteInterface(module);
        }

        /// <summary>
        /// Polls every 50 ms, so the default 5000 ms budget allows about a hundred checks before
        /// the assertion fails with "timed out".
        /// </summary>
        private static void WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            bool met;
            // The condition is tested before the clock and its last value is kept in met, so it
            // runs at least once even with a zero budget, and a condition that turns true on the
            // final check still passes.
            while (!(met = condition()) && watch.ElapsedMilliseconds < milliseconds)
                Thread.Sleep(50);
            Assert.True(met, "timed out");
        }

        /// <summary>
        /// Malformed text makes LoadXml throw XmlException, which fails the test at once instead of
        /// returning a value.
        /// </summary>
        private static XmlElement Xml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        /// <summary>
        /// Waits until the module's status document shows this value.
        /// </summary>
        private void WaitForStatus(string element, string value)
        {
            // Status is fetched and parsed again on every poll; if the element is absent the
            // indexer yields null and InnerText throws NullReferenceException out of WaitFor, so a
            // wrong element name fails at once instead of timing out.
            WaitFor(() => Xml(sm.StatusXml)[element].InnerText == value);
        }

        /// <summary>
        /// Waits until the module has ended its function.
        /// </summary>
        private void WaitIdle()
        {
            // An empty context means no function is in progress; while one runs, the context holds
            // its name, such as Prime or Defrost.
            WaitFor(() => sm.GetContext() == "");
        }

        /// <summary>
        /// Waits for a function's result and returns it.
        /// </summary>
        private static XmlElement ResultOf(ResultGetter getter)
        {
            string xml = null;
            // The lambda captures xml, so the text from the getter call that returned true is
            // still there after WaitFor and gets parsed; a getter that keeps returning false ends
            // in the timeout assertion.
            WaitFor(() => getter(out xml));
            return Xml(xml);
        }

        /// <summary>
        /// A value of the module's diagnostic text, a "key: value" line.
        /// </summary>
        private string Diagnostic(string key)
        {
            string text;
            // Fails the test if the module cannot supply diagnostic text at all.
            Assert.True(sm.GetDiagnosticData(out text));
            // Splits on CRLF only. The first line starting with the key and a colon wins, and the
            // rest is trimmed, so "Primes: 5" gives "5". "Needle injections:" does not match the
            // key "Injections", because the match is at the line start. No matching line gives
            // null.
            foreach (string line in text.Split(new string[] { "\r\n" }, StringSplitOptions.None))
                if (line.StartsWith(key + ":"))
                    return line.Substring(key.Length + 1).Trim();
            return null;
        }

        [Fact]
        public void StatusAndCapabilitiesComeFromTheModule()
        {
            // Polls until the server reports the idle instrument status before the flag checks
            // below are made.
            WaitFor(() => sm.AutosamplerIcsStatus == "InstrStatus_IDLE");
            Assert.True(sm.IsOnLine && sm.IsIdle && sm.IsAvailable);
            Assert.False(sm.IsError || sm.IsExclusive || sm.IsInjectionRunning);
            Assert.Equal("SM", sm.InstrumentType);
            Assert.Equal(sm.Name.Substring(3), sm.SerialNumber);
            Assert.Equal("1.20", sm.SoftwareVersion);
            Assert.True(sm.HasColumnHeater && sm.HasPreHeater && sm.HasSampleHeaterCooler);
            Assert.False(sm.HasElevator || sm.HasSampleOrganizerTemp || sm.HasTrizaic);
            Assert.Equal(20.0f, sm.MinColumnHeaterTemp);
            Assert.Equal(90.0f, sm.MaxColumnHeaterTemp);
            Assert.Equal(ServerLibEnum.ProductId.CPSMDI, sm.ProductID);
            Assert.True(sm.IsCPSO());
            Assert.Equal(SystemRole.sM2p0, sm.Role);
            Assert.Equal("SampleManagerMethod", sm.RootXmlElement);

            // The grant arrives through the out value at once, but IsExclusive is polled because
            // it changes only once the module reports it; while exclusive, IsAvailable is false,
            // and releasing restores it.
            sbyte granted;
            sm.RequestExclusive(out granted);
            Assert.Equal(1, granted);
            WaitFor(() => sm.IsExclusive);
            Assert.False(sm.IsAvailable);
            sm.ReleaseExclusive();
            WaitFor(() => sm.IsAvailable);
        }

        [Fact]
        public void TheHardwareScanOverridesTheModulesOptions()
        {
            // The debug scan in the shared global takes priority over the module's own options. It
            // reports the column heater disabled, so HasColumnHeater and its console plot turn
            // off. It lists an organizer, so HasElevator and the organizer plot turn on.
            Globals.DebugScanXml = "<Scan><Instrument><Name>Column Heater</Name><Enabled>false</Enabled></Instrument>" +
                "<Instrument><Name>Sample Heater Cooler</Name><Enabled>true</Enabled></Instrument>" +
                "<Instrument><Name>ACQUITY Sample Organizer</Name><SerialNumber>SO7</SerialNumber><Address>10.0.0.7</Address></Instrument></Scan>";
            Assert.False(sm.HasColumnHeater);
            Assert.False(sm.ShowConsolePlot("ColumnTemperature"));
            Assert.True(sm.HasElevator);
            Assert.True(sm.ShowConsolePlot("SampleOrganizerTemperature"));
            // Both temperatures are sent, but with the column heater scanned out the column state
            // stays Off while the sample setpoint still becomes 10.
            sm.SetTemperature("35", "10");
            WaitForStatus("SampleTempSetpoint", "10");
            Assert.Equal("Off", Xml(sm.StatusXml)["ColumnTempState"].InnerText);
        }

        [Fact]
        public void TemperaturesAreSetOnTheModule()
        {
            sm.SetTemperature("35", "10");
            WaitForStatus("ColumnTempSetpoint", "35");
            WaitForStatus("SampleTempSetpoint", "10");
            // ConsoleTextBox.OffText switches a heater off instead of being taken as a
            // temperature; both states are waited on separately.
            sm.SetTemperature(ConsoleTextBox.OffText, "0");
            WaitForStatus("ColumnTempState", "Off");
            WaitForStatus("SampleTempState", "Off");
            // Out of the module's range: the driver refuses and nothing changes.
            sm.SetColumnTemp(true, 95.0f);
            // Waiting on the in-range sample setpoint gives the module time to act on both calls
            // before the column state is read.
            sm.SetSampleTemp(true, 6.0f);
            WaitForStatus("SampleTempSetpoint", "6");
            Assert.Equal("Off", Xml(sm.StatusXml)["ColumnTempState"].InnerText);
            // The enum value 1 shows as "1" in the Preheater status element.
            sm.SetPreheater((ServerLibEnum.PreheaterSet)1);
            WaitForStatus("Preheater", "1");
            // Defrost runs as a named function, readable in the context at once, and the test
            // waits for it to end.
            sm.Defrost(true, false, 5.0f);
            Assert.Equal("Defrost", sm.GetContext());
            WaitIdle();
        }

        [Fact]
        public void LightsPumpAndSwitchesFollowTheirSetters()
        {
            sm.TurnLightOn(true);
            sm.SetSpotLight(true);
            sm.SetBOSPump(true);
            sm.SetSwitchState((ServerLibEnum.SMSwitches)3, true);
            // VisualID is the last setter and is waited on; the other fields are then read from a
            // single status snapshot.
            sm.VisualID(30);
            WaitForStatus("VisualID", "true");
            XmlElement status = Xml(sm.StatusXml);
            Assert.Equal("true", status["ChamberLight"].InnerText);
            Assert.Equal("true", status["SpotLight"].InnerText);
            Assert.Equal("true", status["BOSPump"].InnerText);
            Assert.Equal("true", status["VisualID"].InnerText);
            // Switches appear as repeated Switch elements keyed by a Number attribute, so XPath
            // selects the one set above.
            Assert.Equal("true", status.SelectSingleNode("Switch[@Number='3']").InnerText);
            sm.SetBothLights(false);
            WaitForStatus("ChamberLight", "false");
        }

        [Fact]
        public void ValvesMoveToTheirPositions()
        {
            sm.SetInjectValvePosition(InjectValvePosition.Inject);
            sm.SetSampleSyringeValvePosition(SampleSyringeValvePosition.Wash);
            sm.SetPressureAssistValve(true);
            sm.SetWeakWashValve(true);
            sm.SetTrappingValvePosition(3);
            // Only the last command is waited on; the other valve fields are read from the same
            // snapshot.
            WaitForStatus("TrappingValvePosition", "3");
            XmlElement status = Xml(sm.StatusXml);
            // The Wash position of the sample syringe valve is reported as "1".
            Assert.Equal("1", status["SampleSyringeValvePosition"].InnerText);
            Assert.Equal("true", status["PressureAssistValve"].InnerText);
            Assert.Equal("true", status["WeakWashValve"].InnerText);
            // Only the weak wash valve was set, so the strong wash valve stays false.
            Assert.Equal("false", status["StrongWashValve"].InnerText);
            Assert.Equal("3", status["TrappingValvePosition"].InnerText);
            // Parking returns the inject valve to 0. Trapping off through the non-diagnostic
            // setter gives position 2, while XmlCommandsAreCarriedOut shows that trapping on gives
            // 1.
            sm.ParkInjectValve();
            sm.SetTrappingValvePositionNonDiagnostic(false);
            WaitForStatus("InjectValvePosition", "0");
            WaitForStatus("TrappingValvePosition", "2");
        }

        [Fact]
        public void MotionDiagnosticsMoveTheMotors()
        {
            sm.XMoveDiag(XAxisLocations.Wash);
            sm.ZPrimeMoveDiag(ZPrimeAxisLocations.Top);
            // Two clockwise Y moves leave the Y motor at 2 and one counter-clockwise syringe move
            // leaves that motor at -1, one step per call.
            sm.YMoveDiag(MotorLocations.CW);
            sm.YMoveDiag(MotorLocations.CW);
            sm.SampSyrMotorMoveDiag(MotorLocations.CCW);
            // A requested tray position of 370 is reported as 10, and the test waits for that
            // value.
            sm.SetTrayPosition(370);
            WaitForStatus("TrayPosition", "10");
            XmlElement status = Xml(sm.StatusXml);
            Assert.Equal("2", status["XLocation"].InnerText);
            Assert.Equal("1", status["ZPrimeLocation"].InnerText);
            Assert.Equal("2", status.SelectSingleNode("Motor[@Name='YMotor']").InnerText);
            Assert.Equal("-1", status.SelectSingleNode("Motor[@Name='SampleSyringeMotor']").InnerText);
            // Disabling motors shows up as MotorsEnabled false in the status.
            sm.DisableMotors();
            WaitForStatus("MotorsEnabled", "false");
        }

        [Fact]
        public void PrimeAndWashRunOnTheModule()
        {
            // Prime starts as a named function seen in the context; each call is waited out before
            // the next, since a busy module refuses new functions.
            sm.PrimeAutosamplerDI(3, 2.0f);
            Assert.Equal("Prime", sm.GetContext());
            WaitIdle();
            sm.WashNeedleDI(1.5f);
            WaitIdle();
            sm.PrimeAutosampler(2, true);
            WaitIdle();
            sm.WashNeedle(500, 1000);
            WaitIdle();
            // The diagnostic totals add up across all four calls; the three and then two primes
            // requested give Primes 5.
            Assert.Equal("5", Diagnostic("Primes"));
            Assert.Equal("5", Diagnostic("Wash time"));
            Assert.Equal("5", Diagnostic("Sample syringe strokes"));
            Assert.Equal("2", Diagnostic("Wash syringe strokes"));
        }

        [Fact]
        public void CalibrationsEndWithResultsFromTheModulesState()
        {
            // Jogs during XY calibration add up to the offsets reported afterwards: 0.5 on axis 0
            // and -0.25 on axis 1.
            Assert.True(sm.StartXYCalibration());
            sm.JogForCalibrateXY((Axes)0, 0.5f);
            sm.JogForCalibrateXY((Axes)1, -0.25f);
            sm.CalibrateXY();
            XmlElement xy = ResultOf(sm.GetCalibrateXYZpResults);
            Assert.Equal("0.5", xy["XOffset"].InnerText);
            Assert.Equal("-0.25", xy["YOffset"].InnerText);

            // A single Z jog of -0.2 comes back as the Z offset.
            sm.StartZCalibration();
            sm.JogForCalibrateZ(-0.2f);
            sm.CalibrateZ();
            Assert.Equal("-0.2", ResultOf(sm.GetCalibrateZResults)["ZOffset"].InnerText);

            // Tray calibration reports the tray position set just before it, 90.
            sm.SetTrayPosition(90);
            sm.CalibrateTray(2);
            Assert.Equal("90", ResultOf(sm.GetCalibrateTrayResults)["TrayPosition"].InnerText);

            // The system volume result is checked after the loop size is set to 20.
            sm.SetLoopSize(20);
            sm.CalibrateSystemVol(3);
            Assert.Equal("35", ResultOf(sm.GetCalibrateSystemVolTestResults)["SystemVolume"].InnerText);

            // The syringe size is set before the air sensor calibration runs.
            sm.SetSampSyrSize(SampleSyringeSizes.uL_500);
            Assert.True(sm.CalibrateAirSensorVol());
            Assert.Equal("10", ResultOf(sm.GetCalibrateAirSensorVolResults)["AirSensorVolume"].InnerText);

            // Each calibration that returns a bool reports whether it started; its results are
            // then polled.
            Assert.True(sm.CalibrateSeal());
            Assert.Equal("true", ResultOf(sm.GetCalibrateSealResults)["Passed"].InnerText);

            Assert.True(sm.SampleManagerCharacterization());
            // Characterization reports the loop size set earlier in this test, 20.
            Assert.Equal("20", ResultOf(sm.GetSampleManagerCharacterizationResults)["LoopSize"].InnerText);
        }

        [Fact]
        public void SyringeSealAndBackPressureTestsJudgeTheWear()
        {
            // With the injection count at 4000 the needle seal test still passes and echoes the
            // count.
            sm.SetInjCnt(4000);
            Assert.True(sm.TestNeedleSeal());
            XmlElement seal = ResultOf(sm.GetTestNeedleSealResults);
            Assert.Equal("4000", seal["Injections"].InnerText);
            Assert.Equal("true", seal["Passed"].InnerText);
            Assert.True(sm.TestStaticNeedleSeal());
            ResultOf(sm.GetTestStaticNeedleSealResults);
            Assert.True(sm.NeedleSealReadinessTest());
            ResultOf(sm.GetNeedleSealReadinessResults);

            // After 150 primes the static sample syringe test fails. Changing the sample syringe
            // makes the dynamic test pass, but the wash syringe strokes stay at 150.
            sm.PrimeAutosampler(150, false);
            WaitIdle();
            Assert.True(sm.StaticTestSampleSyr());
            Assert.Equal("false", ResultOf(sm.GetStaticTestSampleSyrResults)["Passed"].InnerText);
            sm.ChangeSampleSyringe();
            Assert.True(sm.DynamicTestSampleSyr());
            Assert.Equal("true", ResultOf(sm.GetDynamicTestSampleSyrResults)["Passed"].InnerText);
            Assert.True(sm.StaticTestWashSyr());
            Assert.Equal("150", ResultOf(sm.GetStaticTestWashSyrResults)["Strokes"].InnerText);
            Assert.True(sm.DynamicTestWashSyr());
            ResultOf(sm.GetDynamicTestWashSyrResults);

            // The back pressure regulator test fails until the pressure assist valve is opened,
            // then passes.
            Assert.True(sm.TestBackPressReg());
            Assert.Equal("false", ResultOf(sm.GetTestBackPressRegResults)["Passed"].InnerText);
            sm.SetPressureAssistValve(true);
            Assert.True(sm.TestBackPressReg());
            Assert.Equal("true", ResultOf(sm.GetTestBackPressRegResults)["Passed"].InnerText);
        }

        [Fact]
        public void HeaterCoolerChecksReportTheTemperatures()
        {
            // The user check reports back the setpoints just sent, 8 for the sample and 40 for the
            // column.
            sm.SetTemperature("40", "8");
            sm.HeaterCoolerUserCheck();
            XmlElement check = ResultOf(sm.GetHeaterCoolerUserCheckResults);
            Assert.Equal("8", check["SampleTemperature"].InnerText);
            Assert.Equal("40", check["ColumnTemperature"].InnerText);
            sm.HeaterCoolerServDiagTest();
            Assert.Equal("true", ResultOf(sm.GetHeaterCoolerServDiagTestResults)["Passed"].InnerText);
        }

        [Fact]
        public void GenericDiagnosticsRunOnTheModule()
        {
            // RunDiagnostic takes XML naming the function; a CharacterizeSeal entry under Startup
            // starts seal calibration, visible in the context.
            sm.RunDiagnostic("<Startup><CharacterizeSeal/></Startup>");
            Assert.Equal("CalibrateSeal", sm.GetContext());
            ResultOf(sm.GetCalibrateSealResults);
            sm.SetInjCnt(12);
            string data, legacy;
            Assert.True(sm.GetDiagnosticData(out data));
            Assert.True(sm.GetDiagnosticXmlData(out legacy));
            // Both diagnostic getters return the same text.
            Assert.Equal(data, legacy);
            // Injections is matched at the line start, so the total count of 12 is read and not
            // the needle count.
            Assert.Equal("12", Diagnostic("Injections"));
        }

        [Fact]
        public void LeakDetectorsReportTheirStateAndConfiguration()
        {
            // Any status report is enough here; the leak detector reads below rely on the module
            // having answered.
            WaitFor(() => sm.AutosamplerIcsStatus != null);
            Assert.Equal(LeakDetectorState.NoLeak, sm.State(0));
            Assert.Equal(LeakDetectorConfig.Enabled, sm.Config(1));
            // Disabling detector 1 leaves detector 0 enabled; the column setter is what changes
            // Config(0).
            sm.EnableConfig(false, 1);
            WaitFor(() => sm.Config(1) == LeakDetectorConfig.Disabled);
            Assert.Equal(LeakDetectorConfig.Enabled, sm.Config(0));
            sm.EnableColumnLeakDetector(false);
            WaitFor(() => sm.Config(0) == LeakDetectorConfig.Disabled);
            sm.EnableBothLeakDetectors(true);
            WaitFor(() => sm.Config(0) == LeakDetectorConfig.Enabled && sm.Config(1) == LeakDetectorConfig.Enabled);
            // Calibrating both detectors while enabled reports the sample detector as Calibrated.
            Assert.True(sm.CalibrateBothLeakDetectors());
            XmlElement calibration = ResultOf(sm.GetLeakDetectorCalibResults);
            Assert.Equal("Calibrated", calibration["SampleLeakDetector"].InnerText);
            // Once the sample detector is disabled, its calibration reports Disabled instead of
            // Calibrated.
            sm.EnableSampManLeakDetector(false);
            sm.CalibrateSampManLeakDetector();
            WaitIdle();
            Assert.Equal("Disabled", ResultOf(sm.GetLeakDetectorCalibResults)["SampleLeakDetector"].InnerText);
        }

        [Fact]
        public void ConsumablesAndHardwareAreConfigured()
        {
            sm.SetNeedleType(NeedleType.MicroBore);
            sm.SetNeedleSize(30);
            sm.SetLoopSize(50);
            sm.SetSampSyrSize(SampleSyringeSizes.uL_100);
            sm.SetInjCntThreshold(500);
            // Only the last setter is waited on; needle type, size and loop size are read from the
            // same snapshot.
            WaitForStatus("SampleSyringeSize", "100");
            XmlElement status = Xml(sm.StatusXml);
            Assert.Equal("2", status["NeedleType"].InnerText);
            Assert.Equal("30", status["NeedleSize"].InnerText);
            Assert.Equal("50", status["LoopSize"].InnerText);
            // The injection threshold appears in the diagnostic text as "Run cnt. threshold".
            Assert.Equal("500", Diagnostic("Run cnt. threshold"));
            sm.SetInjCnt(300);
            Assert.Equal("300", Diagnostic("Needle injections"));
            // Changing the needle resets the needle injection count from 300 to 0.
            sm.ChangeNeedle();
            Assert.Equal("0", Diagnostic("Needle injections"));
            // A prime adds wash syringe strokes, and changing the wash syringes sets them back to
            // 0.
            sm.PrimeAutosampler(1, false);
            WaitIdle();
            sm.ChangeWashSyringes();
            Assert.Equal("0", Diagnostic("Wash syringe strokes"));
        }

        [Fact]
        public void HousekeepingResetsAndSetsTheModule()
        {
            // The serial number setter takes effect at once in the SerialNumber property.
            sm.SetSerialNumber("F10SMX999");
            Assert.Equal("F10SMX999", sm.SerialNumber);
            Assert.True(sm.SetClockTime(1234));
            sm.WarnOnMissingVial(true);
            sm.RequireEcord(true);
            WaitForStatus("RequireEcord", "true");
            Assert.Equal("1234", Xml(sm.StatusXml)["ClockTime"].InnerText);
            Assert.Equal("true", Xml(sm.StatusXml)["WarnOnMissingVial"].InnerText);
            sm.SetInjCnt(50);
            // Resetting NVRAM clears the injection count set just before.
            sm.ResetNVRam();
            Assert.Equal("0", Diagnostic("Injections"));
            // A calibration is left running so the reset can be seen ending it; the context is
            // empty straight away without waiting.
            sm.CalibrateSeal();
            sm.ResetInstrument();
            Assert.Equal("", sm.GetContext());
        }

        [Fact]
        public void TheSampleOrganizerMovesPlates()
        {
            string xml;
            // The plain command name returns false until an organizer ID is set, then true with
            // the organizer's serial number in the XML.
            Assert.False(sm.DoCommand("HasSampleOrganizer", out xml));
            sm.SetSampleOrganizerID("SO1", "10.0.0.9");
            Assert.True(sm.HasElevator);
            Assert.True(sm.DoCommand("HasSampleOrganizer", out xml));
            Assert.Equal("SO1", Xml(xml)["SerialNumber"].InnerText);
            string serialNumber, address;
            sm.GetSampleOrganizerID(out serialNumber, out address);
            Assert.Equal("10.0.0.9", address);
            Assert.True(sm.HasSampleOrganizerTemp);

            // Taking plate 3 empties shelf 3 and puts 3 in the sample manager's Plate attribute;
            // putting the plate back sets that attribute to 0.
            sm.GetSampleOrganizerPlate(3);
            XmlElement plates = Xml(sm.PlateStatus);
            Assert.Equal("false", plates.SelectSingleNode("Shelf[@Number='3']/@Plate").Value);
            Assert.Equal("3", plates.SelectSingleNode("SampleManager/@Plate").Value);
            sm.PutSampleOrganizerPlate();
            Assert.Equal("0", Xml(sm.PlateStatus).SelectSingleNode("SampleManager/@Plate").Value);

            // The organizer temperature shows in PlateConfig without waiting.
            sm.SetSampleOrganizerTemperature(8);
            Assert.Equal("8", Xml(sm.PlateConfig)["Temperature"].InnerText);
            // The axis status echoes the sensor value passed for axis 1, and the Z position shows
            // as 12.5.
            sm.MoveSampleOrganizerAxis((SampleOrganizerAxis)1, (SampleOrganizerSensor)2);
            sm.MoveSampleOrganizerZAxis((SampleOrganizerSensor)0, 12.5f);
            sm.SOSetPlateLatch(true);
            WaitForStatus("PlateLatch", "true");
            Assert.Equal("2", Xml(sm.StatusXml).SelectSingleNode("SampleOrganizerAxis[@Number='1']").InnerText);
            Assert.Equal("12.5", Xml(sm.StatusXml)["SampleOrganizerZ"].InnerText);
            // PlateTransfers is polled rather than read once after the functions end.
            sm.SOPlateTransfer(4);
            WaitIdle();
            sm.ScanSampleOrganizer(true);
            WaitIdle();
            WaitForStatus("PlateTransfers", "4");
        }

        [Fact]
        public void TheSmartColumnKeepsItsDataAndComment()
        {
            // RemoteFTN is used through its IRemoteSmartColumn interface; both calls reach the
            // same object.
            IRemoteSmartColumn column = sm;
            column.SetSmartColumnInjectionCountThreshold(10);
            // An injection count of 12 is past the threshold of 10, so ThresholdReached is true.
            sm.SetInjCnt(12);
            XmlElement summary = Xml(column.SmartColumnSummaryData);
            Assert.Equal("10", summary["InjectCountThreshold"].InnerText);
            Assert.Equal("true", summary["ThresholdReached"].InnerText);
            sm.SetSmartColumnUserComment("guard replaced");
            string comment;
            sm.GetSmartColumnUserComment(out comment);
            Assert.Equal("guard replaced", comment);
            Assert.Equal("guard replaced", Xml(sm.SmartColumnSampleSetAndCommentData)["UserComment"].InnerText);
            Assert.StartsWith("COL", Xml(sm.SmartColumnManufacturingData)["SerialNumber"].InnerText);
            // The manufacturing data file is checked only by its first two bytes.
            byte[] file = sm.ReadSmartColumnManufacturingDataFile();
            Assert.Equal((byte)'P', file[0]);
            Assert.Equal((byte)'K', file[1]);
        }

        private string Plates
        {
            // Plate files are kept in a Plates folder under the instruments directory from the
            // settings.
            get { return Path.Combine(AcquitySettings.InstrumentsDirectory, "Plates"); }
        }

        private void WritePlates(string setup)
        {
            Directory.CreateDirectory(Plates);
            File.WriteAllText(Path.Combine(Plates, "Current Plate Setup.xml"), setup);
            // The plate definition carries its own traversal value, so the tests can see it
            // replaced by the setup's traversal.
            File.WriteAllText(Path.Combine(Plates, "96 Well.Plate"),
                "<Plate><Position>9</Position><PlateDef><Referencing><PlateTraversal>Own</PlateTraversal></Referencing></PlateDef></Plate>");
        }

        [Fact]
        public void PlatesAndTheBedLayoutFollowThePlateSetup()
        {
            // The setup lists a real plate at position 1 and "(No Plate)" at position 2, and the
            // layout ends up with one plate.
            WritePlates("<PlateSetup PlateTraversal=\"HorizontalContinuous\"><Plate Position=\"1\" Name=\"96 Well\" /><Plate Position=\"2\" Name=\"(No Plate)\" /></PlateSetup>");
            sm.ReadPlateSetup();
            // Reading the setup writes a copy named after the module into the Plates folder.
            Assert.True(File.Exists(Path.Combine(Plates, sm.Name + " Plate Setup.xml")));
            XmlElement layout = Xml(sm.BedLayout);
            Assert.Equal("1", layout.SelectSingleNode("Plates/Plate/Position").InnerText);
            // The setup's traversal attribute replaces the definition's own value in the bed
            // layout.
            Assert.Equal("HorizontalContinuous", layout.SelectSingleNode("Plates/Plate/PlateDef/Referencing/PlateTraversal").InnerText);
            Assert.Single(layout.SelectNodes("Plates/Plate"));
            // The names array holds two entries: an empty first and then the one defined plate.
            Assert.Equal(new[] { "", "96 Well" }, sm.GetPlateNames());

            // Names for positions 1 and 3 give two plates in the layout.
            sm.SetPlateNames(new Dictionary<int, string> { { 1, "96 Well" }, { 3, "96 Well" } });
            Assert.Equal(2, Xml(sm.BedLayout).SelectNodes("Plates/Plate").Count);
            Assert.Equal("HorizontalContinuous", sm.PlateTraversal);
            // Setting the traversal property also rewrites the traversal inside the bed layout.
            sm.PlateTraversal = "VerticalDiscontinuous";
            Assert.Equal("VerticalDiscontinuous", sm.PlateTraversal);
            Assert.Equal("VerticalDiscontinuous", Xml(sm.BedLayout).SelectSingleNode("Plates/Plate/PlateDef/Referencing/PlateTraversal").InnerText);
        }

        [Fact]
        public void XmlCommandsAreCarriedOut()
        {
            // Commands are XML elements named after the operation, with arguments as child
            // elements.
            Assert.True(sm.DoCommand("<SetInjectValvePosition><InjectValvePosition>3</InjectValvePosition></SetInjectValvePosition>"));
            Assert.True(sm.DoCommand("<SetTrappingValvePositionDiagnostic><TrappingPosition>4</TrappingPosition></SetTrappingValvePositionDiagnostic>"));
            WaitForStatus("InjectValvePosition", "3");
            WaitForStatus("TrappingValvePosition", "4");
            Assert.True(sm.DoCommand("<SetTrappingValvePositionNonDiagnostic><TrappingOn>true</TrappingOn></SetTrappingValvePositionNonDiagnostic>"));
            WaitForStatus("TrappingValvePosition", "1");
            // SysPrep is accepted, and Reset ends the seal calibration started just before it.
            Assert.True(sm.DoCommand("<SysPrep/>"));
            sm.CalibrateSeal();
            Assert.True(sm.DoCommand("<Reset/>"));
            Assert.Equal("", sm.GetContext());
            // An unknown element, text that is not XML and null all return false rather than
            // throwing, as does the overload with an out result.
            Assert.False(sm.DoCommand("<StopPump/>"));
            Assert.False(sm.DoCommand("not xml"));
            Assert.False(sm.DoCommand(null));
            string result;
            Assert.False(sm.DoCommand("<Other/>", out result));
        }

        private string StartupSettings(float sampleTemperature, bool characterizeSeal)
        {
            // ToString yields the settings text that StoreSettings takes; wash time, purge cycles
            // and column temperature are fixed, and the other two vary per test.
            return new SMStartupParameters { washTime = 2, purgeCycles = 3, sampleTemperature = sampleTemperature, columnTemperature = 30, characterizeSeal = characterizeSeal }.ToString();
        }

        [Fact]
        public void TheStartupRunsAndAdvancesAtItsPrompt()
        {
            // The stored sample temperature 10 comes back formatted as "10.0".
            sm.StoreSettings(false, false, StartupSettings(10, true));
            XmlElement restored = Xml(sm.RestoreSettings(false, false));
            Assert.Equal("10.0", restored["SampleTemperature"].InnerText);
            ArrayList lines = new ArrayList();
            // Settings are wrapped in Method and Settings elements; the four lines come out in the
            // order asserted.
            sm.AppendMethodInfo(lines, "<Method><Settings>" + sm.RestoreSettings(false, false) + "</Settings></Method>", null);
            Assert.Equal(new object[] { "Wash with solvent for 2 min", "Purge solvent for 3 cycles", "Characterize the needle seal",
                "Sample temperature 10.0 °C, column temperature 30.0 °C" }, lines.ToArray());

            // AdvanceStartup returns false before the startup reaches its prompt.
            Assert.True(sm.RunStartup(false, false));
            Assert.False(sm.AdvanceStartup());
            // The startup pauses at the priming stage, with the setpoints applied and the three
            // purge cycles counted as primes.
            WaitFor(() => sm.StartupState == StState.Startup_Priming, 10000);
            Assert.Equal((int)RemoteCoreSM.Stage.Priming, sm.StartupStage);
            XmlElement status = Xml(sm.StatusXml);
            Assert.Equal("10", status["SampleTempSetpoint"].InnerText);
            Assert.Equal("30", status["ColumnTempSetpoint"].InnerText);
            Assert.Equal("3", Diagnostic("Primes"));

            // Advancing lets the startup run to Idle with stage Off, and the seal characterization
            // leaves results to read.
            Assert.True(sm.AdvanceStartup());
            WaitFor(() => sm.StartupState == StState.Idle && sm.StartupStage == (int)RemoteCoreSM.Stage.Off, 10000);
            string seal;
            Assert.True(sm.GetCalibrateSealResults(out seal));
        }

        [Fact]
        public void TheStartupCanBeInterrupted()
        {
            Assert.True(sm.RunStartup(false, false));
            WaitFor(() => sm.StartupState == StState.Startup, 10000);
            // The interrupt resets the state to None and the stage to Off at once; the context is
            // then polled until the running function ends.
            sm.InterruptStartup();
            Assert.Equal(StState.None, sm.StartupState);
            Assert.Equal((int)RemoteCoreSM.Stage.Off, sm.StartupStage);
            WaitFor(() => sm.GetContext() == "", 10000);
            // The interrupted startup's thread ends, so a new startup can run.
            WaitFor(() => sm.RunStartup(false, false), 10000);
        }

        [Fact]
        public void AStartupTheModuleRefusesEndsInterrupted()
        {
            // With a sample temperature of 50 the module raises an error.
            sm.StoreSettings(false, false, StartupSettings(50, false));
            Assert.True(sm.RunStartup(false, false));
            WaitFor(() => sm.IsError);
            // After the error clears, the startup ends in None rather than Idle, with stage Off.
            WaitFor(() => !sm.IsError && sm.StartupState == StState.None, 10000);
            Assert.Equal((int)RemoteCoreSM.Stage.Off, sm.StartupStage);
        }

        [Fact]
        public void ErrorPathsAreReportedNotThrown()
        {
            // A module that does not answer is off line.
            RemoteFTN absent = Start("SM#");
            // A module with no serial part is never found and is reported off line and
            // unavailable.
            WaitFor(() => absent.AutosamplerIcsStatus == "InstrStatus_NOTFOUND");
            Assert.False(absent.IsOnLine);
            Assert.False(absent.IsAvailable);

            // A failed driver call gives false: no result yet, or a module that is busy.
            string xml;
            // With no result yet, the getter returns false and leaves the out value null.
            Assert.False(sm.GetCalibrateSealResults(out xml));
            Assert.Null(xml);
            // While the seal calibration runs, starting another test returns false.
            Assert.True(sm.CalibrateSeal());
            Assert.False(sm.DynamicTestWashSyr());

            // Without a sample organizer its moves fail.
            Assert.Throws<COMException>(() => sm.MoveSampleOrganizerAxis((SampleOrganizerAxis)1, (SampleOrganizerSensor)1));

            // Method settings without a Startup section add no lines.
            ArrayList lines = new ArrayList();
            sm.AppendMethodInfo(lines, "<Method><Settings><Other /></Settings></Method>", null);
            Assert.Empty(lines);
        }

        [Fact]
        public void AbsentPlateFilesLeaveTheBedLayout()
        {
            // With no plate files, reading the setup leaves the layout unchanged and gives no
            // plate names.
            string before = sm.BedLayout;
            sm.ReadPlateSetup();
            Assert.Equal(before, sm.BedLayout);
            Assert.Equal(new string[0], sm.GetPlateNames());

            // An entry whose plate file does not exist is dropped, leaving only position 2 in the
            // layout.
            WritePlates("<PlateSetup><Plate Position=\"1\" Name=\"Missing\" /><Plate Position=\"2\" Name=\"96 Well\" /></PlateSetup>");
            sm.ReadPlateSetup();
            XmlNodeList plates = Xml(sm.BedLayout).SelectNodes("Plates/Plate/Position");
            Assert.Equal(1, plates.Count);
            Assert.Equal("2", plates[0].InnerText);
        }
    }
}
