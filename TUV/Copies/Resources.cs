/*
 * Serves localized strings from the "RemoteTUV" resource set. GetString first calls Initialize, so
 * the resource manager is built once, on first use, after the culture is set. At that same moment,
 * valid identity info adds instrument-specific resources.
 */
namespace Talrelor.ACQUITY
{
    #region Resources

    [InitializeResources]
    internal class Resources : AcquityResources
    {
        private const string name = "RemoteTUV";
        private static System.Resources.ResourceManager rm = null;
        private static System.Reflection.Assembly assy = null;
        private static IdentityInfo identityInfo = Identity.Info();

        private static System.Resources.ResourceManager _Initialize(string nm, System.Reflection.Assembly a)
        {
            AcquityResources.SetCulture();
            System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(nm, a);
            return resourceManager;
        }

        public static void Initialize(System.Reflection.Assembly a)
        {
            // This guard makes later calls no-ops, so any other assembly passed afterwards is
            // ignored.
            if (rm == null)
            {
                assy = a;
                rm = _Initialize(name, assy);

                if ((identityInfo != null) && identityInfo.IsValid)
                    AddICSResources(identityInfo.InstrumentType, identityInfo.FilenameRoot, identityInfo.CoreResources, identityInfo.Resources);
            }
        }

        public static string GetString(string resourceName)
        {
            Initialize(System.Reflection.Assembly.GetExecutingAssembly());
            // rm is passed by ref, so the base lookup may reassign the shared field.
            return AcquityResources.GetString(resourceName, name, assy, ref rm);
        }
    }
    #endregion
}
