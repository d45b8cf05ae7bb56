using System.Reflection;
using System.Resources;

namespace Talrelor.ACQUITY {
    /// <summary>
    /// The PDA assembly's string table (PDA.resx).
    /// </summary>
    [InitializeResourcesAttribute()]
    internal class Resources : AcquityResources {
        private const string name = "PDA";
        private static System.Resources.ResourceManager rm = null;
        private static System.Reflection.Assembly assy = null;
        private static IdentityInfo identityInfo = Identity.Info();

        public static void Initialize(System.Reflection.Assembly a) {
            if (Resources.rm == null) {
                Resources.assy = a;
                Resources.rm = Initialize(name, Resources.assy);
                // The ICS texts, as the other instruments' resources add them: only under valid
                // licence information.
                if ((identityInfo != null) && identityInfo.IsValid)
                    AddICSResources(identityInfo.InstrumentType, identityInfo.FilenameRoot, identityInfo.CoreResources, identityInfo.Resources);
            }
        }

        public/* overloads inherited method */ static string GetString(string resourceName) {
            Resources.Initialize(System.Reflection.Assembly.GetExecutingAssembly());
            return AcquityResources.GetString(resourceName, name, Resources.assy, ref Resources.rm);
        }
    }
}
