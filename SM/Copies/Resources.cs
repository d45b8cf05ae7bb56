/*
 * Loads the "RemoteCoreSM" string resources once, registers instrument resources described by the
 * identity info, and serves string lookups through shared static fields.
 */
namespace Talrelor.ACQUITY 
{
  [InitializeResourcesAttribute]
	internal class Resources : AcquityResources
	{
    private const string name = "RemoteCoreSM";

    public static void Initialize(System.Reflection.Assembly a)
    {
      // A non-null manager means setup already ran, so later calls keep the first assembly given.
      if (rm == null)
      {
        // set the base assembly
        assy = a;
        // read the strings from the resources that are passed in as an assembly
        rm = AcquityResources.Initialize(name, assy);
        AcquityResources.AddICSResources(identityInfo.InstrumentType, identityInfo.FilenameRoot, identityInfo.CoreResources, identityInfo.Resources);
      }
    }

    public static string GetString(string resourceName)
    {
      // After the first setup this call does nothing, so an assembly passed earlier stays in use.
      Initialize(System.Reflection.Assembly.GetExecutingAssembly());

      // Passing the manager by ref lets the base helper replace the shared instance.
      return AcquityResources.GetString(resourceName, name, assy, ref rm);
    }

    public Resources()
    {
    }

    private static System.Resources.ResourceManager rm = null;
    private static System.Reflection.Assembly assy = null;
    /// <summary>
    /// Static field initializers run before any static method, so this is set before Initialize
    /// reads it.
    /// </summary>
    private static IdentityInfo identityInfo = Identity.Info();
	}
} // Talrelor.ACQUITY
