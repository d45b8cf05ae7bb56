// Stand-in for the PDA detector's driver (a COM server that can't be had here): a simulated
// photodiode-array detector of 512 diodes over 190-800 nm, with a deuterium lamp, a shutter wheel
// that holds an erbium filter, and a mercury lamp in its wavelength reference unit. Its spectra
// are computed from the lamp, the shutter position and the exposure.
using System;
using System.Collections.Generic;
using System.Xml;
using INSTRUMENTIFCLib;

namespace AltusA30PDAServerLib
{
    /// <summary>
    /// A simulated PDA detector.
    /// </summary>
    public class PDAServerClass : IPDADiagnostics, IInstrument3, IDetector
    {
        /// <summary>
        /// Diodes of the array.
        /// </summary>
        public const int NumDiodes = 512;

        private const int ShutterBlocked = 0;
        private const int ShutterDeuterium = 1;
        private const int ShutterErbium = 2;
        private const int ShutterMercury = 3;

        private const float FullScale = 1048575f;       // counts of a full diode
        private const float DarkOffset = 400f;          // counts
        private const float DarkCurrent = 2f;           // counts a ms
        private const float LineWidth = 1.5f;          // diodes: the slit's image (half height)
        private const float ErbiumBandWidth = 6f;       // nm (half height)

        // Where the optics put the light: the wavelengths of the first and the last diode.
        private const float OpticsLambda1 = 188.3f;
        private const float OpticsLambda512 = 801.7f;

        private static readonly float[] DeuteriumLines = { 486.142f, 656.1f };
        private static readonly float[] DeuteriumLineRates = { 1500f, 3000f };
        private static readonly float[] ErbiumBands = { 256.46f, 378.914f, 521.4f };
        private static readonly float[] MercuryLines = { 253.6517f, 312.889f, 404.6563f, 435.8328f, 546.0735f };
        private static readonly float[] MercuryLineRates = { 18000f, 600f, 500f, 750f, 700f };

        private string id = null;
        private bool isExclusive = false;
        private int shutterPosition = ShutterBlocked;
        private float lambda1 = 188.5f;
        private float lambda512 = 801.5f;
        private int calType = 0;
        private Dictionary<string, string> properties = new Dictionary<string, string>();

        #region IInstrument

        /// <summary>
        /// Binds the detector to its id and registers it in the directory of modules.
        /// </summary>
        public void Identify(string id, int timeout)
        {
            this.id = id;
            Instruments.Register(id, this);
        }

        public void RequestExclusive(string requester, out sbyte granted)
        {
            lock (this)
            {
                granted = (sbyte)(isExclusive ? 0 : 1);
                isExclusive = true;
            }
        }

        public void ReleaseExclusive()
        {
            lock (this)
                isExclusive = false;
        }

        /// <summary>
        /// The detector's configuration document.
        /// </summary>
        public void GetConfiguration(out string configuration)
        {
            string serial = id == null ? "" : id.Substring(id.IndexOf('#') + 1);
            configuration = string.Format(
                "<PDAConfig><SerialNumber>{0}</SerialNumber><FirmwareVersion>1.00</FirmwareVersion><ProductName>PDA Detector</ProductName>" +
                "<DetectorType>0</DetectorType><MaxWavelength>800</MaxWavelength><NumDiodes>{1}</NumDiodes></PDAConfig>",
                serial, NumDiodes);
        }

        /// <summary>
        /// The detector's state: not found until identified, then idle; and its status document,
        /// whose plot channel is the shutter position.
        /// </summary>
        public void GetStatusDetail(out _InstrStatus status, out sbyte state, out string statusDetail)
        {
            lock (this)
            {
                status = id == null ? _InstrStatus.InstrStatus_NOTFOUND : _InstrStatus.InstrStatus_IDLE;
                state = 0;
                statusDetail = string.Format(
                    "<PDAStatus><State>Idle</State><IsExclusive>{0}</IsExclusive><LampOn>{1}</LampOn><ShutterPosition>{2}</ShutterPosition>" +
                    "<PlotChannels><ShutterPosition>ShutterPosition</ShutterPosition></PlotChannels></PDAStatus>",
                    isExclusive ? "true" : "false", LampOn ? "true" : "false", shutterPosition);
            }
        }

        /// <summary>
        /// The detector acquires only on request, so there is nothing to stop.
        /// </summary>
        public void Stop(_InstrStopType stopType)
        {
        }

