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

        public static void Initialize(System.Reflection.Assembly a) {
            if (Resources.rm == null) {
                Resources.assy = a;
                Resources.rm = Initialize(name, Resources.assy);
            }
        }

        public/* overloads inherited method */ static string GetString(string resourceName) {
            Resources.Initialize(System.Reflection.Assembly.GetExecutingAssembly());
            return AcquityResources.GetString(resourceName, name, Resources.assy, ref Resources.rm);
        }
    }
}
