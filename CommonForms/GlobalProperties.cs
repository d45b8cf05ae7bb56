/*
 * Reads and writes instrument startup and shutdown values in the shared settings XML file, and for
 * legacy code in registry keys. SysStartupSettings2 turns each typed Get or Store call into a
 * string lookup, and the isAMT and isShutdown flags fixed at construction decide where it looks.
 * Overloads without an XmlDocument load the file under AcquitySettingsLock, and the Store
 * overloads save it back. The column manager subclasses pair a live parameter object with a
 * defaults object. Restore fills the live object from the file, falling back to the defaults,
 * Store writes it out, and both return its XML.
 */
using System;
using System.Xml;
using Microsoft.Win32;
using System.Globalization;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Base class for instrument settings classes
    /// </summary>
    public abstract class SysStartupSettings2
    {
        /// <summary>
        /// Both flags are set only by the constructor and choose the paths GetSetting and
        /// StoreString use.
        /// </summary>
        private bool isAMT = false;
        private bool isShutdown =  false;

        /// <summary>
        /// Private, so every subclass must supply both flags.
        /// </summary>
        private SysStartupSettings2()
        {
        }

        public SysStartupSettings2(bool _isAMT, bool _isShutdown)
        {
            isAMT = _isAMT;
            isShutdown = _isShutdown;
        }

        /// <summary>
        /// Set instrument configurable settings to factory default.
        /// </summary>
        public abstract void SetDefaults();

        public abstract void SetNanoDefaults();

        public abstract void Set(string xml);

        /// <summary>
        /// Restore values from AcquitySettings.XML
        /// </summary>
        /// <returns>XML string containing restored values</returns>
        public abstract string Restore();

        /// <summary>
        /// Store values to AcquitySettings.XML
        /// </summary>
        /// <returns>XML string containing stored values</returns>
        public abstract string Store();

        /// <summary>
        /// Passed through ElementName to name the element under which this object's properties sit.
        /// </summary>
        public abstract string ConfigName { get; }

        private string GetSetting(XmlDocument doc, string propertyName)
        {
            string setting;
            string elementName = AcquitySettings.ElementName(ConfigName);
            // With isAMT, the value lives in the Automation section with no form, and the property
            // path carries the config element. Example: ConfigName "CM 1" and property
            // "Temperature" give elementName "CM_1" and the path
            // "StartupShutdown/CM_1/Temperature". LoadSetting searches that as
            // //Automation/System_<system>/StartupShutdown/CM_1/Temperature, where <system>
            // becomes "none" if SystemName is empty. Otherwise the form argument is "Startup/CM_1"
            // or "Shutdown/CM_1", chosen by isShutdown.
            if (isAMT)
                setting = AcquitySettings.LoadSetting(doc, "Automation", null, string.Format("StartupShutdown/{0}/{1}", elementName, propertyName));
            else
                setting = AcquitySettings.LoadPersistentSetting(doc, string.Format("{0}/{1}", (isShutdown ? "Shutdown" : "Startup"), elementName), propertyName);
            return setting;
        }

        private string GetSetting(string propertyName)
        {
            string setting = null;
            XmlDocument xmldoc;
            // The lock is held only while loading and reading. The using block releases it even
            // when Load throws, and that exception still reaches the caller.
            using (AcquitySettingsLock l = new AcquitySettingsLock())
            {
                xmldoc = new XmlDocument();
                xmldoc.Load(AcquitySettings.SettingsFilePath);
                setting = GetSetting(xmldoc, propertyName);
            }
            return setting;
        }

        public string GetString(XmlDocument doc, string propertyName, string defaultValue)
        {
            // A stored empty string is returned as is; only an absent element yields defaultValue.
            string setting, retval = defaultValue;
            setting = GetSetting(doc, propertyName);
            if (setting != null)
                retval = setting;
            return retval;
        }

        public string GetString(string propertyName, string defaultValue)
        {
            string setting, retval = defaultValue;
            setting = GetSetting(propertyName);
            if (setting != null)
                retval = setting;
            return retval;
        }

        public void StoreString(XmlDocument doc, string propertyName, string propertyValue)
        {
            string elementName = AcquitySettings.ElementName(ConfigName);
            // Uses the same paths as GetSetting, so a value stored here is found by the matching
            // Get. In the AMT branch, StoreSetting creates any missing section, System_ element
            // and path parts. It writes nothing if the document has no Settings element.
            if (isAMT)
                AcquitySettings.StoreSetting(doc, "Automation", null, string.Format("StartupShutdown/{0}/{1}", elementName, propertyName), propertyValue);
            else
                AcquitySettings.StorePersistentSetting(doc, string.Format("{0}/{1}", (isShutdown ? "Shutdown" : "Startup"), elementName), propertyName, propertyValue);
        }

        public void StoreString(string propertyName, string propertyValue)
        {
            XmlDocument xmldoc;
            // Loading, changing and saving all happen under one hold of the lock, so another
            // holder cannot save in between and lose this write.
            using (AcquitySettingsLock l = new AcquitySettingsLock())
            {
                xmldoc = new XmlDocument();
                xmldoc.Load(AcquitySettings.SettingsFilePath);
                StoreString(xmldoc, propertyName, propertyValue);
                xmldoc.Save(AcquitySettings.SettingsFilePath);
            }
        }

        public bool GetBoolean(XmlDocument doc, string propertyName, bool defaultValue)
        {
            string setting;
            bool retval = defaultValue;
            setting = GetSetting(doc, propertyName);
            // Only the exact text "true" gives true; a stored value such as "True" or "1" gives
            // false, not defaultValue.
            if (setting != null)
                retval = (setting == "true");
            return retval;
        }

        public bool GetBoolean(string propertyName, bool defaultValue)
        {
            string setting;
            bool retval = defaultValue;
            setting = GetSetting(propertyName);
            if (setting != null)
                retval = (setting == "true");
            return retval;
        }

        public void StoreBoolean(XmlDocument doc, string propertyName, bool propertyValue)
        {
            StoreString(doc, propertyName, (propertyValue ? "true" : "false"));
        }

        public void StoreBoolean(string propertyName, bool propertyValue)
        {
            StoreString(propertyName, (propertyValue ? "true" : "false"));
        }

        public int GetInt(XmlDocument doc, string propertyName, int defaultValue)
        {
            string setting;
            int retval = defaultValue;
            setting = GetSetting(doc, propertyName);
            // Convert.ToInt32 uses the current culture and throws FormatException or
            // OverflowException on bad text instead of falling back to defaultValue. StoreInt also
            // writes with the current culture.
            if (setting != null)
                retval = Convert.ToInt32(setting);
            return retval;
        }

        public int GetInt(string propertyName, int defaultValue)
        {
            string setting;
            int retval = defaultValue;
            setting = GetSetting(propertyName);
            if (setting != null)
                retval = Convert.ToInt32(setting);
            return retval;
        }

        public void StoreInt(XmlDocument doc, string propertyName, int propertyValue)
        {
            StoreString(doc, propertyName, propertyValue.ToString());
        }

        public void StoreInt(string propertyName, int propertyValue)
        {
            StoreString(propertyName, propertyValue.ToString());
        }

        public float GetFloat(XmlDocument doc, string propertyName, float defaultValue)
        {
            string setting;
            float retval = defaultValue;
            setting = GetSetting(doc, propertyName);
            // The invariant culture is used on both sides. StoreFloat with prec 1 turns 40.04f
            // into "40.0", which reads back as 40.
            if (setting != null)
                retval = Convert.ToSingle(setting, NumberFormatInfo.InvariantInfo);
            return retval;
        }

        public float GetFloat(string propertyName, float defaultValue)
        {
            string setting;
            float retval = defaultValue;
            setting = GetSetting(propertyName);
            if (setting != null)
                retval = Convert.ToSingle(setting, NumberFormatInfo.InvariantInfo);
            return retval;
        }

        public void StoreFloat(XmlDocument doc, string propertyName, float propertyValue, int prec)
        {
            StoreString(doc, propertyName, propertyValue.ToString("F" + prec.ToString(), NumberFormatInfo.InvariantInfo));
        }

        public void StoreFloat(string propertyName, float propertyValue, int prec)
        {
            StoreString(propertyName, propertyValue.ToString("F" + prec.ToString(), NumberFormatInfo.InvariantInfo));
        }


        #region Settings retrieval common methods. Instruments legacy code.

        #region Things related to Registry configuration store

        public static bool GetBoolean(RegistryKey key, string name, bool defaultValue)
        {
            bool result = defaultValue;
            string setting = null;
            // A missing value reads as null and is written back as the default, so the next read
            // finds it. Example: an absent name with defaultValue true stores "true" and returns
            // true. The cast needs a string value. There is no catch, so if GetValue or the cast
            // throws, the finally block still writes the default and the exception then continues
            // to the caller.
            try
            {
                setting = (string)key.GetValue(name);
            }
            finally
            {
                if (setting == null)
                {
                    SetBoolean(key, name, defaultValue);
                    result = defaultValue;
                }
                else
                    result = setting == "true";
            }
            return result;
        }

        public static void SetBoolean(RegistryKey key, string name, bool sw)
        {
            key.SetValue(name, sw ? "true" : "false");
        }

        public static void SetFloat(RegistryKey key, string name, float f)
        {
            // Uses the default format with the invariant culture; GetFloat reads it back with the
            // same culture.
            key.SetValue(name, f.ToString(NumberFormatInfo.InvariantInfo));
        }

        public static void SetInt(RegistryKey key, string name, int i)
        {
            key.SetValue(name, i.ToString(NumberFormatInfo.InvariantInfo));
        }

        public static string GetString(RegistryKey key, string name, string defaultValue)
        {
            string result = defaultValue;
            string setting = null;
            try
            {
                setting = (string)key.GetValue(name);
            }
            finally
            {
                if (setting == null)
                {
                    // Writes defaultValue unchanged; a null default makes SetValue throw.
                    key.SetValue(name, defaultValue);
                    result = defaultValue;
                }
                else
                    result = setting;
            }
            return result;
        }

        public static float GetFloat(RegistryKey key, string name, float defaultValue)
        {
            float result = defaultValue;
            string setting = null;
            try
            {
                setting = (string)key.GetValue(name);
            }
            finally
            {
                if (setting == null)
                {
                    key.SetValue(name, defaultValue.ToString(NumberFormatInfo.InvariantInfo));
                    result = defaultValue;
                }
                else
                    result = Convert.ToSingle(setting, NumberFormatInfo.InvariantInfo);
            }
            return result;
        }


        /// <summary>
        /// Unlike the XML GetInt, both the parse and the written default use the invariant culture.
        /// </summary>
        public static int GetInt(RegistryKey key, string name, int defaultValue)
        {
            int result = defaultValue;
            string setting = null;
            try
            {
                setting = (string)key.GetValue(name);
            }
            finally
            {
                if (setting == null)
                {
                    key.SetValue(name, defaultValue.ToString(NumberFormatInfo.InvariantInfo));
                    result = defaultValue;
                }
                else
                    result = Convert.ToInt32(setting, NumberFormatInfo.InvariantInfo);
            }
            return result;
        }

        #endregion
        #endregion
    }

	/// <summary>
	/// Base class for Column Manager settings classes.
	/// </summary>
    public abstract class CMStartupSettingsBase : SysStartupSettings2
    {
        private string configName;
        /// <summary>
        /// The subclass's InitParameters creates both as the same concrete CMParameters type. Every
        /// method here dereferences them, so they must be set before any call.
        /// </summary>
        protected CMParameters parameters = null;
        protected CMParameters defaults = null;

        private CMStartupSettingsBase() : base(false, false)
        {}

        protected CMStartupSettingsBase(bool _isAMT, bool _isShutdown, string _configName) : base(_isAMT, _isShutdown) 
        {
            this.configName = _configName;
        }

        /// <summary>
        /// Set instrument configurable settings to factory default.
        /// </summary>
        public override void SetDefaults()
        {
            // Copies values through XML: the live object's Set parses the defaults object's
            // ToString output, which works only because both share one concrete type. Example:
            // startup defaults give
            // <Startup><Temperature>0.0</Temperature><ValvePosition>1</ValvePosition></Startup>.
            parameters.Set(defaults.ToString());
        }

        public override void SetNanoDefaults()
        {
            // For column managers this gives the same values as SetDefaults.
            SetDefaults();
        }

        /// <summary>
        /// Set instrument configurable settings based on the supplied XML. 
        /// </summary>
        public override void Set(string xml)
        {
            parameters.Set(xml);
        }

        public override string ToString()
        {
            return parameters.ToString();
        }

        public override string ConfigName
        {
            get { return configName; }
        }
    }

	/// <summary>
	/// Column Manager shutdown settings.
	/// </summary>
    public class CMRemoteShutdownSettings : CMStartupSettingsBase
    {
        /// <summary>
        /// Typed aliases for parameters and defaults. They are the same objects, so a change made
        /// through Parameters shows in ToString and Store.
        /// </summary>
        CMShutdownParameters sp = null;
        CMShutdownParameters dp = null;

        private CMRemoteShutdownSettings() : base(false, false, null)
        {
            InitParameters();
        }

        /// <summary>
        /// isShutdown is always true here, so non-AMT values go under a Shutdown/ form.
        /// </summary>
        public CMRemoteShutdownSettings(string _id, bool _isAMT) : base(_isAMT, true, _id)
        {
            InitParameters();
        }

        public CMRemoteShutdownSettings(string _id, bool _isAMT, string _xml) : base(_isAMT, true, _id)
        {
            InitParameters();
            // InitParameters must run before Set, or Set dereferences a null parameters. The
            // shutdown Set throws on bad XML, so this constructor can throw.
            Set(_xml);
        }

        private void InitParameters()
        {
            parameters = new CMShutdownParameters();
            sp = (CMShutdownParameters)parameters;
            defaults = new CMShutdownParameters();
            dp = (CMShutdownParameters)defaults;
        }

        /// <summary>
        /// Shutdown settings.
        /// </summary>
        public CMShutdownParameters Parameters
        {
            get { return sp; }
        }

        /// <summary>
        /// Shutdown default settings.
        /// </summary>
        public CMShutdownParameters Defaults
        {
            get { return dp; }
        }

        public override string Restore()
        {
            XmlDocument doc;
            using (AcquitySettingsLock l = new AcquitySettingsLock())
            {
                doc = new XmlDocument();
                doc.Load(AcquitySettings.SettingsFilePath);

                // Each field falls back to the matching value in dp when the file lacks it. The
                // lock is released before the XML is built.
                sp.shutdownTemperatureOff = GetBoolean(doc, CMShutdownParameters.shutdownTemperatureOffName, dp.shutdownTemperatureOff);
                sp.shutdownValveBypass = GetBoolean(doc, CMShutdownParameters.shutdownValveBypassName, dp.shutdownValveBypass);
            }
            return parameters.ToString();
        }

        public override string Store()
        {
            XmlDocument doc;
            using (AcquitySettingsLock l = new AcquitySettingsLock())
            {
                doc = new XmlDocument();
                doc.Load(AcquitySettings.SettingsFilePath);

                // Both values go into the in-memory document before the single Save, so a failure
                // before Save leaves the file unchanged.
                StoreBoolean(doc, CMShutdownParameters.shutdownTemperatureOffName, sp.shutdownTemperatureOff);
                StoreBoolean(doc, CMShutdownParameters.shutdownValveBypassName, sp.shutdownValveBypass);

                doc.Save(AcquitySettings.SettingsFilePath);
            }
            return parameters.ToString();
        }
    }

	/// <summary>
	/// Column Manager startup settings.
	/// </summary>
    public class CMRemoteStartupSettings : CMStartupSettingsBase
    {
        CMStartupParameters sp = null;
        CMStartupParameters dp = null;

        private CMRemoteStartupSettings() : base(false, false, null)
        {
            InitParameters();
        }

		/// <summary>
		/// Column Manager startup settings constructor.
		/// </summary>
		/// <param name="_id">Configuration identifier.</param>
		/// <param name="_isAMT">Created be AMT</param>
        public CMRemoteStartupSettings(string _id, bool _isAMT) : base(_isAMT, false, _id)
        {
            // isShutdown is false here, so non-AMT values go under a Startup/ form.
            InitParameters();
        }

		/// <summary>
		/// Column Manager startup settings constructor.
		/// </summary>
		/// <param name="_id">Configuration identifier.</param>
		/// <param name="_isAMT">Created be AMT</param>
		/// <param name="_xml">Data</param>
        public CMRemoteStartupSettings(string _id, bool _isAMT, string _xml) : base(_isAMT, false, _id)
        {
            InitParameters();
            Set(_xml);
        }

        private void InitParameters()
        {
            parameters = new CMStartupParameters();
            sp = (CMStartupParameters)parameters;
            defaults = new CMStartupParameters();
            dp = (CMStartupParameters)defaults;
        }

        public CMStartupParameters Parameters
        {
            get { return sp; }
        }

        public CMStartupParameters Defaults
        {
            get { return dp; }
        }

        public override string Restore()
        {
            XmlDocument doc;
            using (AcquitySettingsLock l = new AcquitySettingsLock())
            {
                doc = new XmlDocument();
                doc.Load(AcquitySettings.SettingsFilePath);

                // GetFloat parses invariant text and GetInt uses the current culture. Bad stored
                // text in either throws instead of falling back to dp.
                sp.temperature = GetFloat(doc, CMStartupParameters.temperatureName, dp.temperature);
                sp.valvePosition = GetInt(doc, CMStartupParameters.valvePositionName, dp.valvePosition);
            }
            return sp.ToString();
        }

        public override string Store()
        {
            XmlDocument doc;
            using (AcquitySettingsLock l = new AcquitySettingsLock())
            {
                doc = new XmlDocument();
                doc.Load(AcquitySettings.SettingsFilePath);

                // The temperature is rounded to temperaturePrecision decimals when stored. For
                // example, 21.96f is written as "22.0", so a later Restore gives 22, not the value
                // held now.
                StoreFloat(doc, CMStartupParameters.temperatureName, sp.temperature, CMStartupParameters.temperaturePrecision);
                StoreInt(doc, CMStartupParameters.valvePositionName, sp.valvePosition);

                doc.Save(AcquitySettings.SettingsFilePath);
            }
            return sp.ToString();
        }
    }
}
