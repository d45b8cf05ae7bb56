using System;
using System.Configuration;
using System.IO;
using System.Xml;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The console's settings: where they are kept, and the persistent settings section.
    /// </summary>
    public partial class AcquitySettings
    {
        /// <summary>
        /// Console styles of a system.
        /// </summary>
        public enum SystemTypes
        {
            INIT,
            Software,
            Dionex,
            PSD300,
            NP,
        }

        private static string settingsFilePath = null;
        private static string systemName = null;

        /// <summary>
        /// The settings file: the application setting "SettingsFilePath", else AcquitySettings.xml
        /// in the user's application data. An absent file is created with an empty Settings element.
        /// </summary>
        public static string SettingsFilePath
        {
            get
            {
                if (settingsFilePath == null)
                    settingsFilePath = ConfigurationManager.AppSettings["SettingsFilePath"] ??
                        Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Talrelor"), "AcquitySettings.xml");
                using (AcquitySettingsLock l = new AcquitySettingsLock())
                {
                    if (!File.Exists(settingsFilePath))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(settingsFilePath)));
                        XmlDocument doc = new XmlDocument();
                        doc.AppendChild(doc.CreateElement("Settings"));
                        doc.Save(settingsFilePath);
                    }
                }
                return settingsFilePath;
            }
            set { settingsFilePath = value; }
        }

        /// <summary>
        /// Name of the system whose settings are read and stored.
        /// </summary>
        public static string SystemName
        {
            get { return systemName; }
            set { systemName = value; }
        }

        /// <summary>
        /// The folder that the console's programs and libraries run from.
        /// </summary>
        public static string BinDirectory
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// The instruments' data folder, beside the settings file.
        /// </summary>
        public static string InstrumentsDirectory
        {
            get { return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(SettingsFilePath)), "Instruments"); }
        }

        /// <summary>
        /// Reads a setting of the Persistent section; null when it is absent.
        /// </summary>
        public static string LoadPersistentSetting(XmlDocument settingsDoc, string formName, string propertyName)
        {
            return LoadSetting(settingsDoc, "Persistent", formName, propertyName);
        }

        /// <summary>
        /// Stores a setting in the Persistent section.
        /// </summary>
        public static void StorePersistentSetting(XmlDocument settingsDoc, string formName, string propertyName, string setting)
        {
            StoreSetting(settingsDoc, "Persistent", formName, propertyName, setting);
        }
    }
}
