using System;
using System.Xml;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Reads settings from an XML settings file by XPath. The settings lock is held from
    /// construction until Dispose, so no other writer changes the file meanwhile.
    /// </summary>
    public class XmlSettings : IDisposable
    {
        private AcquitySettingsLock settingsLock = new AcquitySettingsLock();
        private XmlDocument doc = new XmlDocument() { XmlResolver = null };

        /// <summary>
        /// Loads the settings file at this path.
        /// </summary>
        public XmlSettings(string path)
        {
            try
            {
                doc.Load(path);
            }
            catch
            {
                settingsLock.Dispose();
                throw;
            }
        }

        /// <summary>
        /// The text of the node at this XPath; the default when there is none.
        /// </summary>
        public string GetSetting(string xpath, string defaultValue)
        {
            XmlNode node = doc.SelectSingleNode(xpath);
            return node == null ? defaultValue : node.InnerText;
        }

        /// <summary>
        /// Releases the settings lock.
        /// </summary>
        public void Dispose()
        {
            settingsLock.Dispose();
        }
    }
}
