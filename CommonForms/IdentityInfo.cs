using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Identity of an instrument assembly: the strings of the Identity.xml it ships as a resource,
    /// and the console's licence verdict.
    /// </summary>
    public class IdentityInfo
    {
        private XmlDocument identity = new XmlDocument();

        /// <summary>
        /// Reads the identity data that the assembly ships; an assembly without any has no strings.
        /// </summary>
        public IdentityInfo(Assembly assembly)
        {
            foreach (string name in assembly.GetManifestResourceNames())
            {
                if (name.EndsWith("Identity.xml", StringComparison.OrdinalIgnoreCase))
                {
                    using (Stream stream = assembly.GetManifestResourceStream(name))
                        identity.Load(stream);
                    break;
                }
            }
        }

        /// <summary>
        /// True only for valid licence information. None is shipped, so the verdict is false.
        /// </summary>
        public bool IsValid
        {
            get { return false; }
        }

        /// <summary>
        /// The identity data itself.
        /// </summary>
        public XmlDocument IdentityXML
        {
            get { return identity; }
        }

        /// <summary>
        /// The named identity string; null when the identity data has none.
        /// </summary>
        public string GetIdentityString(string name)
        {
            XmlElement element = identity.DocumentElement == null ? null : identity.DocumentElement[name];
            return element == null ? null : element.InnerText;
        }

        /// <summary>
        /// The named identity string as a boolean ("true"/"false"); throws when the identity data
        /// has none or it is not a boolean.
        /// </summary>
        public bool GetIdentityBool(string name)
        {
            return bool.Parse(GetIdentityString(name));
        }

        /// <summary>
        /// The root element of the instrument's documents of this kind (e.g. "Method"): the
        /// identity string "&lt;kind&gt;RootElement".
        /// </summary>
        public string RootElement(string kind)
        {
            return GetIdentityString(kind + "RootElement");
        }

        public string InstrumentType
        {
            get { return GetIdentityString("InstrumentType"); }
        }

        public string FilenameRoot
        {
            get { return GetIdentityString("FilenameRoot"); }
        }

        public string CoreResources
        {
            get { return GetIdentityString("CoreResources"); }
        }

        public string Resources
        {
            get { return GetIdentityString("Resources"); }
        }

        public string ConsoleAssy
        {
            get { return GetIdentityString("ConsoleAssy"); }
        }

        public string HelpFile
        {
            get { return GetIdentityString("HelpFile"); }
        }

        public string HelpSubFile
        {
            get { return GetIdentityString("HelpSubFile"); }
        }

        public string EditorExtName
        {
            get { return GetIdentityString("EditorExtName"); }
        }

        /// <summary>
        /// The system style the identity names; INIT when it names none.
        /// </summary>
        public AcquitySettings.SystemTypes DefaultSystemType
        {
            get
            {
                string type = GetIdentityString("DefaultSystemType");
                return type == null ? AcquitySettings.SystemTypes.INIT : (AcquitySettings.SystemTypes)Enum.Parse(typeof(AcquitySettings.SystemTypes), type);
            }
        }
    }
}
