// Stand-in for the sample manager driver (the COM class of the AltusA30SMServerLib type library,
// which can't be had here): a simulated sample manager. Setters store their value; the status and
// configuration documents are built from that state; a test, calibration or other function runs
// for a moment and then ends, leaving a result computed from the state. The texts of the status
// values are those of ICS\SampleManager.xml, shipped beside it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;
using INSTRUMENTIFCLib;

namespace AltusA30SMServerLib
{
    /// <summary>
    /// A simulated sample manager with its column heater, sample cooler, optional sample
    /// organizer and smart column.
    /// </summary>
    public class SMServerClassClass : SMServerClass, IA30SMDiagnostics, IElevatorDiagnostics, INanoSM, IInstrument2, IConsoleSupport, IAutoSampler
    {
        /// <summary>
        /// How long a function (a test, a calibration, a prime, the startup) runs, in milliseconds.
        /// </summary>
        public const int FunctionTime = 500;

        private const string Idle = "Idle", Running = "Running", Error = "Error";
        private const string Firmware = "1.20", Checksum = "5C3E";
        private const int Shelves = 21;
        private const float Ambient = 25.0f;
        private const float MinColumnTemp = 20.0f, MaxColumnTemp = 90.0f, MinSampleTemp = 4.0f, MaxSampleTemp = 40.0f;

        private string id;
        private string serialNumber = "";
        private string exclusiveOwner = null;
        private string state = Idle;
        private string function = "";
        private string errorText = "";
        private Timer functionTimer;
        private Dictionary<string, string> results = new Dictionary<string, string>();

        private bool columnOn, sampleOn;
        private float columnSetpoint, sampleSetpoint, organizerSetpoint = Ambient;
        private int preheater;
        private bool spotLight, chamberLight, bosPump;
        private Dictionary<int, bool> switches = new Dictionary<int, bool>();
        private DateTime visualIDUntil = DateTime.MinValue;

        private int injectValve, sampleSyringeValve, trappingValve;
        private Dictionary<int, bool> valves = new Dictionary<int, bool>();
        private Dictionary<string, int> motorSteps = new Dictionary<string, int>();
        private bool motorsEnabled = true;
        private int xLocation, zPrimeLocation, needlePosition, trayPosition;
        private float jogX, jogY, jogZ;

        private float needleSize = 15.0f, loopSize = 10.0f;
        private int needleType, syringeSize = 250;
        private int injectionCount, injectionThreshold = 30000;
        private int sampleSyringeStrokes, washSyringeStrokes, needleInjections;
        private int primes;
        private float washTime;
        private bool columnLeakEnabled = true, sampleLeakEnabled = true;
        private bool warnOnMissingVial, requireEcord;
        private uint clockTime;

        private string organizerSerial = "", organizerAddress = "";
        private bool[] shelfHasPlate = new bool[Shelves + 1];
        private int plateInSampleManager;
        private Dictionary<int, int> organizerAxes = new Dictionary<int, int>();
        private float organizerZ;
        private int plateTransfers;
        private bool plateSensor, plateLatch, dumpValve, shelfCheckDisabled;

        private int columnThreshold = 1000;
        private string columnComment = "";
        private string columnPartNumber = "C18-2.1x50";
        private string bedLayout = "<BedLayout><Plates /></BedLayout>";
        private string weakWashName = "Water", strongWashName = "Methanol";
        private DateTime poweredOn = DateTime.Now;
        private int chamberTempChanges, columnTempChanges;
        private int tAxisMoves, rAxisMoves, zAxisMoves, zpAxisMoves;

        public SMServerClassClass()
        {
            for (int shelf = 1; shelf <= Shelves; shelf++)
                shelfHasPlate[shelf] = true;
        }

        private static COMException Failure(string message)
        {
            return new COMException(message, unchecked((int)0x80004005));
        }

        private static string Text(object value)
        {
            if (value is bool)
                return (bool)value ? "true" : "false";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A document of one root element with the given child elements (name, value, name, value, ...).
        /// </summary>
        private static string Document(string root, params object[] children)
        {
            StringBuilder xml = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement(root);
                for (int i = 0; i + 1 < children.Length; i += 2)
                    w.WriteElementString((string)children[i], Text(children[i + 1]));
                w.WriteEndElement();
            }
            return xml.ToString();
        }

        #region Functions

        /// <summary>
        /// Starts a function; it ends after FunctionTime and leaves its result, when it has one,
        /// under its name.
        /// </summary>
        private void Run(string name, Func<string> result)
        {
            lock (this)
            {
                if (state == Running)
                    throw Failure("The sample manager is busy: " + function);
                if (state == Error)
                    throw Failure("The sample manager is in error: " + errorText);
                state = Running;
                function = name;
                results.Remove(name);
                functionTimer = new Timer(delegate { End(name, result); }, null, FunctionTime, Timeout.Infinite);
            }
        }

        private void End(string name, Func<string> result)
        {
            lock (this)
            {
                if (state != Running || function != name)
                    return;
                if (result != null)
                    results[name] = result();
                state = Idle;
                function = "";
            }
        }

        private string Result(string name)
        {
            lock (this)
            {
                string xml;
                if (!results.TryGetValue(name, out xml))
                    throw Failure("No result of " + name);
                return xml;
            }
        }

