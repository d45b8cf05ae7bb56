/*
 * Keeps a lamp-on startup flag and moves it between an XML string, the shared settings file and a
 * PDAStartupParameters object. Set parses the string form that ToString builds. Restore reads the
 * flag from the file and Store writes it back; both hold an AcquitySettingsLock while they touch
 * the file and return the ToString form. SetDefaults and SetNanoDefaults both replace parameters
 * with a copy of the read-only defaults.
 */
using System;
using System.Xml;

namespace Talrelor.ACQUITY
{
    class PDAStartupSettings : SysStartupSettings2
    {
        public const String lampOnName = "LampOn";

        public PDAStartupParameters parameters = new PDAStartupParameters();
        public readonly PDAStartupParameters defaults = new PDAStartupParameters();
        private String configName;

        public PDAStartupSettings( String id) : base( false, false)
        {
                configName =  id;        
        }

        public override void SetDefaults()
        {
            // Copying rather than assigning keeps later edits to parameters from altering
            // defaults.
            parameters = new PDAStartupParameters( defaults);
        }

        public override void SetNanoDefaults()
        {
            SetDefaults();
        }

        public override void Set(String xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlElement elem = doc.DocumentElement;
            // A missing LampOn child makes the indexer return null and this line throw; any text
            // other than exactly "true" gives false.
            parameters.lampOn = (elem[lampOnName].InnerText == "true");
        }

        public override string ToString()
        {
            String saveStr =
                "<Startup><LampOn>" + (parameters.lampOn ? "true" : "false") + "</LampOn></Startup>";
            return saveStr;
        }


        public override String Restore()
        {
            AcquitySettingsLock l = new AcquitySettingsLock();
            try
            {
                XmlDocument doc = new XmlDocument();
				doc.Load(AcquitySettings.SettingsFilePath);
                // True is passed alongside the name, matching the value a new PDAStartupParameters
                // starts with.
                parameters.lampOn = GetBoolean( doc, lampOnName, true);
            }
            finally
            {
                // The finally block releases the lock even when loading the file throws.
                if (l != null)
                    l.Dispose();
            }
            return ToString();
        }

        public override String Store()
        {
            AcquitySettingsLock l = new AcquitySettingsLock();
            try
            {
                XmlDocument doc = new XmlDocument();
				// The existing file is loaded first so StoreBoolean can change it in place before
				// the full document is saved back.
				doc.Load(AcquitySettings.SettingsFilePath);
                StoreBoolean( doc, lampOnName, parameters.lampOn);
				doc.Save( AcquitySettings.SettingsFilePath);
            }
            finally
            {
                if (l != null)
                    l.Dispose();
            }
            return ToString();
        }

        public override string ConfigName
        {
            get
            {
                return configName;
            }
        }
    };

    public class PDAStartupParameters
    {
        public bool lampOn = true;


        public PDAStartupParameters()
        {            
        }

        public PDAStartupParameters(PDAStartupParameters src)
        {
            lampOn = src.lampOn;
        }

     }
}
