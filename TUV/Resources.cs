/*
 * Looks up localized strings for the running console. Initialize must be called first: it chooses
 * a resource base name, builds the shared ResourceManager and registers instrument resources when
 * the identity is valid. GetString then passes that name, assembly and manager to the base lookup,
 * which may replace the manager through ref.
 */
using System.Reflection;
using System.Resources;
using System.Text;

namespace Talrelor.ACQUITY
{
	[InitializeResources]
	internal class Resources : AcquityResources
	{
		private static ResourceManager rm = null;
		private static Assembly assy = null;
		private static IdentityInfo identityInfo = Identity.Info();
		private static string name = string.Empty;

		private static ResourceManager _Initialize(string nm, Assembly a)
		{
			SetCulture();
			ResourceManager newRM = new ResourceManager(nm, a);
			return newRM;
		}
		public static void Initialize(Assembly a)
		{
			// Only the first call sets up state, so later calls keep the first assembly.
			if (rm == null)
			{
				assy = a;
				string res = identityInfo.GetIdentityString("ResourceCollection");
				// With no ResourceCollection entry, the base name comes from the console assembly,
				// e.g. ConsoleAssy "X" gives "Talrelor.ACQUITY.X".
				if (string.IsNullOrEmpty(res))
					name = "Talrelor.ACQUITY." + identityInfo.ConsoleAssy;
				else
					name = res;
				rm = _Initialize(name, assy);

				if (identityInfo != null && identityInfo.IsValid)
					AcquityResources.AddICSResources(identityInfo.InstrumentType, identityInfo.FilenameRoot, identityInfo.CoreResources, identityInfo.Resources);
			}
		}
		public static string GetString(string resourceName)
		{
			// Before Initialize runs, name is empty and assy is null.
			return AcquityResources.GetString(resourceName, name, assy, ref rm);
		}
		public static string GetICSEnumeration(string typeName, string id)
		{
			// An invalid identity yields an empty string rather than a lookup.
			if (identityInfo != null && identityInfo.IsValid)
				return AcquityResources.GetICSEnumeration(identityInfo.FilenameRoot, typeName, id);
			else
				return string.Empty;
		}
	}
}
