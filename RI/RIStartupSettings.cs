/*
 * Holds one lamp-on startup flag for one RI configuration and moves it between an in-memory
 * parameters object, a small XML string and a registry value under the local machine hive. The
 * constructor builds the registry path from the configuration id, and both Restore and Store use
 * that path. Restore reads the flag and falls back to the defaults, while Store writes it back.
 */
using Talrelor.ACQUITY;
using Microsoft.Win32;
using System.Xml;
using Talrelor.Console.Utilities;

namespace Talrelor.ACQUITY
{
    class RIStartupSettings : SysStartupSettings 
    {

        public const string lampOnName = "LampOn";

        public const string rootKeyName = @"Software\Talrelor\Instruments";

        public string riKeyName;

        private string configName;

        /// <summary>Parameters for the system.</summary>
        public RIStartupParameters parameters = new RIStartupParameters();

        /// <summary>Defaults for the parameters.</summary>
        public readonly RIStartupParameters defaults = new RIStartupParameters();

        private RIStartupSettings() {}

        public RIStartupSettings(string id)
        {
            configName = id;
            // For id "A" this gives Software\Talrelor\Instruments\ACQ-RI\Configurations\A\Startup
            // Settings.
            riKeyName = rootKeyName + @"\ACQ-RI\Configurations\" + id + @"\Startup Settings";
        }

        public override void SetDefaults()
        {
            // Copies the defaults instead of sharing them, so later edits to parameters leave the
            // defaults unchanged.
            parameters = new RIStartupParameters(defaults);
        }

        public override void SetNanoDefaults()
        {
            SetDefaults();
        }

        public override void Set(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlElement root = doc.DocumentElement;
            // Only the exact text "true" gives true, and any other text, including "True", gives
            // false. A missing LampOn element makes the indexer return null, so reading InnerText
            // throws.
            parameters.lampOn = root[lampOnName].InnerText == "true";
        }

        public override string ToString()
        {
            // Builds the same shape that Set parses, so this string can be passed back to Set.
            string ret =
                "<Startup>" +
                "<LampOn>" + (parameters.lampOn ? "true" : "false") + "</LampOn>" +
                "</Startup>";
            return ret;
        }

        public override void Restore()
        {
            // The key is opened read-only where it is present, so a user who may not write the
            // machine's settings can read them; CreateSubKey creates it if it is missing.
            using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(riKeyName) ?? Registry.LocalMachine.CreateSubKey(riKeyName)) 
            {
                if (rk != null)
                {
                    // Uses defaults.lampOn, which is true as constructed, when the value is
                    // absent.
                    parameters.lampOn = SysStartupSettings.GetBoolean(rk, lampOnName, defaults.lampOn);
                }
            }

        }

        public override void Store()
        {
            using (RegistryKey rk = Registry.LocalMachine.CreateSubKey(riKeyName))
            {
                if (rk != null)
                {
                    SetBoolean(rk, lampOnName, parameters.lampOn);    
                }
            }
        }

        public override string ConfigName
        {
            get { return configName; }
        }        
    }

    public class RIStartupParameters
    {
        /// <summary>
        /// A freshly constructed object, including the defaults, has the lamp on.
        /// </summary>
        public bool lampOn = true;

        public RIStartupParameters()
        {            
        }

        public RIStartupParameters(RIStartupParameters src)
        {
            this.lampOn = src.lampOn;
        }
    }
}
