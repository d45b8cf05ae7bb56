// Stand-in for the RI detector's remote server (the module's side of IRemoteRI, which nothing in
// the first commit implements): a simulated refractive-index detector. Its signal drifts about a
// baseline and is zeroed by Autozero; its flow cell heats toward its set point (or cools toward
// the room when the heater is off); its recycle and purge valves, polarity, leak sensor and supply
// voltages are state, and its status document is built from that state, in the texts of the ICS
// table it ships (ICS/RIDetector.xml).
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;
using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;

namespace RIServer
{
    /// <summary>
    /// The remote object of a simulated RI detector.
    /// </summary>
    public class RemoteRI : IRemoteRI
    {
        /// <summary>
        /// File name root of the detector's ICS enumeration table.
        /// </summary>
        public const string FilenameRoot = "RIDetector";

        /// <summary>
        /// The lowest flow-cell set point taken (degrees C).
        /// </summary>
        public const float MinFlowCellTemp = 30f;

        /// <summary>
        /// The highest flow-cell set point taken (degrees C).
        /// </summary>
        public const float MaxFlowCellTemp = 55f;

        private const double RoomTemp = 25.0;
        private const double HeatingSeconds = 10.0;
        private const double InitializingSeconds = 2.0;

        private static XmlDocument icsTable;

        private string name;
        private Stopwatch clock = Stopwatch.StartNew();
        private bool exclusive;
        private bool recycle;
        private bool purge;
        private bool positive = true;
        private bool heaterOn;
        private float setPoint = 35f;
        private double flowCellTemp = RoomTemp;
        private double lastAdvance;
        private double zero;
        private double initializedAt;

        /// <summary>
        /// The detector with this module id (kind#serial).
        /// </summary>
        public RemoteRI(string id)
        {
            name = id;
        }

        public string Name
        {
            get { return name; }
        }

        public string InstrumentType
        {
            get { return "RI"; }
        }

        public string ProductName
        {
            get { return "RI Detector"; }
        }

        public string SerialNumber
        {
            get { return name.Substring(name.IndexOf('#') + 1); }
        }

        public string SoftwareVersion
        {
            get { return "1.00"; }
        }

        public bool IsOnLine
        {
            get { return true; }
        }

        public bool IsExclusive
        {
            get { lock (this) return exclusive; }
        }

        public bool IsAvailable
        {
            get { return !IsInitializing; }
        }

        public bool IsIdle
        {
            get { return !IsInitializing; }
        }

        public SystemRole Role
        {
            get { return SystemRole.RI_DETECTOR; }
        }

