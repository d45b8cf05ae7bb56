// Stand-in for the Xceed zip library's licensing (Xceed.Zip.Licenser), which can't be had here:
// the key a program sets before it opens an archive.
namespace Xceed.Zip
{
    /// <summary>
    /// The licence key of the zip library.
    /// </summary>
    public static class Licenser
    {
        /// <summary>
        /// The key that opening an archive checks.
        /// </summary>
        public static string LicenseKey = null;
    }
}
