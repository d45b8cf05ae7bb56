// Stand-in for the column manager's driver (AltusA30CMServerLib.CMServerClass, a COM server that
// can't be had here): a simulated column manager module. Its configuration (handed out packed,
// one byte in each UTF-16 character) and its status are built from its state; its zones heat and
// cool toward their set points, and valve moves, runs and initialization take time. What the
// module keeps through a power cycle is kept, per serial number, in a file in the settings folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using INSTRUMENTIFCLib;
using Talrelor.ACQUITY;

namespace AltusA30CMServerLib
{
    /// <summary>
    /// The driver of a simulated column manager.
    /// </summary>
    public class CMServerClass : IInstrument3, IConsoleSupport, ICMDiagnostics, ICMDiagnostics2
    {
        /// <summary>
        /// Firmware, checksum and ICS version are fixed text in this stub and are the same for
        /// every module it simulates, whereas a real module reports its own.
        /// </summary>
        private const string Firmware = "2.01.10";
        private const string Checksum = "7A3C";
        private const string IcsVersion = "1.30";
        private const int LeakAlarm = 21;
        private const float Ambient = 25.0f;
        private const float HeatingRate = 5.0f;         // degrees C a second
        private const float Tolerance = 0.5f;
        private const float MinTemperature = 20.0f;
        private const float MaxTemperature = 90.0f;
        private const int MaxZones = 6;
        private const int Slots = 8;
        private const int BothValves = 3;
        private static readonly TimeSpan ValveMoveTime = TimeSpan.FromSeconds(2);
        private static readonly TimeSpan InitializeTime = TimeSpan.FromSeconds(2);

        private string id = "";
        private string serialNumber = "";
        private bool connected = true;
        private int moduleType = 1;
        private bool hasValves = true;
        private bool leak = false;
        private bool[] preHeaterPresent = { true, true, true, true, true, true, true, true };
        private string exclusiveOwner = null;

        // Non-volatile parameters; SetDefaults gives their factory values.
        private int mainModuleNumColumns;
        private bool hasTopAux = true;
        private bool hasBottomAux = false;
        private bool topAuxEnabled;
        private bool bottomAuxEnabled;
        private int[] columnsMap;
        private bool advancedMode;
        private bool methodTempToAllColumns;
        private bool eCordRequired;
        private int[] preHeaterConfig;
        private int[] valveNumPositions;               // by valve number: 1 left, 2 right, 4-6 external
        private int[] valveNumPorts;
        private int valveCycles = 0;
        private int valveCyclesThreshold;
        private bool leakDetectorEnabled;
        private bool useBypass;
        private bool useWaste;
        private bool linkedColumns;

        private float[] temperature = new float[MaxZones];
        private float[] setPoint = new float[MaxZones];
        private float[] holdingSetPoint = new float[MaxZones];
        private bool[] heaterOn = new bool[MaxZones];
        private int[] valvePosition = new int[7];
        private int[] valveTarget = new int[7];
        private SmartColumnChip[] chips = new SmartColumnChip[Slots];

        private DateTime poweredOn = DateTime.Now;
        private int[] valveMoves = new int[7];
        private DateTime lastAdvance = DateTime.Now;
        private DateTime valveMoveEnd = DateTime.MinValue;
        private DateTime initializedAt = DateTime.MinValue;
        private DateTime runEnd = DateTime.MinValue;
        private DateTime visualIdEnd = DateTime.MinValue;

        public CMServerClass()
        {
            for (int zone = 0; zone < MaxZones; zone++)
                temperature[zone] = Ambient;
            for (int valve = 1; valve < valvePosition.Length; valve++)
                valvePosition[valve] = valveTarget[valve] = 1;
            SetDefaults();
        }

        /// <summary>
        /// True while the module answers; a module that does not is not found.
        /// </summary>
        public bool Connected
        {
            get { lock (this) return connected; }
            set { lock (this) connected = value; }
        }

        /// <summary>
        /// The kind of module, numbered as its configuration's ColumnManagerType_N: 0 the original
        /// column manager (whose configuration names no type), 1 ACM, 2 CHC_A, 3 HFD_A, 4 BSM_A.
        /// </summary>
        public int ModuleType
        {
            get { lock (this) return moduleType; }
            set { lock (this) moduleType = value; }
        }

