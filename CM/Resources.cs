/*
 * Serves localized strings from the "RemoteCM" resource set and enumeration text keyed by the
 * identity's filename root, sharing one static manager, assembly and identity record across calls.
 */
using System.Reflection;
using System.Resources;

namespace Talrelor.ACQUITY {
    [InitializeResourcesAttribute()]
    internal class Resources : AcquityResources {
        private const string name = "RemoteCM";
        private static System.Resources.ResourceManager rm = null;
        private static System.Reflection.Assembly assy = null;
        private static IdentityInfo identityInfo = Identity.Info();

        public static void Initialize(System.Reflection.Assembly a) {
            // The null check makes setup run once, so a later call with a different assembly
            // changes nothing.
            if (Resources.rm == null) {
                Resources.assy = a;
                Resources.rm = Initialize(name, Resources.assy);
                // Instrument-specific resources are added only for a present, valid identity.
                if (identityInfo != null &&
                    identityInfo.IsValid) {
                    AddICSResources(identityInfo.InstrumentType, identityInfo.FilenameRoot, identityInfo.CoreResources, identityInfo.Resources);
                }
            }
        }

        public/* overloads inherited method */ static string GetString(string resourceName) {
            // Initializing first ensures the manager and assembly exist; passing rm by ref lets
            // the base lookup replace it.
            Resources.Initialize(System.Reflection.Assembly.GetExecutingAssembly());
            return AcquityResources.GetString(resourceName, name, Resources.assy, ref Resources.rm);
        }

        public/* overloads inherited method */ static string GetICSEnumeration(string typeName, string id) {
            return AcquityResources.GetICSEnumeration(identityInfo.FilenameRoot, typeName, id);
        }
    }
}
