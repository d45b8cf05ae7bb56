using System;
using Talrelor.ACQUITY;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Resource for MS
	/// </summary>
	[InitializeResources]
	internal class Resources : AcquityResources
	{
		/// <summary>
		/// Null until Initialize runs, and Initialize only does its work while this is null, so the
		/// name and assembly are fixed by the first call and every later call changes nothing.
		/// </summary>
		private static System.Resources.ResourceManager rm = null;
		private static System.Reflection.Assembly assy = null;
		/// <summary>
		/// Read once when the type is first used, before Initialize, so the text table name can
		/// come from the instrument's identity settings.
		/// </summary>
		private static IdentityInfo identityInfo = Identity.Info();
		private static string name = String.Empty;
		
		public static new void Initialize(System.Reflection.Assembly a)
		{
			if(rm == null)
			{
				assy = a;
				// A non-empty ResourceCollection setting wins; only when it is empty or null does
				// the table take the calling assembly's simple name.
				string theResourceCollection = identityInfo.GetIdentityString("ResourceCollection");
				if (!String.IsNullOrEmpty(theResourceCollection))
					name = theResourceCollection;
				else
				{
					System.Reflection.AssemblyName assyName = new System.Reflection.AssemblyName(a.FullName);
					name = assyName.Name;										
				}
				// Crate a Resource manager to access the default Resource strings to this assembly
				rm = AcquityResources.Initialize(name, assy);

				// add in the ICS resource manager
				AcquityResources.AddICSResources(identityInfo.InstrumentType, identityInfo.FilenameRoot, 
					identityInfo.CoreResources, identityInfo.Resources);
			}
		}

		public static new string GetString(String resourceName)
		{
			Initialize(System.Reflection.Assembly.GetExecutingAssembly());
			// The manager is passed by ref, so the base lookup may replace it.
			return AcquityResources.GetString(resourceName, name, assy, ref rm);
		}

		/// <summary>
		/// A more dynamic way of retrieving an ICS enumeration for a given named type.
		/// </summary>
		/// <param name="typeName">The name of the enum type</param>
		/// <param name="id">The enum identifier</param>
		/// <returns>The name of the enum member as fed from the ICS resources</returns> 
		public static new string GetICSEnumeration(string typeName, string id)
		{
			return AcquityResources.GetICSEnumeration(identityInfo.FilenameRoot, typeName, id);
		}
	}
}