        /// <summary>
        /// True when the column selection valves are fitted.
        /// </summary>
        public bool HasValves
        {
            get { lock (this) return hasValves; }
            set { lock (this) hasValves = value; }
        }

        /// <summary>
        /// True while the leak sensor is wet.
        /// </summary>
        public bool Leak
        {
            get { lock (this) return leak; }
            set { lock (this) leak = value; }
        }

        /// <summary>
        /// Fits (true) or takes away a column preheater, at a position numbered from 1 as the
        /// preheaters' configuration numbers them.
        /// </summary>
        public void SetPreHeaterPresent(int index, bool present)
        {
            lock (this)
                preHeaterPresent[index - 1] = present;
        }

        /// <summary>
        /// Starts the chromatogram run of an injection, as the acquisition side of the system does;
        /// it ends after the given time. The injection is counted on the eCord of the column that
        /// the left valve selects.
        /// </summary>
        public void StartRun(double seconds)
        {
            lock (this)
            {
                DateTime now = Advance();
                if (now < initializedAt)
                    throw new COMException("The column manager is initializing");
                runEnd = now.AddSeconds(seconds);
                int eCord = valvePosition[1] - 1;
                if (eCord < NumColumns)
                    Chip(eCord).Injections++;
            }
        }

        #region IInstrument

        public void Identify(string id, int timeout)
        {
            lock (this)
            {
                this.id = id;
                serialNumber = id.Substring(id.IndexOf('#') + 1);
                Restore();
            }
            Instruments.Register(id, this);
        }

        public void RequestExclusive(string requester, out sbyte granted)
        {
            lock (this)
            {
                Check();
                granted = 0;
                if (exclusiveOwner == null || exclusiveOwner == requester)
                {
                    exclusiveOwner = requester;
                    granted = 1;
                }
            }
        }

        public void ReleaseExclusive()
        {
            lock (this)
            {
                Check();
                exclusiveOwner = null;
            }
        }

        public void GetConfiguration(out string configuration)
        {
            GetConfigurationDetail(out configuration);
        }

        public void GetStatusDetail(out _InstrStatus status, out sbyte state, out string statusDetail)
        {
            lock (this)
            {
                status = _InstrStatus.InstrStatus_NOTFOUND;
                statusDetail = "";
                if (connected)
                {
                    DateTime now = Advance();
                    status = now < initializedAt ? _InstrStatus.InstrStatus_INITIALIZING :
                        now < runEnd ? _InstrStatus.InstrStatus_RUNNING : _InstrStatus.InstrStatus_IDLE;
                    statusDetail = StatusXml(now);
                }
                state = (sbyte)status;
            }
        }

        /// <summary>
        /// Ends the run and the valve move under way.
        /// </summary>
        public void Stop(_InstrStopType stopType)
        {
            lock (this)
            {
                Check();
                DateTime now = Advance();
                runEnd = now;
                valveMoveEnd = now;
                for (int valve = 1; valve < valveTarget.Length; valve++)
                    valveTarget[valve] = valvePosition[valve];
            }
        }

        /// <summary>
        /// Sets the properties of a SetProperty document: Bypass, Waste, LinkedMode.
        /// </summary>
        public void SetProperty(string propertyXml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(propertyXml);
            lock (this)
            {
                Check();
                foreach (XmlNode property in doc.SelectNodes("/SetProperty/Property"))
                {
                    bool value = XmlConvert.ToBoolean(property.InnerText);
                    switch (property.Attributes["name"].Value)
                    {
                        case "Bypass":
                            useBypass = value;
                            break;
                        case "Waste":
                            useWaste = value;
                            break;
                        case "LinkedMode":
                            linkedColumns = value;
                            break;
                        default:
                            throw new COMException("No property " + property.Attributes["name"].Value);
                    }
                }
                Keep();
            }
        }

        #endregion

        #region IConsoleSupport

        /// <summary>
        /// The configuration document, packed one byte in each UTF-16 character.
        /// </summary>
        public void GetConfigurationDetail(out string configuration)
        {
            lock (this)
            {
                Check();
                string xml = ConfigurationXml();
                if (xml.Length % 2 != 0)
                    xml += " ";
                configuration = Encoding.Unicode.GetString(Encoding.ASCII.GetBytes(xml));
            }
        }

