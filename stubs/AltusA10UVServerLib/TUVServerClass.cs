// Stand-in for the TUV detector's driver type library (a COM type library that can't be had here):
// the driver's coclass, a simulated TUV detector. Its status and configuration documents are built
// from its state; the texts of its status values come from its ICS table, ICS/TUV.xml, shipped
// beside the program.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using INSTRUMENTIFCLib;

namespace AltusA10UVServerLib
{
    /// <summary>
    /// A simulated two-channel UV detector: lamp and lamp hours, a wavelength per channel, single
    /// or dual mode, auto-zero offsets, shutter, flow-cell memory, initialization after a reset,
    /// rear-panel switches, wavelength scale that drifts with lamp hours.
    /// </summary>
    public class TUVServerClass : IInstrument, IDetector, ITUVDiagnostics
    {
        /// <summary>
        /// How long the module initializes after it is identified or reset, in milliseconds.
        /// </summary>
        public const int InitializationTime = 1000;

        /// <summary>
        /// Lowest and highest wavelength the detector takes, in nm.
        /// </summary>
        public const float MinWavelength = 190, MaxWavelength = 700;

        private const float DefaultWavelength = 254;
        private const float DefaultFilterTimeConstant = 1.0f;
        private const int LampHoursThreshold = 2000;

        private static XmlDocument icsTable = null;

        private string id = null;
        private string serialNumber = "";
        private string exclusiveOwner = null;
        private DateTime initializedAt = DateTime.MinValue;
        private bool lampOn = true;
        private DateTime lampOnSince = DateTime.UtcNow;
        private double lampHours = 120;
        private float[] wavelength = { DefaultWavelength, DefaultWavelength };
        private float[] offset = { 0, 0 };
        private bool dualMode = false;
        private bool shutterIdle = false;
        private float filterTimeConstant = DefaultFilterTimeConstant;
        private int flowCellType = 0;
        private string flowCellPartNumber = "";
        private string flowCellTypeName = "";
        private string flowCellSerialNumber = "";
        private float flowCellPathLength = 10;
        private float flowCellVolume = 10;
        private bool flowCellMemDevRequired = false;
        private bool[] switches = { false, false };
        private double hoursAtCalibration = 0;

        #region IInstrument

        /// <summary>
        /// Binds the driver to the module with this id ("&lt;type&gt;#&lt;serial&gt;"); no module
        /// answers to an id without a serial number.
        /// </summary>
        public void Identify(string id, int timeout)
        {
            int hash = id.IndexOf('#');
            if (hash < 0 || hash == id.Length - 1)
                throw new ArgumentException("No module answers to " + id);
            lock (this)
            {
                this.id = id;
                serialNumber = id.Substring(hash + 1);
                initializedAt = DateTime.UtcNow.AddMilliseconds(InitializationTime);
            }
            Instruments.Register(id, this);
        }

        public void RequestExclusive(string requester, out sbyte granted)
        {
            lock (this)
            {
                CheckIdentified();
                if (exclusiveOwner == null || exclusiveOwner == requester)
                    exclusiveOwner = requester;
                granted = (sbyte)(exclusiveOwner == requester ? 1 : 0);
            }
        }

        public void ReleaseExclusive()
        {
            lock (this)
                exclusiveOwner = null;
        }

