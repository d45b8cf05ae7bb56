/*
 * Holds column manager startup and shutdown values and converts each set to and from an XML
 * string. Set parses a string into the public fields and ToString writes the same shape back, so
 * one object's ToString output can be given to another object's Set to copy its values. The
 * startup pair uses flat elements under a Startup root. The shutdown pair uses named Setting
 * entries under Shutdown/Settings.
 */
using System;
using System.Text;
using System.Xml;
using System.Globalization;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Parameter base.
    /// </summary>
    public abstract class CMParameters
    {
        /// <summary>
        /// Each subclass reads only the format its own ToString writes, and the subclasses handle
        /// bad input differently.
        /// </summary>
        public abstract void Set(string xml);
    }

	/// <summary>
	/// Column Manager startup parameters.
	/// </summary>
    public class CMStartupParameters : CMParameters
    {
        public const String temperatureName = "Temperature";
        public const String valvePositionName = "ValvePosition";

        /// <summary>
        /// Number of decimals ToString writes for temperature; the settings store also rounds
        /// stored temperatures to this many places.
        /// </summary>
        public const int temperaturePrecision = 1;         //!< temperature precision

        public Single temperature = 0.0f;   //!< temperature
        /// <summary>
        /// Starts at 1, so a new object carries valve position 1 and temperature 0.
        /// </summary>
        public int valvePosition = 1;   //!< valve position

        public CMStartupParameters()
        {
        }

        /// <summary>
        /// Copies field by field; a null src throws NullReferenceException.
        /// </summary>
        public CMStartupParameters(CMStartupParameters src)
        {
            temperature = src.temperature;
            valvePosition = src.valvePosition;
        }

        public CMStartupParameters(String xml)
        {
            this.Set(xml);
        }

        public override void Set(string xml)
        {
            // Every failure is swallowed: malformed XML, a missing element (the indexer returns
            // null, so InnerText throws), or unparseable text. Fields not yet assigned keep their
            // old values. Temperature is set first, so input with a valid Temperature but a bad
            // ValvePosition updates only the temperature. The root element's name is never
            // checked.
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(xml);
                System.Xml.XmlElement config = doc.DocumentElement;
                // Parsed with the invariant culture so "37.5" reads the same on a machine that
                // uses a comma decimal separator.
                temperature = Convert.ToSingle(config[temperatureName].InnerText, System.Globalization.NumberFormatInfo.InvariantInfo);
                valvePosition = Convert.ToInt32(config[valvePositionName].InnerText);
            }
            catch (Exception) {}
        }

        /// <summary>
        /// Writes the temperature with temperaturePrecision decimals, e.g. 37.25 becomes 37.3 with
        /// the invariant culture's decimal separator, matching how Set parses it.
        /// </summary>
        public override String ToString()
        {
            String xml = String.Format("<Startup>" +
                String.Format(CultureInfo.InvariantCulture, "<{0}>{1:F" + temperaturePrecision.ToString() + "}</{0}>", temperatureName, temperature) +
                String.Format("<{0}>{1}</{0}>", valvePositionName, valvePosition) +
                "</Startup>");
            return xml;
        }
    }

    /// <summary>
    /// Column Manager shutdown parameters.
    /// </summary>
    public class CMShutdownParameters : CMParameters
    {
        public const String shutdownTemperatureOffName = "ShutdownTemperatureOff";
        public const String shutdownValveBypassName = "ShutdownValveBypass";

        public bool shutdownTemperatureOff = true;
        public bool shutdownValveBypass = true;

        public CMShutdownParameters()
        {
        }

        public CMShutdownParameters(CMShutdownParameters src)
        {
            shutdownTemperatureOff = src.shutdownTemperatureOff;
            shutdownValveBypass = src.shutdownValveBypass;
        }

        public CMShutdownParameters(String xml)
        {
            this.Set(xml);
        }

        public override void Set(string xml)
        {
            // Unlike the startup Set, nothing is caught here. Bad XML throws from LoadXml. A
            // missing Setting makes SelectSingleNode return null, and InnerText then throws
            // NullReferenceException.
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(xml);
            System.Xml.XmlElement config = doc.DocumentElement;
            // The leading // searches the whole document for a Setting whose name attribute
            // matches, not only the part under config. Only the exact lowercase text "true" gives
            // true; "True" or "1" gives false.
            XmlNode node = config.SelectSingleNode(String.Format("//Settings/Setting[@name='{0}']/Value", shutdownTemperatureOffName));
            shutdownTemperatureOff = (node.InnerText == "true");
            node = config.SelectSingleNode(String.Format("//Settings/Setting[@name='{0}']/Value", shutdownValveBypassName));
            shutdownValveBypass = (node.InnerText == "true");
        }

        public override String ToString()
        {            
            StringBuilder xml = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            // Fragment conformance and no declaration keep the result a bare element string.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;
            XmlWriter w = XmlWriter.Create(xml, settings);
            w.WriteStartElement("Shutdown");
            w.WriteStartElement("Settings");
            // shutdownTemperatureOff
            w.WriteStartElement("Setting");
            w.WriteAttributeString("name", shutdownTemperatureOffName);
            w.WriteElementString("Value", shutdownTemperatureOff ? "true" : "false");
            // Detail is always written empty, and Set never reads it.
            w.WriteElementString("Detail", "");
            w.WriteEndElement(); //Setting
            // shutdownValveBypass
            w.WriteStartElement("Setting");
            w.WriteAttributeString("name", shutdownValveBypassName);
            w.WriteElementString("Value", shutdownValveBypass ? "true" : "false");
            w.WriteElementString("Detail", "");
            w.WriteEndElement(); //Setting
            w.WriteEndElement(); //Settings
            w.WriteEndElement(); //Shutdown
            w.Flush();
            // Close flushes the writer into the StringBuilder, so it must come before
            // xml.ToString().
            w.Close();
            return xml.ToString();
	    }
    }
}