        private static float Leak(int wear, float perUse)
        {
            return (float)Math.Round(0.05f + wear * perUse, 3);
        }

        private string SyringeTest(string name, int strokes, float limit)
        {
            float leak = Leak(strokes, 0.01f);
            return Document(name, "Strokes", strokes, "LeakRate", leak, "Limit", limit, "Passed", leak <= limit);
        }

        private string SealTest(string name)
        {
            float leak = Leak(needleInjections, 0.0001f);
            return Document(name, "Injections", needleInjections, "LeakRate", leak, "Limit", 1.0f, "Passed", leak <= 1.0f);
        }

        private string HeaterCoolerCheck(string name)
        {
            float reached = sampleOn ? sampleSetpoint : Ambient;
            return Document(name, "SampleSetpoint", sampleOn ? sampleSetpoint : 0.0f, "SampleTemperature", reached,
                "ColumnSetpoint", columnOn ? columnSetpoint : 0.0f, "ColumnTemperature", columnOn ? columnSetpoint : Ambient, "Passed", true);
        }

        private string SealCalibration()
        {
            float distance = (float)Math.Round(2.0f + needleInjections * 0.00001f, 4);
            return Document("CalibrateSealResults", "Injections", needleInjections, "SealVolume", Math.Round(0.5f + needleInjections * 0.00001f, 4),
                "SyringeSize", syringeSize, "Passed", true, "PassCalSeal", distance < 3.0f, "SealConstant_NperMM", Math.Round(12.5f - needleInjections * 0.0001f, 3),
                "DistanceToSeal_MM", distance, "FootOffset_MM", Math.Round(distance - 1.9f, 4));
        }

        public string GetContext()
        {
            lock (this)
                return function;
        }

        public void PrimeSystem(int numberOfPrimes, sbyte sampleSyringeOnly)
        {
            Run("Prime", null);
            primes += numberOfPrimes;
            sampleSyringeStrokes += numberOfPrimes;
            if (sampleSyringeOnly == 0)
                washSyringeStrokes += numberOfPrimes;
        }

        public void PrimeSystemDI(float cycles, float time)
        {
            Run("Prime", null);
            primes += (int)cycles;
            sampleSyringeStrokes += (int)cycles;
            washTime += time;
        }

        public void WashNeedle(float strongWashVolUl, float weakWashVolUl)
        {
            Run("Wash", null);
            washSyringeStrokes++;
            washTime += (strongWashVolUl + weakWashVolUl) / 1000.0f;
        }

        public void WashNeedleDI(float washTime)
        {
            Run("Wash", null);
            washSyringeStrokes++;
            this.washTime += washTime;
        }

        /// <summary>
        /// Runs a diagnostic document: only Startup, whose optional WashTime, PurgeCycles,
        /// ColumnTemperature and SampleTemperature it applies, or whose CharacterizeSeal
        /// calibrates the seal. A setpoint out of range puts the module in error.
        /// </summary>
        public void RunDiagnostics(string xml)
        {
            XmlDocument doc = new XmlDocument() { XmlResolver = null };
            doc.LoadXml(xml);
            XmlElement root = doc.DocumentElement;
            if (root.Name != "Startup")
                throw Failure("Unknown diagnostic " + root.Name);
            if (root["CharacterizeSeal"] != null)
            {
                Run("CalibrateSeal", SealCalibration);
                return;
            }
            lock (this)
            {
                float column = Value(root, "ColumnTemperature", 0), sample = Value(root, "SampleTemperature", 0);
                if ((column != 0 && (column < MinColumnTemp || column > MaxColumnTemp)) || (sample != 0 && (sample < MinSampleTemp || sample > MaxSampleTemp)))
                {
                    state = Error;
                    errorText = "Startup temperature out of range";
                    return;
                }
                if (root["ColumnTemperature"] != null)
                    SetColumn(column != 0, column);
                SetSample(sample != 0, sample);
            }
            Run("Startup", null);
            washTime += Value(root, "WashTime", 0);
            primes += (int)Value(root, "PurgeCycles", 0);
        }

