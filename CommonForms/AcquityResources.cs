using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Xml;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Base of each assembly's Resources class: its string table, and the ICS enumeration tables
    /// (the texts that module status values are compared with).
    /// </summary>
    public class AcquityResources
    {
        private static Dictionary<string, XmlDocument> icsTables = new Dictionary<string, XmlDocument>();

        /// <summary>
        /// Makes the calling thread's culture the culture its resources are looked up in, so that
        /// strings and numbers follow one culture.
        /// </summary>
        public static void SetCulture()
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;
        }

        /// <summary>
        /// The string table of an assembly: its embedded "&lt;name&gt;.resources".
        /// </summary>
        public static ResourceManager Initialize(string name, Assembly assembly)
        {
            string baseName = name;
            foreach (string resource in assembly.GetManifestResourceNames())
            {
                if (resource == name + ".resources" || resource.EndsWith("." + name + ".resources"))
                    baseName = resource.Substring(0, resource.Length - ".resources".Length);
            }
            return new ResourceManager(baseName, assembly);
        }

        /// <summary>
        /// A string of the table; the table is loaded first where it is not yet.
        /// </summary>
        public static string GetString(string resourceName, string name, Assembly assembly, ref ResourceManager rm)
        {
            if (rm == null)
                rm = Initialize(name, assembly);
            return rm.GetString(resourceName);
        }

        /// <summary>
        /// A string of a table that is already loaded.
        /// </summary>
        public static string GetString(string resourceName, ResourceManager rm)
        {
            return rm.GetString(resourceName);
        }

        /// <summary>
        /// Loads the ICS enumeration table of an instrument.
        /// </summary>
        public static void AddICSResources(string instrumentType, string filenameRoot, string coreResources, string resources)
        {
            IcsTable(filenameRoot, true);
        }

        /// <summary>
        /// The text of an ICS enumeration value, from ICS/&lt;root&gt;.xml in the program's
        /// folder; "" when AddICSResources has not loaded the table, or the value is not there.
        /// </summary>
        public static string GetICSEnumeration(string root, string typeName, string id)
        {
            XmlDocument table = IcsTable(root, false);
            XmlNode node = table == null ? null :
                table.SelectSingleNode(string.Format("/ICS/Type[@name='{0}']/Enum[@id='{1}']", typeName, id));
            return node == null ? "" : node.InnerText;
        }

        private static XmlDocument IcsTable(string root, bool load)
        {
            if (root == null)
                return null;
            lock (icsTables)
            {
                XmlDocument table;
                if (!icsTables.TryGetValue(root, out table) && load)
                {
                    string path = Path.Combine(Path.Combine(AcquitySettings.BinDirectory, "ICS"), root + ".xml");
                    if (File.Exists(path))
                    {
                        table = new XmlDocument();
                        table.Load(path);
                    }
                    icsTables[root] = table;
                }
                return table;
            }
        }

        /// <summary>
        /// The format of the numbers the console shows.
        /// </summary>
        public static IFormatProvider NumericFormat
        {
            get { return NumberFormatInfo.CurrentInfo; }
        }
    }
}