        /// <summary>
        /// The configuration document: TuvConfig.
        /// </summary>
        public void GetConfiguration(out string configuration)
        {
            lock (this)
            {
                CheckIdentified();
                StringBuilder xml = new StringBuilder("<TuvConfig>");
                Element(xml, "SerialNumber", serialNumber);
                // The firmware version, checksum and ICS version are fixed text in this stub and
                // are the same for every identified module, whereas a real driver gives the
                // connected module's own values.
                Element(xml, "FirmwareVersion", "1.00");
                Element(xml, "Checksum", "0x5A3C");
                Element(xml, "IcsVersion", "1.00");
                Element(xml, "ShutterIdleEnabled", shutterIdle ? "true" : "false");
                Element(xml, "FilterTimeConstant", Number(filterTimeConstant, "F1"));
                xml.Append("<FlowCell>");
                Element(xml, "Type", flowCellType.ToString(CultureInfo.InvariantCulture));
                Element(xml, "PartNumber", flowCellPartNumber);
                Element(xml, "TypeName", flowCellTypeName);
                Element(xml, "SerialNumber", flowCellSerialNumber);
                Element(xml, "PathLength", Number(flowCellPathLength, "F1"));
                Element(xml, "Volume", Number(flowCellVolume, "F1"));
                xml.Append("</FlowCell>");
                Element(xml, "FlowCellMemDevRequired", flowCellMemDevRequired ? "true" : "false");
                xml.Append("</TuvConfig>");
                configuration = xml.ToString();
            }
        }

        /// <summary>
        /// The module's state and its status document, TuvStatus; not found before it is identified.
        /// </summary>
        public void GetStatusDetail(out _InstrStatus status, out sbyte state, out string statusDetail)
        {
            lock (this)
            {
                state = 0;
                if (id == null)
                {
                    status = _InstrStatus.InstrStatus_NOTFOUND;
                    statusDetail = "";
                    return;
                }
                bool initializing = DateTime.UtcNow < initializedAt;
                status = initializing ? _InstrStatus.InstrStatus_INITIALIZING : _InstrStatus.InstrStatus_IDLE;
                StringBuilder xml = new StringBuilder("<TuvStatus>");
                Element(xml, "State", Text("tSystemState", initializing ? "SystemStateInitializing_0" : "SystemStateIdle_1"));
                Element(xml, "Function", Text("tFunction", "Fid_NotActive_0"));
                Element(xml, "FunctionTextID", Text("tFunctionTextID", "FidState_NotActive_0"));
                Element(xml, "IsExclusive", Text("gBoolean", exclusiveOwner != null ? "BooleanTrue_1C" : "BooleanFalse_1B"));
                Element(xml, "Lamp", Text("tLampState", lampOn ? "LampOn_3" : "LampOff_0"));
                Element(xml, "LedState", lampOn ? "On" : "Off");
                Element(xml, "LampHours", Number(LampHours, "F1"));
                Element(xml, "LampHoursThreshold", LampHoursThreshold.ToString(CultureInfo.InvariantCulture));
                // With shutter idle mode the shutter closes while the detector is not acquiring,
                // which in this simulation is always.
                Element(xml, "FilterPosition", Text("tFilterPosition", shutterIdle ? "FilterPositionShutter_3" : "FilterPositionOpen_0"));
                Element(xml, "DataMode", Text("tDataStatus", dualMode ? "DataDual_4" : "DataSingle_0"));
                Element(xml, "MbfCountdown", "0");
                Element(xml, "HasFlowCellID", Text("gBoolean", "BooleanTrue_1C"));
                Element(xml, "Switch1", Text("gBoolean", switches[0] ? "BooleanTrue_1C" : "BooleanFalse_1B"));
                Element(xml, "Switch2", Text("gBoolean", switches[1] ? "BooleanTrue_1C" : "BooleanFalse_1B"));
                Channel(xml, "ChannelA", 0);
                Channel(xml, "ChannelB", 1);
                // The plot channels: the measured absorbances (B only in dual mode), each under its
                // channel id with the path of its value in this status.
                xml.Append("<PlotChannels>");
                Element(xml, "ChannelAAbsorbance", "ChannelA/Absorbance");
                if (dualMode)
                    Element(xml, "ChannelBAbsorbance", "ChannelB/Absorbance");
                xml.Append("</PlotChannels>");
                xml.Append("<LedAlarm><Text></Text><ID>0</ID></LedAlarm></TuvStatus>");
                statusDetail = xml.ToString();
            }
        }

        /// <summary>
        /// Nothing runs on the simulated detector, so there is nothing to stop.
        /// </summary>
        public void Stop(_InstrStopType stopType)
        {
        }

