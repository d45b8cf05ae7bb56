/*
 * Holds the sample manager's startup settings and converts them to and from a flat Startup XML
 * document with one child element per setting. ToString writes all seven elements, with times and
 * temperatures to one decimal in the invariant format. Set reads such a document back and changes
 * only the settings whose elements are present. The element names are shared constants, so both
 * directions use the same names.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Sample manager startup parameters.
    /// </summary>
    public class SMStartupParameters
    {
        public const String washSolventName = "WashSolvent";
        public const String washTimeName = "WashTime";
        public const String purgeSolventName = "PurgeSolvent";
        public const String purgeCyclesName = "PurgeCycles";
        public const String characterizeSealName = "CharacterizeSeal";
        public const String sampleTemperatureName = "SampleTemperature";
        public const String columnTemperatureName = "ColumnTemperature";

        /// <summary>
        /// Used as the F format's digit count: with 1, a wash time of 15 is written "15.0" and any
        /// value is rounded to one decimal, so a round trip through ToString and Set can change it.
        /// </summary>
        public const int precision = 1;         //!< precision of the times and temperatures

        public bool washSolvent = true;         //!< wash with solvent
        public float washTime = 15.0f;          //!< solvent wash time, minutes
        public bool purgeSolvent = true;        //!< purge the solvent
        public int purgeCycles = 5;             //!< number of purge cycles
        public bool characterizeSeal = false;   //!< characterize the needle seal
        public float sampleTemperature = 0.0f;  //!< sample temperature, 0 for off
        public float columnTemperature = 0.0f;  //!< column temperature, 0 for off

        public SMStartupParameters()
        {
        }

        /// <summary>
        /// Sets the parameters that a Startup document holds; the others keep their values.
        /// </summary>
        public void Set(string xml)
        {
            // A null resolver keeps the loader from fetching any external resource the document
            // names; only the root's child elements are read, and the root's name is not checked.
            XmlDocument doc = new XmlDocument() { XmlResolver = null };
            doc.LoadXml(xml);
            XmlElement config = doc.DocumentElement;
            // Settings are read in this order; text that does not parse throws out of Set, leaving
            // earlier settings changed and later ones as they were.
            washSolvent = GetBoolean(config, washSolventName, washSolvent);
            washTime = GetFloat(config, washTimeName, washTime);
            purgeSolvent = GetBoolean(config, purgeSolventName, purgeSolvent);
            // Purge cycles are read inline as an integer, keeping the current value when the
            // element is absent, as the helpers do.
            if (config[purgeCyclesName] != null)
                purgeCycles = Convert.ToInt32(config[purgeCyclesName].InnerText, NumberFormatInfo.InvariantInfo);
            characterizeSeal = GetBoolean(config, characterizeSealName, characterizeSeal);
            sampleTemperature = GetFloat(config, sampleTemperatureName, sampleTemperature);
            columnTemperature = GetFloat(config, columnTemperatureName, columnTemperature);
        }

        private static bool GetBoolean(XmlElement config, string name, bool value)
        {
            // Only the exact text "true" gives true, so "True" or "1" gives false.
            return config[name] == null ? value : config[name].InnerText == "true";
        }

        private static float GetFloat(XmlElement config, string name, float value)
        {
            return config[name] == null ? value : Convert.ToSingle(config[name].InnerText, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// The Startup document of the parameters, numbers in the invariant format.
        /// </summary>
        public override String ToString()
        {
            StringBuilder xml = new StringBuilder("<Startup>");
            Append(xml, washSolventName, washSolvent ? "true" : "false");
            // The invariant format writes a point as the decimal separator whatever the machine's
            // culture, matching what Set parses.
            Append(xml, washTimeName, washTime.ToString("F" + precision, NumberFormatInfo.InvariantInfo));
            Append(xml, purgeSolventName, purgeSolvent ? "true" : "false");
            Append(xml, purgeCyclesName, purgeCycles.ToString(NumberFormatInfo.InvariantInfo));
            Append(xml, characterizeSealName, characterizeSeal ? "true" : "false");
            Append(xml, sampleTemperatureName, sampleTemperature.ToString("F" + precision, NumberFormatInfo.InvariantInfo));
            Append(xml, columnTemperatureName, columnTemperature.ToString("F" + precision, NumberFormatInfo.InvariantInfo));
            return xml.Append("</Startup>").ToString();
        }

        private static void Append(StringBuilder xml, string name, string value)
        {
            // Values are inserted unescaped; the values written here are only numbers and true or
            // false.
            xml.AppendFormat("<{0}>{1}</{0}>", name, value);
        }
    }
}