        /// <summary>
        /// Stores each property of a SetProperty document; "LampOn" lights or puts out the
        /// deuterium lamp.
        /// </summary>
        public void SetProperty(string propertyXml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(propertyXml);
            lock (this)
            {
                foreach (XmlElement property in doc.DocumentElement.SelectNodes("Property"))
                    properties[property.GetAttribute("name")] = property.InnerText;
            }
        }

        #endregion

        #region IPDADiagnostics

        public bool SetShutterPosition(int position)
        {
            if (position < ShutterBlocked || position > ShutterMercury)
                return false;
            lock (this)
                shutterPosition = position;
            return true;
        }

        public bool ReadEnergy(float exposureTime, int position, out float[] energy)
        {
            lock (this)
            {
                if (position != shutterPosition || exposureTime <= 0)
                {
                    energy = new float[0];
                    return false;
                }
                energy = new float[NumDiodes];
                for (int diode = 0; diode < NumDiodes; diode++)
                    energy[diode] = Math.Min(FullScale, DarkOffset + DarkCurrent * exposureTime + exposureTime * Rate(diode));
                return true;
            }
        }

        public bool GetCalibrationConstants(out float lambda1, out float lambda512, out int calType)
        {
            lock (this)
            {
                lambda1 = this.lambda1;
                lambda512 = this.lambda512;
                calType = this.calType;
            }
            return true;
        }

        public bool SetCalibrationConstants(float lambda1, float lambda512, int calType)
        {
            if (!(lambda1 > 0 && lambda512 > lambda1))
                return false;
            lock (this)
            {
                this.lambda1 = lambda1;
                this.lambda512 = lambda512;
                this.calType = calType;
            }
            return true;
        }

        /// <summary>
        /// Blocks the light path, as at power-up.
        /// </summary>
        public void ResetInstrument()
        {
            SetShutterPosition(ShutterBlocked);
        }

        #endregion

        /// <summary>
        /// The deuterium lamp: lit unless the LampOn property says false.
        /// </summary>
        private bool LampOn
        {
            get
            {
                string lampOn;
                return !properties.TryGetValue("LampOn", out lampOn) || lampOn != "false";
            }
        }

        /// <summary>
        /// Counts a ms that reach a diode at the current shutter position.
        /// </summary>
        private float Rate(int diode)
        {
            float lambda = OpticsLambda1 + (OpticsLambda512 - OpticsLambda1) * diode / (NumDiodes - 1);
            switch (shutterPosition)
            {
                case ShutterDeuterium:
                    return LampOn ? Deuterium(diode, lambda) : 0f;
                case ShutterErbium:
                    return LampOn ? Deuterium(diode, lambda) * ErbiumTransmission(lambda) : 0f;
                case ShutterMercury:
                    float rate = 0f;
                    for (int i = 0; i < MercuryLines.Length; i++)
                        rate += MercuryLineRates[i] * Peak(diode, Diode(MercuryLines[i]), LineWidth);
                    return rate;
                default:
                    return 0f;
            }
        }

        /// <summary>
        /// The deuterium lamp: a continuum highest near 230 nm with its two Balmer lines.
        /// </summary>
        private static float Deuterium(int diode, float lambda)
        {
            float rate = 8000f * (0.15f + 0.85f * (float)Math.Exp(-Math.Pow((lambda - 230f) / 90f, 2)));
            for (int i = 0; i < DeuteriumLines.Length; i++)
                rate += DeuteriumLineRates[i] * Peak(diode, Diode(DeuteriumLines[i]), LineWidth);
            return rate;
        }

        /// <summary>
        /// The erbium filter: 85 % clear, with its absorption bands taking up to 40 % more.
        /// </summary>
        private static float ErbiumTransmission(float lambda)
        {
            float transmission = 0.85f;
            for (int i = 0; i < ErbiumBands.Length; i++)
                transmission *= 1f - 0.4f * Peak(lambda, ErbiumBands[i], ErbiumBandWidth);
            return transmission;
        }

        /// <summary>
        /// The (fractional) diode that the optics put a wavelength on.
        /// </summary>
        private static float Diode(float lambda)
        {
            return (lambda - OpticsLambda1) / (OpticsLambda512 - OpticsLambda1) * (NumDiodes - 1);
        }

        /// <summary>
        /// A gaussian of height 1 and this width at half height.
        /// </summary>
        private static float Peak(float x, float centre, float width)
        {
            return (float)Math.Exp(-4.0 * Math.Log(2.0) * Math.Pow((x - centre) / width, 2));
        }
    }
}