        #endregion

        #region ICMDiagnostics

        public string GetContext()
        {
            lock (this)
            {
                Check();
                return id;
            }
        }

        public void SetSerialNumber(string serialNumber)
        {
            lock (this)
            {
                Check();
                this.serialNumber = serialNumber;
            }
        }

        public void VisualID(int seconds)
        {
            lock (this)
            {
                Check();
                visualIdEnd = Advance().AddSeconds(seconds);
            }
        }

        public void SetUpperModuleEnabled(sbyte enabled)
        {
            lock (this)
            {
                Check();
                if (!hasTopAux)
                    throw new COMException("No upper module");
                topAuxEnabled = enabled != 0;
                Keep();
            }
        }

        public void SetLowerModuleEnabled(sbyte enabled)
        {
            lock (this)
            {
                Check();
                if (!hasBottomAux)
                    throw new COMException("No lower module");
                bottomAuxEnabled = enabled != 0;
                Keep();
            }
        }

        /// <summary>
        /// Sets a preheater (numbered from 1) active (1) or active but disabled (2).
        /// </summary>
        public void SetPreHeaterConfig(int config, int index)
        {
            lock (this)
            {
                Check();
                if (index < 1 || index > Slots)
                    throw new COMException("No preheater " + index);
                if (config != 1 && config != 2)
                    throw new COMException("No preheater configuration " + config);
                preHeaterConfig[index - 1] = config;
                Keep();
            }
        }

        public void SetCM_ANumColumns(int numColumns)
        {
            lock (this)
            {
                Check();
                if (numColumns != 2 && numColumns != 4)
                    throw new COMException("The main module holds 2 or 4 columns");
                mainModuleNumColumns = numColumns;
                Keep();
            }
        }

        public void SetTempZone(int zone, float temp)
        {
            lock (this)
            {
                Check();
                Advance();
                foreach (int z in Zones(zone))
                {
                    heaterOn[z] = temp != 0;
                    setPoint[z] = heaterOn[z] ? InRange(temp) : 0;
                }
            }
        }

        public void SetTempInactiveZone(int zone, float temp)
        {
            lock (this)
            {
                Check();
                foreach (int z in Zones(zone))
                    holdingSetPoint[z] = temp;
            }
        }

        public void SetAdvancedMode(sbyte isAdvanced)
        {
            lock (this)
            {
                Check();
                if (moduleType != 1)
                    throw new COMException("No advanced mode on this module");
                advancedMode = isAdvanced != 0;
                Keep();
            }
        }

        public void SetMethodTempToAllColumns(sbyte enable)
        {
            lock (this)
            {
                Check();
                methodTempToAllColumns = enable != 0;
                Keep();
            }
        }

        public void SetColumnTemp(sbyte on, float temp)
        {
            SetTempZone(0, on != 0 ? temp : 0);
        }

        public void SetValvePosition(int valve, int position)
        {
            lock (this)
            {
                Check();
                DateTime now = Advance();
                foreach (int v in valve == BothValves ? new int[] { 1, 2 } : new int[] { valve })
                {
                    if (!ValveFitted(v) || position < 1 || position > valveNumPositions[v])
                        throw new COMException(string.Format("Valve {0} has no position {1}", v, position));
                    valveTarget[v] = position;
                }
                valveMoveEnd = now + ValveMoveTime;
            }
        }

        public void SetValveType(int valve, int numPositions, int numPorts)
        {
            lock (this)
            {
                Check();
                foreach (int v in valve == BothValves ? new int[] { 1, 2 } : new int[] { valve })
                {
                    if (v < 1 || v >= valveNumPositions.Length || (v <= 2 && !hasValves))
                        throw new COMException("No valve " + v);
                    valveNumPositions[v] = numPositions;
                    valveNumPorts[v] = numPorts;
                    valvePosition[v] = valveTarget[v] = Math.Min(Math.Max(valvePosition[v], 1), Math.Max(numPositions, 1));
                }
                Keep();
            }
        }

        public void SetColumnsMap(int[] columnsMap)
        {
            lock (this)
            {
                Check();
                if (columnsMap == null || columnsMap.Length != Slots)
                    throw new COMException("A columns map has 8 slots");
                this.columnsMap = (int[])columnsMap.Clone();
                Keep();
            }
        }