        private static float Value(XmlElement root, string name, float defaultValue)
        {
            XmlElement element = root[name];
            return element == null ? defaultValue : Convert.ToSingle(element.InnerText, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Command 1 (set valve) opens (state 1) or closes (0) the valve numbered by valveToken.
        /// </summary>
        public void DiagCommand(uint diagCommandToken, float valveToken, int valveState, int reserved1, string reserved2)
        {
            if (diagCommandToken != 1)
                throw Failure("Unknown diagnostic command " + diagCommandToken);
            lock (this)
                valves[(int)valveToken] = valveState != 0;
        }

        #endregion

        #region Temperatures, lights, switches

        public void SetColumnTemp(sbyte on, float temp)
        {
            if (on != 0 && (temp < MinColumnTemp || temp > MaxColumnTemp))
                throw Failure("Column temperature out of range");
            lock (this)
                SetColumn(on != 0, on != 0 ? temp : 0.0f);
        }

        public void SetSampleTemp(sbyte on, float temp)
        {
            if (on != 0 && (temp < MinSampleTemp || temp > MaxSampleTemp))
                throw Failure("Sample temperature out of range");
            lock (this)
                SetSample(on != 0, on != 0 ? temp : 0.0f);
        }

        /// <summary>
        /// Sets the column heater, counting a change of its state or set point.
        /// </summary>
        private void SetColumn(bool on, float setpoint)
        {
            if (on != columnOn || setpoint != columnSetpoint)
                columnTempChanges++;
            columnOn = on;
            columnSetpoint = setpoint;
        }

        /// <summary>
        /// Sets the sample chamber's heater/cooler, counting a change of its state or set point.
        /// </summary>
        private void SetSample(bool on, float setpoint)
        {
            if (on != sampleOn || setpoint != sampleSetpoint)
                chamberTempChanges++;
            sampleOn = on;
            sampleSetpoint = setpoint;
        }

        public void SetPreheater(int setting)
        {
            preheater = setting;
        }

        public void Defrost(sbyte sampleManager, sbyte elevator, float defrostTime)
        {
            if (elevator != 0 && organizerSerial.Length == 0)
                throw Failure("No sample organizer");
            Run("Defrost", null);
        }

        public void SetSpotLight(sbyte on)
        {
            spotLight = on != 0;
        }

        public void SetChamberLight(sbyte on)
        {
            chamberLight = on != 0;
        }

        public void SetBothLights(sbyte on)
        {
            spotLight = chamberLight = on != 0;
        }

        public void TurnLightOn(sbyte on)
        {
            chamberLight = on != 0;
        }

        public void SetBOSPump(sbyte on)
        {
            bosPump = on != 0;
        }

        public void SetSwitchState(int sw, sbyte on)
        {
            lock (this)
                switches[sw] = on != 0;
        }

        public void VisualID(int seconds)
        {
            visualIDUntil = DateTime.Now.AddSeconds(seconds);
        }

        #endregion

        #region Valves and motion

        public void SetInjectValvePosition(int position)
        {
            injectValve = position;
        }

        public void ParkInjectValve()
        {
            injectValve = 0;
        }

        public void SetSampleSyringeValvePosition(int position)
        {
            sampleSyringeValve = position;
        }

        public void SetTrappingValvePosition(sbyte diagnostic, int position)
        {
            trappingValve = position;
        }

        /// <summary>
        /// Steps a motor one step counter-clockwise (0) or clockwise (1).
        /// </summary>
        private void Step(string motor, int direction)
        {
            lock (this)
            {
                int steps;
                motorSteps.TryGetValue(motor, out steps);
                motorSteps[motor] = steps + (direction == 0 ? -1 : 1);
                motorsEnabled = true;
            }
        }

        public void ShutterMotorMoveDiag(int location)
        {
            Step("ShutterMotor", location);
        }

        public void ShuttleMotorMoveDiag(int location)
        {
            Step("ShuttleMotor", location);
        }

        public void SampSyrMotorMoveDiag(int location)
        {
            Step("SampleSyringeMotor", location);
        }

        public void WashSyrMotorMoveDiag(int location)
        {
            Step("WashSyringeMotor", location);
        }

        public void YMoveDiag(int location)
        {
            Step("YMotor", location);
        }

        public void ZMoveDiag(int location)
        {
            Step("ZMotor", location);
            zAxisMoves++;
        }

        public void XMoveDiag(int location)
        {
            xLocation = location;
            motorsEnabled = true;
            rAxisMoves++;
        }

        public void ZPrimeMoveDiag(int location)
        {
            zPrimeLocation = location;
            motorsEnabled = true;
            zpAxisMoves++;
        }

        public void SetNeedlePosition(int position)
        {
            needlePosition = position;
        }

        public void SetTrayPosition(int degrees)
        {
            trayPosition = ((degrees % 360) + 360) % 360;
            tAxisMoves++;
        }

        public void DisableMotors()
        {
            motorsEnabled = false;
        }

        #endregion

        #region Calibrations and tests

        public void StartXYCalibration()
        {
            lock (this)
                jogX = jogY = 0;
        }

        /// <summary>
        /// Jogs the needle along axis 0 (X) or any other (Y) during the XY calibration.
        /// </summary>
        public void JogForCalibrateXY(int axis, float mmToMove)
        {
            lock (this)
            {
                if (axis == 0)
                    jogX += mmToMove;
                else
                    jogY += mmToMove;
            }
        }

        public void CalibrateXY()
        {
            Run("CalibrateXY", () => Document("CalibrateXYZpResults", "XOffset", jogX, "YOffset", jogY, "ZPrimeLocation", zPrimeLocation));
        }

        public void GetCalibrateXYZpResults(out string resultsXml)
        {
            resultsXml = Result("CalibrateXY");
        }

        public void StartZCalibration()
        {
            lock (this)
                jogZ = 0;
        }

        public void JogForCalibrateZ(float mmToMove)
        {
            lock (this)
                jogZ += mmToMove;
        }

        public void CalibrateZ()
        {
            Run("CalibrateZ", () => Document("CalibrateZResults", "ZOffset", jogZ, "NeedleType", needleType));
        }

        public void GetCalibrateZResults(out string resultsXml)
        {
            resultsXml = Result("CalibrateZ");
        }

        public void CalibrateTray(int stepNumber)
        {
            Run("CalibrateTray", () => Document("CalibrateTrayResults", "Step", stepNumber, "TrayPosition", trayPosition));
        }

        public void GetCalibrateTrayResults(out string resultsXml)
        {
            resultsXml = Result("CalibrateTray");
        }

        public void CalibrateSystemVol(int numRepeats)
        {
            Run("CalibrateSystemVol", () => Document("CalibrateSystemVolTestResults", "Repeats", numRepeats, "LoopSize", loopSize,
                "NeedleSize", needleSize, "SystemVolume", loopSize + needleSize));
        }

        public void GetCalibrateSystemVolTestResults(out string resultsXml)
        {
            resultsXml = Result("CalibrateSystemVol");
        }

        public void CalibrateAirSensorVol()
        {
            Run("CalibrateAirSensorVol", () => Document("CalibrateAirSensorVolResults", "SyringeSize", syringeSize, "AirSensorVolume", syringeSize / 50.0f));
        }

        public void GetCalibrateAirSensorVolResults(out string resultsXml)
        {
            resultsXml = Result("CalibrateAirSensorVol");
        }

        public void CalibrateSeal()
        {
            Run("CalibrateSeal", SealCalibration);
        }

        public void GetCalibrateSealResults(out string resultsXml)
        {
            resultsXml = Result("CalibrateSeal");
        }

        public void SampleManagerCharacterization()
        {
            Run("Characterization", () => Document("SampleManagerCharacterizationResults", "LoopSize", loopSize, "NeedleSize", needleSize,
                "NeedleType", needleType, "SyringeSize", syringeSize));
        }

        public void GetSampleManagerCharacterizationResults(out string resultsXml)
        {
            resultsXml = Result("Characterization");
        }

        public void StaticTestSampleSyr()
        {
            Run("StaticTestSampleSyr", () => SyringeTest("StaticTestSampleSyrResults", sampleSyringeStrokes, 1.0f));
        }

        public void GetStaticTestSampleSyrResults(out string resultsXml)
        {
            resultsXml = Result("StaticTestSampleSyr");
        }

        public void StaticTestWashSyr()
        {
            Run("StaticTestWashSyr", () => SyringeTest("StaticTestWashSyrResults", washSyringeStrokes, 1.0f));
        }

        public void GetStaticTestWashSyrResults(out string resultsXml)
        {
            resultsXml = Result("StaticTestWashSyr");
        }

        public void DynamicTestSampleSyr()
        {
            Run("DynamicTestSampleSyr", () => SyringeTest("DynamicTestSampleSyrResults", sampleSyringeStrokes, 2.0f));
        }

        public void GetDynamicTestSampleSyrResults(out string resultsXml)
        {
            resultsXml = Result("DynamicTestSampleSyr");
        }

        public void DynamicTestWashSyr()
        {
            Run("DynamicTestWashSyr", () => SyringeTest("DynamicTestWashSyrResults", washSyringeStrokes, 2.0f));
        }

        public void GetDynamicTestWashSyrResults(out string resultsXml)
        {
            resultsXml = Result("DynamicTestWashSyr");
        }

        public void TestNeedleSeal()
        {
            Run("TestNeedleSeal", () => SealTest("TestNeedleSealResults"));
        }

        public void GetTestNeedleSealResults(out string resultsXml)
        {
            resultsXml = Result("TestNeedleSeal");
        }

        public void TestStaticNeedleSeal()
        {
            Run("TestStaticNeedleSeal", () => SealTest("TestStaticNeedleSealResults"));
        }

        public void GetTestStaticNeedleSealResults(out string resultsXml)
        {
            resultsXml = Result("TestStaticNeedleSeal");
        }

        public void NeedleSealReadinessTest()
        {
            Run("NeedleSealReadiness", () => SealTest("NeedleSealReadinessResults"));
        }

        public void GetNeedleSealReadinessResults(out string resultsXml)
        {
            resultsXml = Result("NeedleSealReadiness");
        }

        /// <summary>
        /// The back-pressure regulator holds pressure only while the pressure assist valve (1) is open.
        /// </summary>
        public void TestBackPressReg()
        {
            Run("TestBackPressReg", delegate
            {
                bool assist;
                valves.TryGetValue(1, out assist);
                return Document("TestBackPressRegResults", "PressureAssist", assist, "Pressure", assist ? 30.0f : 0.0f, "Passed", assist);
            });
        }

        public void GetTestBackPressRegResults(out string resultsXml)
        {
            resultsXml = Result("TestBackPressReg");
        }

        public void HeaterCoolerUserCheck()
        {
            Run("HeaterCoolerUserCheck", () => HeaterCoolerCheck("HeaterCoolerUserCheckResults"));
        }

        public void GetHeaterCoolerUserCheckResults(out string resultsXml)
        {
            resultsXml = Result("HeaterCoolerUserCheck");
        }

        public void HeaterCoolerServDiagTest()
        {
            Run("HeaterCoolerServDiagTest", () => HeaterCoolerCheck("HeaterCoolerServDiagTestResults"));
        }

        public void GetHeaterCoolerServDiagTestResults(out string resultsXml)
        {
            resultsXml = Result("HeaterCoolerServDiagTest");
        }

        /// <summary>
        /// The module's usage counters and consumables.
        /// </summary>
        public void GetDiagnosticData(out string resultsXml)
        {
            // The firmware's diagnostic text: "key: value" lines, a section header standing alone.
            lock (this)
            {
                int minutes = (int)(DateTime.Now - poweredOn).TotalMinutes;
                string[] lines = {
                    "SM sn: " + serialNumber, "Version: " + Firmware + " CS: " + Checksum, "Total on mins.: " + minutes, "Power cycles: 1", "Cur on mins: " + minutes,
                    "Injections: " + injectionCount, "Run cnt. threshold: " + injectionThreshold, "Wash solvent: " + washSyringeStrokes,
                    "Inject valve: " + 2 * injectionCount, "Sample valve: " + sampleSyringeStrokes,
                    "T-axis: " + tAxisMoves + " re-home: 0", "R-axis: " + rAxisMoves, "Z-axis: " + zAxisMoves, "Zp-axis: " + zpAxisMoves,
                    "Chamber temp:", "Changes: " + chamberTempChanges, "Column temp:", "Changes: " + columnTempChanges,
                    "Sample syringe:", "Lost steps checks: " + sampleSyringeStrokes, "Times lost steps: 0",
                    "Column leak det:", "Leak count: 0", "Is supported: " + (columnLeakEnabled ? "Yes" : "No"),
                    "Sample leak det:", "Leak count: 0", "Is supported: " + (sampleLeakEnabled ? "Yes" : "No"),
                    "Needle injections: " + needleInjections, "Sample syringe strokes: " + sampleSyringeStrokes,
                    "Wash syringe strokes: " + washSyringeStrokes, "Primes: " + primes, "Wash time: " + Text(washTime),
                    "Needle size: " + Text(needleSize), "Needle type: " + needleType, "Loop size: " + Text(loopSize), "Sample syringe size: " + syringeSize };
                resultsXml = string.Join("\r\n", lines);
            }
        }

        private void CalibrateLeakDetectors(bool column, bool sample)
        {
            Run("LeakDetectorCalib", () => Document("LeakDetectorCalibResults",
                "ColumnLeakDetector", column ? (columnLeakEnabled ? "Calibrated" : "Disabled") : "Unchanged",
                "SampleLeakDetector", sample ? (sampleLeakEnabled ? "Calibrated" : "Disabled") : "Unchanged"));
        }

        public void CalibrateColLeakDetector()
        {
            CalibrateLeakDetectors(true, false);
        }

        public void CalibrateSampManLeakDetector()
        {
            CalibrateLeakDetectors(false, true);
        }

        public void CalibrateBothLeakDetectors()
        {
            CalibrateLeakDetectors(true, true);
        }

        public void GetLeakDetectorCalibResults(out string resultsXml)
        {
            resultsXml = Result("LeakDetectorCalib");
        }

        public void EnableColumnLeakDetector(sbyte enable)
        {
            columnLeakEnabled = enable != 0;
        }

        public void EnableSampManLeakDetector(sbyte enable)
        {
            sampleLeakEnabled = enable != 0;
        }

        public void EnableBothLeakDetectors(sbyte enable)
        {
            columnLeakEnabled = sampleLeakEnabled = enable != 0;
        }

        public void SetLeakDetectConfig(sbyte enable, int index)
        {
            if (index == 0)
                columnLeakEnabled = enable != 0;
            else
                sampleLeakEnabled = enable != 0;
        }

        #endregion

        #region Consumables and housekeeping

        public void ChangeNeedle()
        {
            needleInjections = 0;
        }

        public void ChangeSeal()
        {
            needleInjections = 0;
        }

        public void ChangeSampleSyringe()
        {
            sampleSyringeStrokes = 0;
        }

        public void ChangeWashSyringe()
        {
            washSyringeStrokes = 0;
        }

        public void SetNeedleSize(float sizeMicroL)
        {
            if (sizeMicroL <= 0)
                throw Failure("Needle size must be positive");
            needleSize = sizeMicroL;
        }

        public void SetNeedleType(int type)
        {
            needleType = type;
        }

        public void SetLoopSize(float sizeMicroL)
        {
            if (sizeMicroL <= 0)
                throw Failure("Loop size must be positive");
            loopSize = sizeMicroL;
        }

        public void SetSampSyrSize(int size)
        {
            if (size <= 0)
                throw Failure("Syringe size must be positive");
            syringeSize = size;
        }

        /// <summary>
        /// Sets the injection counter; the injections since it was last set wear the needle seal.
        /// </summary>
        public void SetInjCnt(int count)
        {
            lock (this)
            {
                needleInjections += Math.Max(count - injectionCount, 0);
                injectionCount = count;
            }
        }

        public void SetInjCntThreshold(int threshold)
        {
            injectionThreshold = threshold;
        }

        /// <summary>
        /// Ends any running function and clears an error.
        /// </summary>
        public void ResetInstrument()
        {
            lock (this)
            {
                state = Idle;
                function = "";
                errorText = "";
            }
        }

        /// <summary>
        /// Clears the usage counters kept in non-volatile memory.
        /// </summary>
        public void ResetNVRam()
        {
            lock (this)
                injectionCount = needleInjections = sampleSyringeStrokes = washSyringeStrokes = primes = chamberTempChanges =
                    columnTempChanges = tAxisMoves = rAxisMoves = zAxisMoves = zpAxisMoves = 0;
        }

        public void SetSerialNumber(string serialNumber)
        {
            this.serialNumber = serialNumber;
        }

        public void SetClockTime(uint time)
        {
            clockTime = time;
        }

        public void WarnOnMissingVial(sbyte on)
        {
            warnOnMissingVial = on != 0;
        }

        public void RequireEcord(sbyte on)
        {
            requireEcord = on != 0;
        }

        #endregion

        #region Smart column

        public void SCReadData(int dataType, out string xmlData)
        {
            lock (this)
            {
                switch (dataType)
                {
                    case 1:
                        xmlData = Document("ManufacturingData", "ColumnName", ColumnName, "SerialNumber", ColumnSerialNumber, "PartNumber", columnPartNumber);
                        break;
                    case 2:
                        xmlData = Document("SummaryData", "TotalInjections", injectionCount, "InjectCountThreshold", columnThreshold,
                            "ThresholdReached", injectionCount >= columnThreshold, "TotalQueues", ColumnSampleSets);
                        break;
                    case 3:
                        xmlData = Document("SampleSetAndCommentData", "UserComment", columnComment);
                        break;
                    default:
                        throw Failure("Unknown smart column data " + dataType);
                }
            }
        }

        /// <summary>
        /// The name of the column fitted.
        /// </summary>
        public string ColumnName { get; set; } = "C18 2.1x50mm";

        /// <summary>
        /// The serial number of the column fitted.
        /// </summary>
        private string ColumnSerialNumber
        {
            get { return "COL" + serialNumber; }
        }

        /// <summary>
        /// Sample sets run on the column; the simulated module runs none itself.
        /// </summary>
        public int ColumnSampleSets { get; set; }

        /// <summary>
        /// Writes the column's manufacturing file: a zip of its manufacturing data and of its and
        /// its batch's QC reports.
        /// </summary>
        public void SCReadFile(string path)
        {
            string data;
            SCReadData(1, out data);
            using (FileStream file = new FileStream(path, FileMode.Create))
            using (ZipArchive zip = new ZipArchive(file, ZipArchiveMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("Manufacturing.xml").Open()))
                    writer.Write(data);
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("column.html").Open()))
                    writer.Write("<html><body><h1>{0}</h1><p>Serial number {1}</p></body></html>", SecurityElement.Escape(ColumnName), SecurityElement.Escape(ColumnSerialNumber));
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("batch.html").Open()))
                    writer.Write("<html><body><h1>Batch of {0}</h1></body></html>", SecurityElement.Escape(columnPartNumber));
            }
        }

        public void SCSetInjCntThreshold(int injections)
        {
            columnThreshold = injections;
        }

        public void SCSetUserComment(string comment)
        {
            columnComment = comment;
        }

        public void SCGetUserComment(out string comment)
        {
            comment = columnComment;
        }

        #endregion

        #region Sample organizer

        private void CheckOrganizer()
        {
            if (organizerSerial.Length == 0)
                throw Failure("No sample organizer");
        }

        public void SetSampleOrganizerID(string serialNumber, string ipAddress)
        {
            organizerSerial = serialNumber;
            organizerAddress = ipAddress;
        }

        public void GetSampleOrganizerID(out string serialNumber, out string ipAddress)
        {
            serialNumber = organizerSerial;
            ipAddress = organizerAddress;
        }

        public void ConfigureSampleOrganizer()
        {
            CheckOrganizer();
            Run("ConfigureSampleOrganizer", null);
        }

        public void GetSampleOrganizerPlate(int shelf)
        {
            CheckOrganizer();
            lock (this)
            {
                if (shelf < 1 || shelf > Shelves || !shelfHasPlate[shelf])
                    throw Failure("No plate on shelf " + shelf);
                if (plateInSampleManager != 0)
                    throw Failure("The sample manager holds the plate of shelf " + plateInSampleManager);
                shelfHasPlate[shelf] = false;
                plateInSampleManager = shelf;
            }
        }

        public void PutSampleOrganizerPlate(sbyte returnPlate)
        {
            CheckOrganizer();
            lock (this)
            {
                if (plateInSampleManager == 0)
                    throw Failure("The sample manager holds no plate");
                shelfHasPlate[plateInSampleManager] = true;
                plateInSampleManager = 0;
            }
        }

        public void SetSampleOrganizerTemperature(float temperature)
        {
            CheckOrganizer();
            organizerSetpoint = temperature;
        }

        public void MoveSampleOrganizerAxis(int axis, int sensor)
        {
            CheckOrganizer();
            lock (this)
                organizerAxes[axis] = sensor;
        }

        public void MoveSampleOrganizerZAxis(int sensor, float millimeters)
        {
            CheckOrganizer();
            organizerZ = millimeters;
        }

        public void GetSampleOrganizerConfiguration(out string configurationXml)
        {
            CheckOrganizer();
            configurationXml = Document("SampleOrganizerConfiguration", "SerialNumber", organizerSerial, "Address", organizerAddress,
                "Shelves", Shelves, "Temperature", organizerSetpoint, "ShelfCheckDisabled", shelfCheckDisabled);
        }

        public void GetSampleOrganizerPlateStatus(out string plateStatusXml)
        {
            CheckOrganizer();
            StringBuilder xml = new StringBuilder("<PlateStatus>");
            lock (this)
            {
                for (int shelf = 1; shelf <= Shelves; shelf++)
                    xml.AppendFormat("<Shelf Number=\"{0}\" Plate=\"{1}\" />", shelf, Text(shelfHasPlate[shelf]));
                xml.AppendFormat("<SampleManager Plate=\"{0}\" />", plateInSampleManager);
            }
            plateStatusXml = xml.Append("</PlateStatus>").ToString();
        }

        public void ScanSampleOrganizer(sbyte validate)
        {
            CheckOrganizer();
            Run("ScanSampleOrganizer", null);
        }

        public void SetSampleOrganizerSerialNumber(string serialNumber)
        {
            CheckOrganizer();
            organizerSerial = serialNumber;
        }

        public void ResetSONVRam()
        {
            CheckOrganizer();
            plateTransfers = 0;
            organizerSetpoint = Ambient;
        }

        public void SOPlateTransfer(int cycles)
        {
            CheckOrganizer();
            Run("SOPlateTransfer", null);
            plateTransfers += cycles;
        }

        public void SOPlateSensor(sbyte on)
        {
            CheckOrganizer();
            plateSensor = on != 0;
        }

        public void SOSetPlateLatch(sbyte on)
        {
            CheckOrganizer();
            plateLatch = on != 0;
        }

        public void SOSetDumpValve(sbyte on)
        {
            CheckOrganizer();
            dumpValve = on != 0;
        }

        public void SODisableShelfCheck(sbyte on)
        {
            CheckOrganizer();
            shelfCheckDisabled = on != 0;
        }

        #endregion

        #region IInstrument, IConsoleSupport, IAutoSampler

        /// <summary>
        /// Binds the driver to the sample manager with this id ("SM#serial") and registers it
        /// in Instruments; an id without a serial number names no module.
        /// </summary>
        public void Identify(string id, int timeout)
        {
            this.id = id;
            int hash = id.IndexOf('#');
            serialNumber = hash < 0 ? "" : id.Substring(hash + 1);
            if (serialNumber.Length > 0)
                Instruments.Register(id, this);
        }

        public void RequestExclusive(string requester, out sbyte granted)
        {
            lock (this)
            {
                if (exclusiveOwner == null || exclusiveOwner == requester)
                    exclusiveOwner = requester;
                granted = (sbyte)(exclusiveOwner == requester ? 1 : 0);
            }
        }

        public void ReleaseExclusive()
        {
            exclusiveOwner = null;
        }

        /// <summary>
        /// The configuration document, packed two 8-bit characters to a 16-bit character as the
        /// driver hands it over.
        /// </summary>
        public void GetConfiguration(out string configuration)
        {
            string xml = Document("SampleManagerConfiguration", "SerialNumber", serialNumber, "FirmwareVersion", Firmware,
                "ProductID", "CPSMDI_5", "ColumnHeater", true, "MinColumnHeaterTemp", MinColumnTemp, "MaxColumnHeaterTemp", MaxColumnTemp,
                "HasPreheater", true, "SampleHeaterCooler", true, "Elevator", organizerSerial.Length > 0, "Trizaic", false);
            if (xml.Length % 2 != 0)
                xml += " ";
            StringBuilder packed = new StringBuilder();
            for (int i = 0; i < xml.Length; i += 2)
                packed.Append((char)(xml[i] | (xml[i + 1] << 8)));
            configuration = packed.ToString();
        }

        public void GetConfigurationDetail(out string configuration)
        {
            GetConfiguration(out configuration);
        }

        public void GetStatusDetail(out _InstrStatus status, out sbyte state, out string statusDetail)
        {
            lock (this)
            {
                status = this.state == Running ? _InstrStatus.InstrStatus_RUNNING :
                    this.state == Error ? _InstrStatus.InstrStatus_FAULT : _InstrStatus.InstrStatus_IDLE;
                state = (sbyte)status;
                StringBuilder xml = new StringBuilder(Document("SampleManagerStatus",
                    "State", this.state, "Function", function, "ErrorText", errorText, "IsExclusive", exclusiveOwner != null,
                    "ColumnTempState", columnOn ? "On" : "Off", "ColumnTempSetpoint", columnSetpoint, "ColumnTemperature", columnOn ? columnSetpoint : Ambient,
                    "SampleTempState", sampleOn ? "On" : "Off", "SampleTempSetpoint", sampleSetpoint, "SampleTemperature", sampleOn ? sampleSetpoint : Ambient,
                    "SampleOrganizerTemperature", organizerSerial.Length > 0 ? organizerSetpoint : 0.0f, "Preheater", preheater,
                    "SpotLight", spotLight, "ChamberLight", chamberLight, "BOSPump", bosPump, "VisualID", DateTime.Now < visualIDUntil,
                    "InjectValvePosition", injectValve, "SampleSyringeValvePosition", sampleSyringeValve, "TrappingValvePosition", trappingValve,
                    "PressureAssistValve", Valve(1), "StrongWashValve", Valve(2), "WeakWashValve", Valve(3), "WashSelectValve", Valve(4),
                    "MotorsEnabled", motorsEnabled, "XLocation", xLocation, "ZPrimeLocation", zPrimeLocation,
                    "NeedlePosition", needlePosition, "TrayPosition", trayPosition,
                    "NeedleSize", needleSize, "NeedleType", needleType, "LoopSize", loopSize, "SampleSyringeSize", syringeSize,
                    "InjectionCount", injectionCount,
                    "ColLeakDetectState", "No Leak", "SampleLeakDetectState", "No Leak",
                    "ColLeakDetectConfig", columnLeakEnabled ? "Enabled" : "Disabled", "SampleLeakDetectConfig", sampleLeakEnabled ? "Enabled" : "Disabled",
                    "WarnOnMissingVial", warnOnMissingVial, "RequireEcord", requireEcord, "ClockTime", clockTime,
                    "PlateInSampleManager", plateInSampleManager, "PlateSensor", plateSensor, "PlateLatch", plateLatch, "DumpValve", dumpValve,
                    "PlateTransfers", plateTransfers, "SampleOrganizerZ", organizerZ,
                    "FunctionTextID", this.state == Running ? "In progress" : "", "LedState", this.state == Error ? "Error" : "On",
                    "RunCounter", injectionCount, "RunCounterThreshold", injectionThreshold,
                    "ColumnTemperatureDegC", columnOn ? columnSetpoint : Ambient, "ColumnTempSetPointDegC", columnSetpoint,
                    "SampleTemperatureDegC", sampleOn ? sampleSetpoint : Ambient, "SampleTempSetPointDegC", sampleSetpoint,
                    "WeakWashName", weakWashName, "StrongWashName", strongWashName, "LoopSizeUl", loopSize,
                    "IsPreHeaterPresent", true, "ColumnPreheaterTemperatureDegC", preheater != 0 && columnOn ? columnSetpoint : Ambient,
                    "AmbientTemperatureDegC", Ambient, "SamplePressurePsi", Valve(1) ? 15.0f : 0.0f,
                    "SmartColumnSerialNumber", ColumnSerialNumber, "HasSmartColumn", 1, "SampleLocation", trayPosition,
                    "ColumnHeaterPercentPower", columnOn ? (int)Math.Round(100 * (columnSetpoint - Ambient) / (MaxColumnTemp - Ambient)) : 0,
                    "SampleHeaterPercentPower", sampleOn ? (int)Math.Round(100 * Math.Abs(sampleSetpoint - Ambient) / (Ambient - MinSampleTemp)) : 0,
                    "SampleSyrPercentFull", 0, "SampleSyrHomeSensor", true,
                    "SampleSyrValveState", sampleSyringeValve == 0 ? "Needle" : sampleSyringeValve == 1 ? "Fill" : sampleSyringeValve == 4 ? "Bypass" : sampleSyringeValve == 2 ? "Load" : "Reagent",
                    "InjectionValveState", injectValve == 1 ? "Inject" : "Load", "SolValPressureAssist", Valve(1),
                    "AirFlowDetectState", true, "SampleOverTempSensor", false, "IsDoorOpen", false, "IsColumnHeaterDoorOpen", false,
                    "SamplePressureV", Math.Round(0.5f + (Valve(1) ? 15.0f : 0.0f) / 100, 3), "SamplePressureZeroOffsetV", 0.5f, "PowerSupply24Volts", 24.0f,
                    "TrapValveState", trappingValve == 1 ? "On" : "Off"));
                xml.Insert(xml.Length - "</SampleManagerStatus>".Length, Document("LedAlarm", "Text", errorText, "TypeValue", this.state == Error ? 1 : 0));
                foreach (KeyValuePair<string, int> motor in motorSteps)
                    xml.Insert(xml.Length - "</SampleManagerStatus>".Length, string.Format("<Motor Name=\"{0}\">{1}</Motor>", motor.Key, motor.Value));
                foreach (KeyValuePair<int, bool> sw in switches)
                    xml.Insert(xml.Length - "</SampleManagerStatus>".Length, string.Format("<Switch Number=\"{0}\">{1}</Switch>", sw.Key, Text(sw.Value)));
                foreach (KeyValuePair<int, int> axis in organizerAxes)
                    xml.Insert(xml.Length - "</SampleManagerStatus>".Length, string.Format("<SampleOrganizerAxis Number=\"{0}\">{1}</SampleOrganizerAxis>", axis.Key, axis.Value));
                // The plot channels: the measured temperatures, each under its channel id with the
                // path of its value in this status.
                xml.Insert(xml.Length - "</SampleManagerStatus>".Length, Document("PlotChannels", "ColumnTemperature", "ColumnTemperature",
                    "SampleTemperature", "SampleTemperature", "SampleOrganizerTemperature", "SampleOrganizerTemperature", "PreHeaterTemp", "ColumnPreheaterTemperatureDegC"));
                statusDetail = xml.ToString();
            }
        }

        private bool Valve(int valve)
        {
            bool open;
            valves.TryGetValue(valve, out open);
            return open;
        }

        /// <summary>
        /// Ends the running function without a result.
        /// </summary>
        public void Stop(_InstrStopType stopType)
        {
            lock (this)
            {
                if (state == Running)
                {
                    state = Idle;
                    function = "";
                }
            }
        }

        public void GetBedLayout(out string bedLayout)
        {
            bedLayout = this.bedLayout;
        }

        public void SetBedLayout(string bedLayout)
        {
            XmlDocument doc = new XmlDocument() { XmlResolver = null };
            doc.LoadXml(bedLayout);
            if (doc.DocumentElement.Name != "BedLayout")
                throw Failure("Not a bed layout");
            this.bedLayout = bedLayout;
        }

        #endregion
    }
}
