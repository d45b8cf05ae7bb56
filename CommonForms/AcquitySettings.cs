using System;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Xml;
using Talrelor.Console.Utilities;

namespace Talrelor.ACQUITY
{
	public partial class AcquitySettings
	{

		/// <summary>
		/// Transforms the raw form name to legal XML.
		/// </summary>
		/// <param name="src">src.</param>
		/// <returns>An equivalent string that contains no characters that could be considered invalid in an XML element or attribute value.</returns>
		public static string ElementName(string src)
		{
			string result;
			string[] names;
			// Since hmc there have been some changes in XmlConvert.EncodeLocalName which break backwards 
			// compatibility with xml encoded elementName for .Net 1.1 from .Net 2.0.
			// Following code provides backwards compatibility
			if (!string.IsNullOrEmpty(src))
			{
				// replace magic characters
				result = src;
				result = result.Replace("#", "_");
				result = result.Replace("@", "_");
				result = result.Replace(" ", "_");
				// encode XML element name
				names = result.Split('/');
				for (int i = 0; i < names.Length; i++)
				{
					names[i] = System.Xml.XmlConvert.EncodeLocalName(names[i]);
				}
				result = names[0];
				for (int i = 1; i < names.Length; i++)
				{
					result += '/' + names[i];
				}
			}
			else
				result = src;
			return result;
		}

		public static string LoadSetting(XmlDocument settingsDoc, string sectionName, string formName, string propertyName)
		{
			string systemName = AcquitySettings.SystemName;
			if (string.IsNullOrEmpty(systemName)) systemName = "none";
			string searchName;

			formName = ElementName(formName);
			systemName = ElementName(systemName);
			propertyName = ElementName(propertyName);

			systemName = "System_" + systemName;
            // The section name is the first path step, e.g. //Automation/System_x/Prop.
            if (string.IsNullOrEmpty(formName))
				searchName = string.Format("//{2}/{0}/{1}", systemName, propertyName, sectionName);
			else
				searchName = string.Format("//{3}/{0}/{1}/{2}", systemName, formName, propertyName, sectionName);

			XmlNode node = settingsDoc.SelectSingleNode(searchName);
			if (node != null)
				return node.InnerText;
			else
				return null;
		}



		/// <summary>
		/// Creates any missing section, system, form and property elements; it does nothing when
		/// the document has no Settings element.
		/// </summary>
		public static void StoreSetting(XmlDocument settingsDoc, string sectionName, string formName, string propertyName, string setting)
		{
			string systemName = AcquitySettings.SystemName;
			if (string.IsNullOrEmpty(systemName)) systemName = "none";

			formName = ElementName(formName);
			propertyName = ElementName(propertyName);
			systemName = ElementName(systemName);
			systemName = "System_" + systemName;

			XmlElement config = settingsDoc.DocumentElement;

            XmlElement settings = (XmlElement)settingsDoc.SelectSingleNode("//Settings");
			if (settings != null)
			{
                XmlElement section = (XmlElement)settings.SelectSingleNode(sectionName);
                if (section == null)
                {
                    section = settingsDoc.CreateElement(sectionName);
                    settings.AppendChild(section);
                }

                XmlElement system = (XmlElement)section.SelectSingleNode(systemName);
				if (system == null)
				{
					system = settingsDoc.CreateElement(systemName);
					section.AppendChild(system);
				}

				// Check secondary level of XmlNode Hierarchy. In case of SampleSet, some properties
				// have one more level of encapsulation, and this code is needed to pick them accurately
				// Post construction XML  : <Settings> <Interactive> <Form1> <Prop1> Val1 <Prop1/> .....
				// Current Construction    : Interactive -> Form1 -> Prop  
				string secondaryLevelXmlElement = null;
                if (!string.IsNullOrEmpty(formName))
                {
                    int indexOfsecondaryLevelXmlElementNameSetting = formName.IndexOf('/');
                    // A formName such as "Form/Sub" is split into the form "Form" and the
                    // secondary level "Sub". A leading '/' (index 0) is not split.
                    if (indexOfsecondaryLevelXmlElementNameSetting > 0)
                    {
                        secondaryLevelXmlElement = formName.Substring(indexOfsecondaryLevelXmlElementNameSetting + 1);
                        formName = formName.Substring(0, indexOfsecondaryLevelXmlElementNameSetting);
                    }
                }
				XmlElement data = null;
				// Stabilize for original scheme in secondary level XML schema in Settings
				if (secondaryLevelXmlElement == null && !string.IsNullOrEmpty(formName))
				{
					XmlElement form = (XmlElement)system.SelectSingleNode(formName);
					if (form == null)
					{
						form = settingsDoc.CreateElement(formName);
						system.AppendChild(form);
					}
					data = (XmlElement)form.SelectSingleNode(propertyName);
					if (data == null)
					{
						// tag [propertyName] might contain sub tags
						data = form;
						foreach (string tag in propertyName.Split('/'))
						{
							XmlElement element = (XmlElement)data.SelectSingleNode(tag);
							if (element == null)
							{
								element = settingsDoc.CreateElement(tag);
								data.AppendChild(element);
							}
							data = element;
						}
					}
				}
				else
				{
					// Do manipulation when SecondaryLevelXmlElement setting exist
					XmlElement form = null;

					if (!string.IsNullOrEmpty(formName))
					{
						form = (XmlElement)system.SelectSingleNode(formName);
						if (form == null)
						{
							form = settingsDoc.CreateElement(formName);
							system.AppendChild(form);
						}
					}
					XmlElement secondaryXmlElement = null;
					if (!string.IsNullOrEmpty(secondaryLevelXmlElement))
					{
						secondaryXmlElement = (XmlElement)form.SelectSingleNode(secondaryLevelXmlElement);
                        if (secondaryXmlElement == null)
						{
							secondaryXmlElement = settingsDoc.CreateElement(secondaryLevelXmlElement);
							form.AppendChild(secondaryXmlElement);
						}
						// Update data element as per the new handling
						data = (XmlElement)secondaryXmlElement.SelectSingleNode(propertyName);
					}
					else
						// Update data element to existing Settings scheme for backward compatibility
						data = (XmlElement)system.SelectSingleNode(propertyName);

					if (data == null)
					{
						XmlElement parent = (secondaryXmlElement == null ? system : secondaryXmlElement);
						// tag [propertyName] might contain sub tags
						if (propertyName.IndexOf('/') > 0)
						{
							string[] tags = propertyName.Split(new char[] { '/' });
							foreach (string tag in tags)
							{
								XmlElement element = (XmlElement)parent.SelectSingleNode(tag);
								if (element == null)
								{
									element = settingsDoc.CreateElement(tag);
									parent.AppendChild(element);
								}
								parent = element;
							}
							data = parent;
						}
						else
						{
							data = settingsDoc.CreateElement(propertyName);
							parent.AppendChild(data);
						}
					}
				}

				data.InnerText = setting;
			}
		}