        public void SetECordPreferences(sbyte isRequired)
        {
            lock (this)
            {
                Check();
                eCordRequired = isRequired != 0;
                Keep();
            }
        }

        public void ResetNVRam()
        {
            lock (this)
            {
                Check();
                SetDefaults();
                File.Delete(NonVolatileFile);
                Initialize();
            }
        }

        public void ResetInstrument()
        {
            lock (this)
            {
                Check();
                Initialize();
            }
        }

        public void SetValveCyclesCnt(int count)
        {
            lock (this)
            {
                Check();
                valveCycles = count;
            }
        }

        public void SetValveCyclesThreshold(int count)
        {
            lock (this)
            {
                Check();
                valveCyclesThreshold = count;
                Keep();
            }
        }

        /// <summary>
        /// The module's diagnostic text, one "key: value" a line, from its state: serial number,
        /// firmware and checksum, power-on time (in minutes) and cycles, and the valves' moves.
        /// </summary>
        public void GetDiagnosticData(out string resultsXml)
        {
            lock (this)
            {
                Check();
                DateTime now = Advance();
                // Power-on time here counts from the creation of this object. Total and current
                // power-on time are the same number, and the power cycle count is fixed at 1,
                // whereas a real module keeps these counts across power cycles.
                int minutes = (int)(now - poweredOn).TotalMinutes;
                StringWriter text = new StringWriter();
                text.WriteLine("Column Manager Serial #: " + serialNumber);
                text.WriteLine("Version: " + Firmware + " CS: " + Checksum);
                text.WriteLine("Total power on time: " + Number(minutes) + " min");
                text.WriteLine("Current power on time: " + Number(minutes) + " min");
                text.WriteLine("Power cycle count: 1");
                text.WriteLine("Left Valve:");
                text.WriteLine("  Move count: " + Number(valveMoves[1]));
                text.WriteLine("Right Valve:");
                text.WriteLine("  Move count: " + Number(valveMoves[2]));
                text.WriteLine("Valve move count: " + Number(valveCycles));
                resultsXml = text.ToString();
            }
        }

        public void SetLeakDetectConfig(sbyte enable, int index)
        {
            lock (this)
            {
                Check();
                if (index != 0)
                    throw new COMException("No leak detector " + index);
                leakDetectorEnabled = enable != 0;
                Keep();
            }
        }

        #endregion

        #region ICMDiagnostics2

        public void SCReadData(int eCord, int dataType, out string data)
        {
            lock (this)
            {
                Check();
                SmartColumnChip chip = Chip(eCord);
                switch (dataType)
                {
                    case 0:
                        data = chip.ManufacturingXml();
                        break;
                    case 1:
                        data = chip.SummaryXml();
                        break;
                    case 2:
                        data = chip.UserCommentXml();
                        break;
                    default:
                        throw new COMException("No eCord data of type " + dataType);
                }
            }
        }

        public void SCReadFile(int eCord, string path)
        {
            lock (this)
            {
                Check();
                Chip(eCord).WriteFile(path);
            }
        }

        public void SCSetInjCntThreshold(int eCord, int injections)
        {
            lock (this)
            {
                Check();
                Chip(eCord).InjectionThreshold = injections;
            }
        }

        public void SCSetUserComment(int eCord, string comment)
        {
            lock (this)
            {
                Check();
                Chip(eCord).UserComment = comment ?? "";
            }
        }

        public void SCGetUserComment(int eCord, out string comment)
        {
            lock (this)
            {
                Check();
                comment = Chip(eCord).UserComment;
            }
        }

        #endregion

        #region The simulated module

        private void Check()
        {
            if (!connected)
                throw new COMException("The column manager " + id + " is not found");
        }

        private void SetDefaults()
        {
            mainModuleNumColumns = 2;
            topAuxEnabled = hasTopAux;
            bottomAuxEnabled = hasBottomAux;
            columnsMap = new int[Slots] { 1, 2, 3, 0, 4, 0, 0, 0 };
            advancedMode = false;
            methodTempToAllColumns = false;
            eCordRequired = false;
            preHeaterConfig = new int[Slots] { 1, 1, 1, 1, 1, 1, 1, 1 };
            valveNumPositions = new int[] { 0, 8, 8, 0, 0, 0, 0 };
            valveNumPorts = new int[] { 0, 9, 9, 0, 0, 0, 0 };
            valveCyclesThreshold = 20000;
            leakDetectorEnabled = true;
            useBypass = false;
            useWaste = false;
            linkedColumns = false;
            for (int zone = 0; zone < MaxZones; zone++)
            {
                heaterOn[zone] = false;
                setPoint[zone] = 0;
                holdingSetPoint[zone] = -1;
            }
        }

