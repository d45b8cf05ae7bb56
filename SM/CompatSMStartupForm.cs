/*
 * Keeps one instrument configuration's startup choices and moves them between three places: the
 * default values, a flat Startup XML string, and a per-configuration key in the machine registry.
 * Those choices are solvent wash and purge, wash time, purge cycles, sample and column
 * temperatures, seal characterization and the lamp. CompatSMStartupSettings does the converting
 * and the registry reads and writes. CompatSMStartupParameters holds the values as public fields,
 * reached through string-keyed getters and setters. The keys of those getters and setters are the
 * name constants of the settings class, so both classes must agree on those names.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Talrelor.ACQUITY;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Pairs a live parameter set with an untouched default set. SetDefaults copies the defaults
    /// over the live values, while Set and Restore overwrite the live values in place. ToString
    /// writes its XML tags as literals, but Set finds elements through the constants and the
    /// literal LampOn, so renaming a tag must be done in both places.
    /// </summary>
    internal class CompatSMStartupSettings : SysStartupSettings
    {
        /// <summary>
        /// These keys are shared by the getters and setters of CompatSMStartupParameters and by the
        /// registry value names. Except for the lamp, they are also the XML element names.
        /// </summary>
        public const string washName = "WashSolvent";
        public const string purgeName = "PurgeSolvent";
        public const string washTimeName = "WashTime";
        public const string purgeCyclesName = "PurgeCycles";
        public const string sampleTemperatureName = "SampleTemperature";
        public const string columnTemperatureName = "ColumnTemperature";
        public const string characterizeSealName = "CharacterizeSeal";
        public const string lampOnName = "Lamp";
        /// <summary>
        /// This is the path under HKEY_LOCAL_MACHINE to which the constructor appends the
        /// instrument type and the configuration id.
        /// </summary>
        public const string rootKeyName = "Software\\Talrelor\\Instruments";

        public CompatSMStartupParameters parameters = new CompatSMStartupParameters();
        /// <summary>
        /// Never reassigned; it holds the field initializers of CompatSMStartupParameters and is
        /// the source that SetDefaults copies.
        /// </summary>
        public readonly CompatSMStartupParameters defaults = new CompatSMStartupParameters();

        /// <summary>
        /// Restore and Store both open this path, so it decides which configuration a settings
        /// object reads and writes.
        /// </summary>
        public string smKeyName;
        private string configName;

        // Text prompts in the startup stages
        private bool enablePrime = true;
        private bool enableEquil = true;
        private bool enableCharacterize = true;

        IdentityInfo identityInfo = null;

        /// <summary>
        /// Leaves configName, smKeyName and identityInfo unset; only the id constructor builds the
        /// registry path that Restore and Store need.
        /// </summary>
        private CompatSMStartupSettings()
        {
        }

        public CompatSMStartupSettings(string id)
        {
            configName = id;
            identityInfo = Identity.Info();

            // The instrument type from the identity info chooses the branch. For example, type T
            // and id 3 give rootKeyName\T\Configurations\3\Startup Settings.
            smKeyName = string.Format("{0}\\{1}\\Configurations\\{2}\\Startup Settings", rootKeyName, identityInfo.InstrumentType, id);
        }

        public override void SetDefaults()
        {
            // Makes a fresh copy, so later edits to parameters leave defaults as they were.
            parameters = new CompatSMStartupParameters(defaults);
        }

        public override void SetNanoDefaults()
        {
            //uAMT Setting wont apply to AMT instrument
        }

        /// <summary>
        /// Fills parameters from a document shaped like the one ToString writes. Each of the eight
        /// elements must be present: a missing one makes the indexer return null, and the InnerText
        /// access then throws. Fields set before that point stay changed.
        /// </summary>
        public override void Set(string xml)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(xml);
            System.Xml.XmlElement xe = doc.DocumentElement;
            // A boolean is true only for the exact text "true"; "True" or "1" gives false.
            parameters.SetBoolean(washName, (xe[washName].InnerText == "true"));
            parameters.SetBoolean(purgeName, (xe[purgeName].InnerText == "true"));
            // Wash time and purge cycles are converted with the current culture and throw on text
            // that does not parse. The temperatures below instead fall back to 0.
            parameters.SetFloat(washTimeName, Convert.ToSingle(xe[washTimeName].InnerText));
            parameters.SetInt(purgeCyclesName, Convert.ToInt32(xe[purgeCyclesName].InnerText));
            double d;
            string str = xe[sampleTemperatureName].InnerText;
            // Parsing uses the current culture, matching the F2 format in ToString, so a value
            // round-trips on the same machine. In a culture with a '.' decimal point, "25.50"
            // gives 25.5, while "n/a" gives 0.
            if (double.TryParse(str, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo, out d))
                parameters.SetFloat(sampleTemperatureName, (float)d);
            else
                parameters.SetFloat(sampleTemperatureName, 0);

            str = xe[columnTemperatureName].InnerText;
            if (double.TryParse(str, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo, out d))
                parameters.SetFloat(columnTemperatureName, (float)d);
            else
                parameters.SetFloat(columnTemperatureName, 0);

            parameters.SetBoolean(characterizeSealName, (xe[characterizeSealName].InnerText == "true"));
            // The lamp element is named LampOn, as ToString writes it, while its parameter key is
            // Lamp.
            parameters.SetBoolean(lampOnName, (xe["LampOn"].InnerText == "true"));
        }

        public override string ToString()
        {
            // Every value is true, false or a number, so nothing is escaped. Wash time uses the
            // default float format and the temperatures two decimals; under a '.' decimal culture,
            // 25 becomes 25.00.
            string xmlString =
                "<Startup>" +
                "<WashSolvent>" + (parameters.GetBoolean(washName) ? "true" : "false") + "</WashSolvent>" +
                "<PurgeSolvent>" + (parameters.GetBoolean(purgeName) ? "true" : "false") + "</PurgeSolvent>" +
                "<WashTime>" + parameters.GetFloat(washTimeName).ToString() + "</WashTime>" +
                "<PurgeCycles>" + parameters.GetInt(purgeCyclesName).ToString() + "</PurgeCycles>" +
                "<SampleTemperature>" + parameters.GetFloat(sampleTemperatureName).ToString("F2", System.Globalization.NumberFormatInfo.CurrentInfo) + "</SampleTemperature>" +
                "<ColumnTemperature>" + parameters.GetFloat(columnTemperatureName).ToString("F2", System.Globalization.NumberFormatInfo.CurrentInfo) + "</ColumnTemperature>" +
                "<CharacterizeSeal>" + (parameters.GetBoolean(characterizeSealName) ? "true" : "false") + "</CharacterizeSeal>" +
                "<LampOn>" + (parameters.GetBoolean(lampOnName) ? "true" : "false") + "</LampOn>" +
                "</Startup>";

            return xmlString;
        }

        public override void Restore()
        {
            // The key is opened read-only where it is present, so a user who may not write the
            // machine's settings can read them; CreateSubKey makes it if it is absent, and a
            // first run reads the fallbacks, which the getters write to it.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(smKeyName) ?? Registry.LocalMachine.CreateSubKey(smKeyName))
            {
                // When the key is null, parameters are left exactly as they were.
                if (key != null)
                {
                    // Seal characterization is never read back: each Restore clears it and Store
                    // does not write it. It stays false until Set or a caller changes the public
                    // parameters.
                    parameters.SetBoolean(characterizeSealName, false);
                    // The third arguments repeat the field initializers of
                    // CompatSMStartupParameters: wash and purge on, wash time 15, 5 purge cycles,
                    // both temperatures 0, lamp on.
                    parameters.SetBoolean(washName, GetBoolean(key, washName, true));
                    parameters.SetBoolean(purgeName, GetBoolean(key, purgeName, true));
                    parameters.SetFloat(washTimeName, GetFloat(key, washTimeName, 15));
                    parameters.SetInt(purgeCyclesName, GetInt(key, purgeCyclesName, 5));
                    parameters.SetFloat(sampleTemperatureName, GetFloat(key, sampleTemperatureName, 0));
                    parameters.SetFloat(columnTemperatureName, GetFloat(key, columnTemperatureName, 0));
                    parameters.SetBoolean(lampOnName, GetBoolean(key, lampOnName, true));
                    return;
                }
            }
        }

        /// <summary>
        /// CreateSubKey opens the key for writing, creating it if absent. Seven of the eight
        /// parameters are written; seal characterization is the one left out.
        /// </summary>
        public override void Store()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(smKeyName))
            {
                if (key != null)
                {
                    SetBoolean(key, washName, parameters.GetBoolean(washName));
                    SetBoolean(key, purgeName, parameters.GetBoolean(purgeName));
                    SetFloat(key, washTimeName, parameters.GetFloat(washTimeName));
                    SetInt(key, purgeCyclesName, parameters.GetInt(purgeCyclesName));
                    SetFloat(key, sampleTemperatureName, parameters.GetFloat(sampleTemperatureName));
                    SetFloat(key, columnTemperatureName, parameters.GetFloat(columnTemperatureName));
                    SetBoolean(key, lampOnName, parameters.GetBoolean(lampOnName));
                }
            }
        }

        public override string ConfigName
        {
            get
            {
                return configName;
            }
        }
    }

    // This class mimics A10/A20 Startup Settings in A10/A20Series SW... 

    public class CompatSMStartupParameters
    {
        // wash solvent
        public bool washSolvent = true;

        // purge solvent
        public bool purgeSolvent = true;

        // solvent wash time (15 min)
        public float washTime = 15;

        // number of purge cycles (5 times)
        public int purgeCycles = 5;

        // the sample temperature
        public float sampleTemperature = 0;

        // the column temperature
        public float columnTemperature = 0;

        // seal characterization
        public bool characterizeSeal = false;

        // the UV flasher lamp
        public bool lampOn = true;

        public CompatSMStartupParameters()
        {
        }

        /// <summary>
        /// Copies all eight fields. A new field must be added here, to the getters and setters
        /// below, and to Set, ToString, Restore and Store, or it is lost in SetDefaults and in
        /// round trips.
        /// </summary>
        public CompatSMStartupParameters(CompatSMStartupParameters src)
        {
            this.washSolvent = src.washSolvent;
            this.purgeSolvent = src.purgeSolvent;
            this.washTime = src.washTime;
            this.purgeCycles = src.purgeCycles;
            this.sampleTemperature = src.sampleTemperature;
            this.columnTemperature = src.columnTemperature;
            this.characterizeSeal = src.characterizeSeal;
            this.lampOn = src.lampOn;
        }

        /// <summary>
        /// Returns -1 for any name that is not one of the three float keys; for example, GetFloat
        /// with purgeCyclesName gives -1 rather than 5.
        /// </summary>
        public float GetFloat(string name)
        {
            float ret = -1.0f;
            if (name.CompareTo(CompatSMStartupSettings.washTimeName) == 0) ret = washTime;
            if (name.CompareTo(CompatSMStartupSettings.sampleTemperatureName) == 0) ret = sampleTemperature;
            if (name.CompareTo(CompatSMStartupSettings.columnTemperatureName) == 0) ret = columnTemperature;
            return ret;
        }

        /// <summary>
        /// Only purgeCycles is an int key; any other name gives -1.
        /// </summary>
        public int GetInt(string name)
        {
            int ret = -1;
            if (name.CompareTo(CompatSMStartupSettings.purgeCyclesName) == 0) ret = purgeCycles;
            return ret;
        }

        /// <summary>
        /// An unknown name gives false, which cannot be told apart from a stored false.
        /// </summary>
        public bool GetBoolean(string name)
        {
            bool ret = false;
            if (name.CompareTo(CompatSMStartupSettings.washName) == 0) ret = washSolvent;
            else if (name.CompareTo(CompatSMStartupSettings.purgeName) == 0) ret = purgeSolvent;
            else if (name.CompareTo(CompatSMStartupSettings.characterizeSealName) == 0) ret = characterizeSeal;
            else if (name.CompareTo(CompatSMStartupSettings.lampOnName) == 0) ret = lampOn;
            return ret;
        }

        /// <summary>
        /// This setter and the two below ignore any name outside their own keys; for example,
        /// SetBoolean(washTimeName, true) changes nothing.
        /// </summary>
        public void SetBoolean(string name, bool sw)
        {
            if (name.CompareTo(CompatSMStartupSettings.washName) == 0) washSolvent = sw;
            else if (name.CompareTo(CompatSMStartupSettings.purgeName) == 0) purgeSolvent = sw;
            else if (name.CompareTo(CompatSMStartupSettings.characterizeSealName) == 0) characterizeSeal = sw;
            else if (name.CompareTo(CompatSMStartupSettings.lampOnName) == 0) lampOn = sw;
        }

        public void SetFloat(string name, float f)
        {
            if (name.CompareTo(CompatSMStartupSettings.washTimeName) == 0) washTime = f;
            else if (name.CompareTo(CompatSMStartupSettings.sampleTemperatureName) == 0) sampleTemperature = f;
            else if (name.CompareTo(CompatSMStartupSettings.columnTemperatureName) == 0) columnTemperature = f;
        }

        public void SetInt(string name, int i)
        {
            if (name.CompareTo(CompatSMStartupSettings.purgeCyclesName) == 0) purgeCycles = i;
        }

    }
}