        #endregion

        #region ITUVDiagnostics

        public void SetLamp(sbyte on)
        {
            lock (this)
            {
                CheckIdentified();
                lampHours = LampHours;
                lampOn = on != 0;
                lampOnSince = DateTime.UtcNow;
            }
        }

        public void SetWavelength(int channel, float wavelength)
        {
            if (channel < 0 || channel > 1)
                throw new ArgumentOutOfRangeException("channel", channel, "No such channel");
            if (wavelength < MinWavelength || wavelength > MaxWavelength)
                throw new ArgumentOutOfRangeException("wavelength", wavelength, "Wavelength out of range");
            lock (this)
            {
                CheckIdentified();
                this.wavelength[channel] = wavelength;
            }
        }

        public void SetMode(int mode)
        {
            if (mode < 0 || mode > 1)
                throw new ArgumentOutOfRangeException("mode", mode, "No such mode");
            lock (this)
            {
                CheckIdentified();
                dualMode = mode == 1;
            }
        }

        public void AutoZero()
        {
            lock (this)
            {
                CheckIdentified();
                if (!lampOn)
                    throw new InvalidOperationException("Auto-zero needs the lamp on");
                offset[0] = Raw(0);
                offset[1] = Raw(1);
            }
        }

        public void CancelAutoZero(int channel)
        {
            if (channel < 0 || channel > 1)
                throw new ArgumentOutOfRangeException("channel", channel, "No such channel");
            lock (this)
            {
                CheckIdentified();
                offset[channel] = 0;
            }
        }

        public void SetFilterConfig(sbyte shutterIdle)
        {
            lock (this)
            {
                CheckIdentified();
                this.shutterIdle = shutterIdle != 0;
            }
        }

        public void SetFlowCellData(int type, string partNumber, string typeName, string serialNumber, float pathLength, float volume)
        {
            lock (this)
            {
                CheckIdentified();
                flowCellType = type;
                flowCellPartNumber = partNumber;
                flowCellTypeName = typeName;
                flowCellSerialNumber = serialNumber;
                flowCellPathLength = pathLength;
                flowCellVolume = volume;
            }
        }

        public void SetSerialNumber(string serialNumber)
        {
            lock (this)
            {
                CheckIdentified();
                this.serialNumber = serialNumber;
            }
        }

        public void MinimizeInitialization()
        {
            lock (this)
            {
                CheckIdentified();
                initializedAt = DateTime.UtcNow;
            }
        }

        public void ResetInstrument()
        {
            lock (this)
            {
                CheckIdentified();
                offset[0] = offset[1] = 0;
                initializedAt = DateTime.UtcNow.AddMilliseconds(InitializationTime);
            }
        }

        public void ResetNVRam()
        {
            lock (this)
            {
                CheckIdentified();
                wavelength[0] = wavelength[1] = DefaultWavelength;
                dualMode = false;
                shutterIdle = false;
                filterTimeConstant = DefaultFilterTimeConstant;
                flowCellMemDevRequired = false;
                switches[0] = switches[1] = false;
                ResetInstrument();
            }
        }

        public void SetFlowCellMemDevRequired(sbyte required)
        {
            lock (this)
            {
                CheckIdentified();
                flowCellMemDevRequired = required != 0;
            }
        }

        public void SetSwitchState(int sw, sbyte on)
        {
            if (sw < 0 || sw > 1)
                throw new ArgumentOutOfRangeException("sw", sw, "No such switch");
            lock (this)
            {
                CheckIdentified();
                switches[sw] = on != 0;
            }
        }

        public void Scan(float start, float end, float interval, out float[] absorbances)
        {
            if (start < MinWavelength || end > MaxWavelength || start > end || interval <= 0)
                throw new ArgumentOutOfRangeException("start", start, "No such scan range");
            lock (this)
            {
                CheckLampOn();
                absorbances = new float[(int)((end - start) / interval) + 1];
                for (int i = 0; i < absorbances.Length; i++)
                    absorbances[i] = Raw(start + i * interval);
            }
        }