        /// <summary>
        /// The file that keeps the module's non-volatile parameters: ColumnManager_serial.txt in
        /// the settings folder.
        /// </summary>
        private string NonVolatileFile
        {
            get
            {
                return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(AcquitySettings.SettingsFilePath)),
                    IcsTexts.FilenameRoot + "_" + serialNumber + ".txt");
            }
        }

        /// <summary>
        /// Writes the non-volatile parameters to the module's file, one "name=values" a line.
        /// </summary>
        private void Keep()
        {
            if (serialNumber.Length == 0)
                return;
            Dictionary<string, string> kept = new Dictionary<string, string>();
            NonVolatile(kept, false);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> parameter in kept)
                lines.Add(parameter.Key + "=" + parameter.Value);
            File.WriteAllLines(NonVolatileFile, lines.ToArray());
        }

        /// <summary>
        /// Reads the non-volatile parameters from the module's file, when it has one.
        /// </summary>
        private void Restore()
        {
            if (!File.Exists(NonVolatileFile))
                return;
            Dictionary<string, string> kept = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(NonVolatileFile))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                    kept[line.Substring(0, equals)] = line.Substring(equals + 1);
            }
            NonVolatile(kept, true);
        }

        /// <summary>
        /// Reads the non-volatile parameters from the kept values (read) or writes them there.
        /// </summary>
        private void NonVolatile(Dictionary<string, string> kept, bool read)
        {
            mainModuleNumColumns = Kept(kept, read, "MainModuleNumColumns", mainModuleNumColumns);
            topAuxEnabled = Kept(kept, read, "TopAuxEnabled", topAuxEnabled);
            bottomAuxEnabled = Kept(kept, read, "BottomAuxEnabled", bottomAuxEnabled);
            columnsMap = Kept(kept, read, "ColumnsMap", columnsMap);
            advancedMode = Kept(kept, read, "AdvancedMode", advancedMode);
            methodTempToAllColumns = Kept(kept, read, "MethodTempToAllColumns", methodTempToAllColumns);
            eCordRequired = Kept(kept, read, "ECordRequired", eCordRequired);
            preHeaterConfig = Kept(kept, read, "PreHeaterConfig", preHeaterConfig);
            valveNumPositions = Kept(kept, read, "ValveNumPositions", valveNumPositions);
            valveNumPorts = Kept(kept, read, "ValveNumPorts", valveNumPorts);
            valveCyclesThreshold = Kept(kept, read, "ValveCyclesThreshold", valveCyclesThreshold);
            leakDetectorEnabled = Kept(kept, read, "LeakDetectorEnabled", leakDetectorEnabled);
            useBypass = Kept(kept, read, "UseBypass", useBypass);
            useWaste = Kept(kept, read, "UseWaste", useWaste);
            linkedColumns = Kept(kept, read, "LinkedColumns", linkedColumns);
        }

        private static int[] Kept(Dictionary<string, string> kept, bool read, string name, int[] values)
        {
            string text;
            if (read)
                return kept.TryGetValue(name, out text) ? Array.ConvertAll(text.Split(','), int.Parse) : values;
            kept[name] = string.Join(",", Array.ConvertAll(values, Number));
            return values;
        }

        private static int Kept(Dictionary<string, string> kept, bool read, string name, int value)
        {
            return Kept(kept, read, name, new int[] { value })[0];
        }

        private static bool Kept(Dictionary<string, string> kept, bool read, string name, bool value)
        {
            return Kept(kept, read, name, value ? 1 : 0) != 0;
        }

        private void Initialize()
        {
            DateTime now = Advance();
            initializedAt = now + InitializeTime;
            runEnd = now;
            valveMoveEnd = now;
            for (int valve = 1; valve < valveTarget.Length; valve++)
                valveTarget[valve] = valvePosition[valve];
        }

        /// <summary>
        /// Brings the zones' temperatures and the valve move up to now.
        /// </summary>
        private DateTime Advance()
        {
            DateTime now = DateTime.Now;
            // Temperatures here are computed, not read from sensors. Each zone moves in a straight
            // line at 5 °C a second toward its set point, or toward 25 °C with the heater off, so
            // going from 25 to 60 °C takes 7 s.
            float step = HeatingRate * (float)(now - lastAdvance).TotalSeconds;
            lastAdvance = now;
            for (int zone = 0; zone < MaxZones; zone++)
            {
                float target = heaterOn[zone] ? setPoint[zone] : Ambient;
                temperature[zone] = Math.Abs(target - temperature[zone]) <= step ? target :
                    temperature[zone] + Math.Sign(target - temperature[zone]) * step;
            }
            if (now >= valveMoveEnd)
            {
                for (int valve = 1; valve < valvePosition.Length; valve++)
                {
                    if (valvePosition[valve] != valveTarget[valve])
                    {
                        valvePosition[valve] = valveTarget[valve];
                        valveMoves[valve]++;
                        valveCycles++;
                    }
                }
            }
            return now;
        }

        private bool ValveFitted(int valve)
        {
            return valve >= 1 && valve < valveNumPositions.Length && valve != BothValves &&
                (valve > 2 || hasValves) && valveNumPositions[valve] > 0;
        }

        private int NumColumns
        {
            get
            {
                if (moduleType == 1)
                    return mainModuleNumColumns + (hasTopAux && topAuxEnabled ? 2 : 0) + (hasBottomAux && bottomAuxEnabled ? 2 : 0);
                return moduleType == 0 ? 4 : 2;
            }
        }

        private int NumZones
        {
            get
            {
                if (moduleType == 1)
                    return 2 + (hasTopAux && topAuxEnabled ? 2 : 0) + (hasBottomAux && bottomAuxEnabled ? 2 : 0);
                return moduleType == 0 ? 1 : 2;
            }
        }

        private int[] Zones(int zone)
        {
            if (zone == 0)
            {
                int[] all = new int[MaxZones];
                for (int z = 0; z < MaxZones; z++)
                    all[z] = z;
                return all;
            }
            if (zone < 0 || zone > NumZones)
                throw new COMException("No temperature zone " + zone);
            return new int[] { zone - 1 };
        }

        private float InRange(float temp)
        {
            if (temp < MinTemperature || temp > MaxTemperature)
                throw new COMException(string.Format(CultureInfo.InvariantCulture, "{0} C is outside {1}-{2} C", temp, MinTemperature, MaxTemperature));
            return temp;
        }

        private SmartColumnChip Chip(int eCord)
        {
            if (eCord < 0 || eCord >= NumColumns)
                throw new COMException("No eCord " + eCord);
            if (chips[eCord] == null)
                chips[eCord] = new SmartColumnChip(eCord, serialNumber);
            return chips[eCord];
        }

        private string LeakDetectorState
        {
            get
            {
                if (moduleType == 0)
                    return IcsTexts.Text("tLeakDetectorState", "LeakDetectorState_4");
                return IcsTexts.Text("tLeakDetectorState", leak ? "LeakDetectorState_1" : "LeakDetectorState_2");
            }
        }

        private string ConfigurationXml()
        {
            StringWriter text = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(text);
            writer.WriteStartElement("ColumnManagerConfiguration");
            writer.WriteElementString("SerialNumber", serialNumber);
            writer.WriteElementString("FirmwareVersion", Firmware);
            writer.WriteElementString("Checksum", Checksum);
            writer.WriteElementString("IcsVersion", IcsVersion);
            if (moduleType != 0)
                writer.WriteElementString("ColumnManagerType", "ColumnManagerType_" + Number(moduleType));
            writer.WriteElementString("HasCM-A", Bool(moduleType == 1));
            if (moduleType == 1)
            {
                for (int slot = 0; slot < Slots; slot++)
                    writer.WriteElementString("ColumnsMap" + Number(slot + 1), Number(columnsMap[slot]));
                writer.WriteElementString("CM-ANumColumns", Number(mainModuleNumColumns));
                writer.WriteElementString("HasCHC-A1", Bool(hasTopAux));
                writer.WriteElementString("HasCHC-A2", Bool(hasBottomAux));
                writer.WriteElementString("EnabledCHC-A1", Bool(topAuxEnabled));
                writer.WriteElementString("EnabledCHC-A2", Bool(bottomAuxEnabled));
            }
            // The column heaters report their valves as detected ones.
            writer.WriteElementString(moduleType == 2 || moduleType == 3 ? "ValvesDetected" : "HasValves", Bool(hasValves));
            writer.WriteElementString("HasPreHeater", Bool(moduleType != 0));
            writer.WriteElementString("IsAdvancedModeEnabled", Bool(advancedMode));
            writer.WriteElementString("IsAdvancedModeSupported", Bool(moduleType == 1));
            writer.WriteElementString("UseBypassSupported", Bool(moduleType != 0));
            writer.WriteElementString("UseWasteSupported", Bool(moduleType != 0));
            writer.WriteElementString("LinkedColumnsSupported", Bool(moduleType != 0));
            writer.WriteElementString("UseNoneSupported", Bool(moduleType != 0));
            writer.WriteElementString("minColumnManagerTempDegC", Degrees(MinTemperature));
            writer.WriteElementString("maxColumnManagerTempDegC", Degrees(MaxTemperature));
            writer.WriteElementString("IsPrimary", Bool(true));
            writer.WriteElementString("eCordRequired", Bool(eCordRequired));
            writer.WriteEndElement();
            return text.ToString();
        }

        private string StatusXml(DateTime now)
        {
            bool initializing = now < initializedAt;
            bool running = now < runEnd;
            bool moving = now < valveMoveEnd;
            bool waiting = false;
            for (int zone = 0; zone < NumZones; zone++)
                waiting |= heaterOn[zone] && Math.Abs(temperature[zone] - setPoint[zone]) > Tolerance;

            StringWriter text = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(text);
            writer.WriteStartElement("ColumnManagerStatus");
            // A leak is the module's alarm: it puts the module in its error state.
            bool error = leak && moduleType != 0;
            writer.WriteElementString("State", IcsTexts.Text("tSystemState", error ? "SystemStateError_5" : initializing ? "SystemStateInitializing_0" :
                running ? "SystemStateRunning_4" : waiting || moving ? "SystemStateGettingReady_2" : "SystemStateIdle_1"));
            writer.WriteElementString("Function", IcsTexts.Text("tFunction", running ? "Fid_LcChromatogram_1001" : "Fid_None_0"));
            writer.WriteElementString("FunctionTextID", IcsTexts.Text("tFunctionTextID", initializing ? "FidState_HomeLeftValve_1" :
                moving ? (valveTarget[2] != valvePosition[2] && valveTarget[1] == valvePosition[1] ? "FidState_MoveRightValve_10" : "FidState_MoveLeftValve_9") :
                waiting ? "FidState_WaitColumnTemp_3" : "FidState_NotActive_0"));
            writer.WriteElementString("EquilTimeCountdownTimer", "0.0");
            writer.WriteElementString("LedState", error ? "Error" : initializing ? "Initializing" : "On");
            writer.WriteStartElement("LedAlarm");
            writer.WriteElementString("Text", error ? IcsTexts.Text("tLeakDetectorState", "LeakDetectorState_1") : "");
            writer.WriteElementString("TypeValue", Number(error ? LeakAlarm : 0));
            writer.WriteEndElement();
            writer.WriteElementString("IsExclusive", Bool(exclusiveOwner != null));
            writer.WriteElementString("VisualID", Bool(now < visualIdEnd));
            writer.WriteElementString("ColumnTemperature", Degrees(temperature[0]));
            writer.WriteElementString("ColumnTemperatureSetPoint", Degrees(setPoint[0]));
            writer.WriteElementString("ColumnTemperatureState", OnOff(heaterOn[0]));
            writer.WriteStartElement("TemperatureZones");
            for (int zone = 0; zone < NumZones; zone++)
            {
                writer.WriteStartElement("Zone");
                writer.WriteElementString("ZoneTemperature", Degrees(temperature[zone]));
                writer.WriteElementString("ZoneTemperatureSetPoint", Degrees(setPoint[zone]));
                writer.WriteElementString("ZoneTemperatureState", OnOff(heaterOn[zone]));
                writer.WriteElementString("ZoneHoldingTempSetPoint", Degrees(holdingSetPoint[zone]));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteElementString("NumColumns", Number(NumColumns));
            writer.WriteElementString("NumTemperatureZones", Number(NumZones));
            writer.WriteElementString("NumECords", Number(NumColumns));
            writer.WriteElementString("MethodTempToAllColumns", Bool(methodTempToAllColumns));
            writer.WriteElementString("ValveCurrentPosition", IcsTexts.Text("tValvePosition",
                moving ? "ValvePosition_-2" : "ValvePosition_" + Number(valvePosition[1])));
            writer.WriteStartElement("Valves2");
            string[] valveIds = { null, "ValveLeft_1", "ValveRight_2", null, "ValveExternal_4", "ValveExternal_5", "ValveExternal_6" };
            for (int valve = 1; valve < valveIds.Length; valve++)
            {
                if (!ValveFitted(valve))
                    continue;
                writer.WriteStartElement("Valve");
                writer.WriteElementString("ID", IcsTexts.Text("tValve", valveIds[valve]));
                writer.WriteElementString("NumPositions", Number(valveNumPositions[valve]));
                writer.WriteElementString("NumPorts", Number(valveNumPorts[valve]));
                writer.WriteElementString("CurrentPosition", Number(valvePosition[valve]));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            for (int valve = 4; valve < valveIds.Length; valve++)
                writer.WriteElementString("ExtValve" + Number(valve - 3) + "Detected", Bool(ValveFitted(valve)));
            writer.WriteElementString("ValveCyclesCounter", Number(valveCycles));
            writer.WriteElementString("ValveCyclesThreshold", Number(valveCyclesThreshold));
            for (int eCord = 0; eCord < NumColumns; eCord++)
            {
                writer.WriteStartElement("eCord" + Number(eCord + 1));
                writer.WriteElementString("ColumnName", Chip(eCord).ColumnName);
                writer.WriteElementString("ColumnInjectionCount", Number(Chip(eCord).Injections));
                writer.WriteElementString("ColumnInjectionCountThreshold", Number(Chip(eCord).InjectionThreshold));
                writer.WriteEndElement();
            }
            writer.WriteElementString("UseBypass", Bool(useBypass));
            writer.WriteElementString("UseWaste", Bool(useWaste));
            writer.WriteElementString("LinkedColumnsEnabled", Bool(linkedColumns));
            writer.WriteStartElement("PreHeaters");
            for (int slot = 0; moduleType != 0 && slot < Slots; slot++)
            {
                writer.WriteStartElement("PH");
                writer.WriteElementString("PreHeaterConfig", IcsTexts.Text("tPreHeaterConfig",
                    preHeaterConfig[slot] == 1 ? "PreHeaterActive_1" : "PreHeaterActiveDisabled_2"));
                writer.WriteElementString("IsPreHeaterPresent", Bool(preHeaterPresent[slot]));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteElementString("LeakDetectorState", LeakDetectorState);
            writer.WriteElementString("LeakDetectorConfig", IcsTexts.Text("tLeakDetectorConfig",
                leakDetectorEnabled ? "LeakDetectorConfig_2" : "LeakDetectorConfig_1"));
            // The plot channels: the measured values, each under its channel id with the path of
            // its value in this status.
            writer.WriteStartElement("PlotChannels");
            writer.WriteElementString("ColumnTemp", "ColumnTemperature");
            for (int zone = 1; zone <= NumZones; zone++)
                writer.WriteElementString("ColumnTempZone" + Number(zone), "TemperatureZones/Zone[" + Number(zone) + "]/ZoneTemperature");
            if (ValveFitted(1))
                writer.WriteElementString("ValvePosition", "Valves2/Valve[1]/CurrentPosition");
            writer.WriteEndElement();
            writer.WriteEndElement();
            return text.ToString();
        }

        private static string Number(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private static string Degrees(float value)
        {
            return value.ToString("F1", CultureInfo.InvariantCulture);
        }

        private static string Bool(bool value)
        {
            return value ? "true" : "false";
        }

        private static string OnOff(bool on)
        {
            return IcsTexts.Text("gBoolean", on ? "BooleanOn_1B" : "BooleanOff_0B");
        }

        #endregion
    }
}