        public string ConfigurationXml
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                XmlElement root = doc.CreateElement("Configuration");
                doc.AppendChild(root);
                Add(root, "InstrumentType", InstrumentType);
                Add(root, "SerialNumber", SerialNumber);
                Add(root, "SoftwareVersion", SoftwareVersion);
                Add(root, "MinFlowCellTemp", MinFlowCellTemp.ToString(CultureInfo.InvariantCulture));
                Add(root, "MaxFlowCellTemp", MaxFlowCellTemp.ToString(CultureInfo.InvariantCulture));
                return doc.OuterXml;
            }
        }

        public string StatusXml
        {
            get
            {
                lock (this)
                {
                    Advance();
                    bool initializing = IsInitializing;
                    XmlDocument doc = new XmlDocument();
                    XmlElement root = doc.CreateElement("RIStatus");
                    doc.AppendChild(root);
                    Add(root, "State", Ics("tSystemState", initializing ? "SystemStateInitializing_0" : "SystemStateIdle_1"));
                    Add(root, "IsExclusive", exclusive ? "true" : "false");
                    Add(root, "LedState", initializing ? "Initializing" : "On");
                    Add(root, "RIUSignal", Number((positive ? 1 : -1) * (Raw() - zero), "F3"));
                    Add(root, "Polarity", positive ? "Positive" : "Negative");
                    Add(root, "RecycleValveState", Ics("tRecycleValveState", recycle ? "RecycleValveState_1" : "RecycleValveState_2"));
                    Add(root, "PurgeValveState", Ics("tPurgeValveState", purge ? "PurgeValveState_2" : "PurgeValveState_1"));
                    Add(root, "FlowCellTempCurrent", Number(flowCellTemp, "F1"));
                    Add(root, "FlowCellTempEnable", heaterOn ? "true" : "false");
                    Add(root, "FlowCellTempSetpoint", Number(setPoint, "F1"));
                    Add(root, "LeakDetectorState", Ics("tLeakDetectorState", "LeakDetectorState_2"));
                    Add(root, "LeakDetectorConfig", Ics("tLeakDetectorConfig", "LeakDetectorConfig_1"));
                    Add(root, "P24VDC", Number(24.0, "F2"));
                    Add(root, "P15VDC", Number(15.0, "F2"));
                    Add(root, "N15VDC", Number(-15.0, "F2"));
                    // The plot channels: the signal and the flow cell's temperature, each under its
                    // channel id with the path of its value in this status.
                    XmlElement channels = doc.CreateElement("PlotChannels");
                    root.AppendChild(channels);
                    Add(channels, "RIUSignal", "RIUSignal");
                    Add(channels, "FlowCellTemp", "FlowCellTempCurrent");
                    return doc.OuterXml;
                }
            }
        }

        public string RIStatusXml
        {
            get { return StatusXml; }
        }

        public void RequestExclusive(out sbyte granted)
        {
            lock (this)
                exclusive = true;
            granted = 1;
        }

        public void ReleaseExclusive()
        {
            lock (this)
                exclusive = false;
        }

        public void ResetInstrument()
        {
            ResetRI();
        }

        /// <summary>
        /// The detector takes no commands as documents.
        /// </summary>
        public bool DoCommand(string commandXml)
        {
            return false;
        }

        /// <summary>
        /// The detector takes no commands as documents.
        /// </summary>
        public bool DoCommand(string commandXml, out string resultXml)
        {
            resultXml = "";
            return false;
        }

        public void Autozero()
        {
            lock (this)
                zero = Raw();
        }

        public void SetRecycleValve(bool recycle)
        {
            lock (this)
                this.recycle = recycle;
        }

        public void SetPurgeValve(bool purge)
        {
            lock (this)
                this.purge = purge;
        }

        public void SetPolarity(bool positive)
        {
            lock (this)
                this.positive = positive;
        }

        /// <summary>
        /// Turns the heater on at a set point within MinFlowCellTemp..MaxFlowCellTemp, or off
        /// (the set point is kept); a set point out of range is refused.
        /// </summary>
        public void SetFlowCellTemp(bool on, float temperature)
        {
            if (on && (temperature < MinFlowCellTemp || temperature > MaxFlowCellTemp))
                throw new ArgumentOutOfRangeException("temperature", temperature,
                    string.Format(CultureInfo.InvariantCulture, "The flow-cell set point must be from {0} to {1} degrees C.", MinFlowCellTemp, MaxFlowCellTemp));
            lock (this)
            {
                Advance();
                heaterOn = on;
                if (on)
                    setPoint = temperature;
            }
        }

        /// <summary>
        /// Sets the valves back to waste and normal and initializes the detector again.
        /// </summary>
        public void ResetRI()
        {
            lock (this)
            {
                recycle = false;
                purge = false;
                initializedAt = clock.Elapsed.TotalSeconds + InitializingSeconds;
            }
        }

        private bool IsInitializing
        {
            get { lock (this) return clock.Elapsed.TotalSeconds < initializedAt; }
        }

        /// <summary>
        /// The refractive index before zeroing (uRIU): a baseline that drifts slowly.
        /// </summary>
        private double Raw()
        {
            double t = clock.Elapsed.TotalSeconds;
            return 12.5 + 0.02 * t + 0.4 * Math.Sin(2 * Math.PI * t / 20.0);
        }

        /// <summary>
        /// Brings the flow-cell temperature on to now, toward the set point or the room.
        /// </summary>
        private void Advance()
        {
            double now = clock.Elapsed.TotalSeconds;
            double target = heaterOn ? setPoint : RoomTemp;
            flowCellTemp += (target - flowCellTemp) * (1 - Math.Exp(-(now - lastAdvance) / HeatingSeconds));
            lastAdvance = now;
        }

        /// <summary>
        /// The text of an enumeration value, from the table the detector ships; "" when the table
        /// lacks it.
        /// </summary>
        private static string Ics(string typeName, string id)
        {
            if (icsTable == null)
            {
                XmlDocument table = new XmlDocument();
                table.Load(Path.Combine(Path.Combine(AcquitySettings.BinDirectory, "ICS"), FilenameRoot + ".xml"));
                icsTable = table;
            }
            XmlNode node = icsTable.SelectSingleNode(string.Format("/ICS/Type[@name='{0}']/Enum[@id='{1}']", typeName, id));
            return node == null ? "" : node.InnerText;
        }

        private static string Number(double value, string format)
        {
            return value.ToString(format, CultureInfo.InvariantCulture);
        }

        private static void Add(XmlElement parent, string name, string text)
        {
            parent.AppendChild(parent.OwnerDocument.CreateElement(name)).InnerText = text;
        }
    }
}