        public static Assembly LoadWithPartialName(string partialName)
        {
            Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly asm in loaded)
            {
                // Assemblies that are already loaded are matched by a case-insensitive prefix of
                // the full name that ends at one of its parts (a comma or the end); the bin
                // directory and the GAC are matched by exact file name.
                if ((asm.FullName + ",").ToUpper().StartsWith(partialName.ToUpper() + ","))
                    return asm;
            }

            string directory = AcquitySettings.BinDirectory;
            ArrayList assemblies = new ArrayList(Directory.GetFiles(directory, "*.exe"));
            assemblies.AddRange(Directory.GetFiles(directory, "*.dll"));
            foreach (string file in assemblies)
            {
                string name = Path.GetFileNameWithoutExtension(file);
                if (name.ToUpper() == partialName.ToUpper())
                {
                    Assembly asm = Assembly.LoadFile(file);
                    if (asm != null)
                        return asm;
                }
            }
            
            Assembly retval;
            AssemblyName retAsmName;
            retval = null;
            retAsmName = null;
            string[] gacL = new string[] { "c:\\windows\\assembly\\gac", "c:\\windows\\assembly\\gac_32", "c:\\windows\\assembly\\gac_msil" };
            try // can fail due to security
            {
                foreach (string gac in gacL)
                {
                    // Of several GAC matches, the highest assembly version wins.
                    foreach (string directoryMajorVersion in Directory.GetDirectories(gac))
                    {
                        foreach (string directoryMinorVersion in Directory.GetDirectories(directoryMajorVersion))
                        {
                            foreach (string file in Directory.GetFiles(directoryMinorVersion, "*.dll"))
                            {
                                string name = Path.GetFileNameWithoutExtension(file);
                                if (name.ToUpper() == partialName.ToUpper())
                                {
                                    if (retval != null)
                                    {
                                        Assembly newAssembly = Assembly.LoadFile(file);
                                        AssemblyName newRetAsmName = new AssemblyName(newAssembly.FullName);
                                        if (newRetAsmName.Version.CompareTo(retAsmName.Version) > 0)
                                        {
                                            retval = newAssembly;
                                            retAsmName = newRetAsmName;
                                        }
                                    }
                                    else
                                    {
                                        retval = Assembly.LoadFile(file);
                                        retAsmName = new AssemblyName(retval.FullName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return retval;
        }
    }

	public class AcquitySettingsLock : IDisposable
	{
		private static System.Threading.Mutex m = null;

		public AcquitySettingsLock()
		{
			// The mutex is named, so the lock spans processes; a lock object holds it from
			// construction until Dispose.
			if (m == null)
			{
				MutexSecurity.MutexCreator creator = new MutexSecurity.MutexCreator();
				m = creator.CreateMutexNoSecurity("AcquitySettingsLock");
			}

            try
            {
                // An abandoned mutex is still acquired, so the lock continues after a holder
                // process dies without releasing it.
                m.WaitOne();
            }
            catch (System.Threading.AbandonedMutexException)
            {
            }
        }

		public void Dispose()
		{
			m.ReleaseMutex();
		}
	}
}
