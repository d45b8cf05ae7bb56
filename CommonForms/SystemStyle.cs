using System;
using System.Xml;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The style of the system the console shows: its name and its console style.
    /// </summary>
    public class SystemStyle
    {
        /// <summary>
        /// The system's name; null until a system configuration names it.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The console style of the system.
        /// </summary>
        public AcquitySettings.SystemTypes Type { get; set; }

        /// <summary>
        /// Takes the name and style that a system configuration (IRemoteSystem.SystemConfigXml)
        /// gives in its root's name and type attributes; what it leaves out is kept.
        /// </summary>
        public void SetType(string systemConfigXml)
        {
            if (string.IsNullOrEmpty(systemConfigXml))
                return;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(systemConfigXml);
            string name = doc.DocumentElement.GetAttribute("name");
            string type = doc.DocumentElement.GetAttribute("type");
            if (name.Length > 0)
                Name = name;
            AcquitySettings.SystemTypes systemType;
            if (type.Length > 0 && Enum.TryParse(type, out systemType))
                Type = systemType;
        }
    }
}