        public void ResetLampHours()
        {
            lock (this)
            {
                CheckIdentified();
                lampHours = 0;
                lampOnSince = DateTime.UtcNow;
                hoursAtCalibration = 0;
            }
        }

        /// <summary>
        /// The wavelength scale drifts 0.001 nm with each lamp hour since the last calibration.
        /// </summary>
        public void CalibrateWavelength(out float error)
        {
            lock (this)
            {
                CheckLampOn();
                // The error here is computed from lamp hours, not measured against an emission
                // line as a detector does. For example, 500 h since the last calibration gives 0.5
                // nm. The calibration point then moves to the present hours, so a second call
                // right away gives 0.
                error = (float)((LampHours - hoursAtCalibration) * 0.001);
                hoursAtCalibration = LampHours;
            }
        }

        /// <summary>
        /// An ageing lamp is noisier and drifts more: both grow with its hours against the
        /// hours after which it is due for a change.
        /// </summary>
        public void NoiseAndDrift(out float noise, out float drift)
        {
            lock (this)
            {
                CheckLampOn();
                // Noise and drift are computed from lamp age here, not measured on a baseline as a
                // detector does. At 120 h the age is 120/2000 = 0.06, which gives a noise of
                // 1.06e-5 AU and a drift of 3e-5 AU/h.
                double age = LampHours / LampHoursThreshold;
                noise = (float)(1e-5 * (1 + age));
                drift = (float)(5e-4 * age);
            }
        }

        #endregion

        private void CheckIdentified()
        {
            if (id == null)
                throw new InvalidOperationException("The module is not identified");
        }

        private void CheckLampOn()
        {
            CheckIdentified();
            if (!lampOn)
                throw new InvalidOperationException("The lamp is off");
        }

        private double LampHours
        {
            // Lamp hours here grow with this process's wall-clock time while the lamp is on,
            // starting from 120 h, not from a lamp hour meter. For example, 30 minutes lit adds
            // 0.5 h.
            get { return lampHours + (lampOn ? (DateTime.UtcNow - lampOnSince).TotalHours : 0); }
        }

        /// <summary>
        /// The absorbance the channel reads before its offset: the flow cell's baseline, which
        /// falls as the wavelength rises.
        /// </summary>
        private float Raw(int channel)
        {
            return Raw(wavelength[channel]);
        }

        private static float Raw(float wavelength)
        {
            // This stub computes absorbance as a straight line in wavelength with no sample and no
            // noise, where a detector reports what it measures. At 254 nm, (700 - 254) / 500000
            // gives 0.000892 AU.
            return (MaxWavelength - wavelength) / 500000;
        }

        private void Channel(StringBuilder xml, string name, int channel)
        {
            xml.Append("<" + name + ">");
            Element(xml, "Absorbance", Number(lampOn ? Raw(channel) - offset[channel] : 0, "F4"));
            Element(xml, "Wavelength", Number(wavelength[channel], "F0"));
            Element(xml, "AutoZeroOffset", Number(offset[channel], "F4"));
            xml.Append("</" + name + ">");
        }

        private static void Element(StringBuilder xml, string name, string text)
        {
            xml.Append("<" + name + ">" + System.Security.SecurityElement.Escape(text) + "</" + name + ">");
        }

        private static string Number(double value, string format)
        {
            return value.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The text of an ICS enumeration value from the detector's table; the id itself when the
        /// table is not there.
        /// </summary>
        private static string Text(string type, string enumId)
        {
            if (icsTable == null)
            {
                XmlDocument table = new XmlDocument();
                string path = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ICS"), "TUV.xml");
                if (File.Exists(path))
                    table.Load(path);
                icsTable = table;
            }
            XmlNode node = icsTable.SelectSingleNode(string.Format("/ICS/Type[@name='{0}']/Enum[@id='{1}']", type, enumId));
            return node == null ? enumId : node.InnerText;
        }
    }
}
