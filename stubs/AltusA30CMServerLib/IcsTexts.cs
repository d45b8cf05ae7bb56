// Stand-in for the column manager's driver type library (AltusA30CMServerLib): the ICS enumeration
// texts the simulated module's status is written in, read from the table it ships
// (ICS/ColumnManager.xml in the program's folder), the same table the console compares with.
using System;
using System.IO;
using System.Xml;

namespace AltusA30CMServerLib
{
    /// <summary>
    /// The ICS enumeration texts of the column manager.
    /// </summary>
    internal static class IcsTexts
    {
        /// <summary>
        /// File name root of the table.
        /// </summary>
        public const string FilenameRoot = "ColumnManager";

        private static XmlDocument table = null;

        /// <summary>
        /// The text of an enumeration value; throws when the table lacks it.
        /// </summary>
        public static string Text(string typeName, string id)
        {
            lock (typeof(IcsTexts))
            {
                if (table == null)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ICS"), FilenameRoot + ".xml"));
                    table = doc;
                }
            }
            XmlNode node = table.SelectSingleNode(string.Format("/ICS/Type[@name='{0}']/Enum[@id='{1}']", typeName, id));
            if (node == null)
                throw new ArgumentException("No ICS enumeration " + typeName + " " + id);
            return node.InnerText;
        }
    }
}
