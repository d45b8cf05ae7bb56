/*
 * Keeps one shared static resource manager for this assembly's localized strings. Initialize
 * builds it once, choosing its base name from the identity info when that is valid. GetString and
 * GetICSEnumeration then pass lookups on to AcquityResources.
 */
namespace Talrelor.ACQUITY
{
    using System.Resources;
    using System.Reflection;

    [InitializeResources]
    internal class Resources : AcquityResources
    {
        /// <summary>
        /// Stays null until Initialize runs. GetString passes it by ref, so the base lookup may
        /// assign it.
        /// </summary>
        private static ResourceManager rm = null;
        private static Assembly assy = null;
        private static IdentityInfo identityInfo = Identity.Info();
        /// <summary>
        /// Base name of the resource set: "Talrelor.ACQUITY." plus ConsoleAssy when identity is
        /// valid, otherwise the assembly's simple name.
        /// </summary>
        private static string name = string.Empty;

        private static ResourceManager _Initialize(string nm, Assembly a)
        {
            AcquityResources.SetCulture();
            ResourceManager manager = new ResourceManager(nm, a);
            return manager;
        }

        public static void Initialize(Assembly a)
        {
            // Once rm is set, later calls do nothing, so the first assembly passed is the one
            // kept.
            if (rm == null)
            {
                assy = a;
                if ((identityInfo != null) && identityInfo.IsValid)
                {
                    name = "Talrelor.ACQUITY." + identityInfo.ConsoleAssy;
                }
                else
                {
                    AssemblyName name2 = new AssemblyName(a.FullName);
                    name = name2.Name;
                }
                rm = _Initialize(name, assy);
                if ((identityInfo != null) && identityInfo.IsValid)
                {
                    // Instrument resources are registered only with valid identity info, after the
                    // manager exists.
                    AcquityResources.AddICSResources(identityInfo.InstrumentType, identityInfo.FilenameRoot, identityInfo.CoreResources, identityInfo.Resources);
                }
            }
        }

        public static string GetString(string resourceName)
        {
            return AcquityResources.GetString(resourceName, name, assy, ref rm);
        }

        public static string GetICSEnumeration(string typeName, string id)
        {
            if ((identityInfo != null) && identityInfo.IsValid)
            {
                return AcquityResources.GetICSEnumeration(identityInfo.FilenameRoot, typeName, id);
            }
            // Without valid identity info, callers get an empty string, not null.
            return string.Empty;
        }
    }
}
