// Stand-in for Crownwood.DotNetMagic.Common.ResourceHelper: loads a bitmap embedded in an
// assembly named by its name.
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Crownwood.DotNetMagic.Common
{
    /// <summary>
    /// Loads embedded bitmaps.
    /// </summary>
    public static class ResourceHelper
    {
        /// <summary>
        /// The bitmap embedded as resourceName in the assembly of this name, with the colour of the
        /// pixel at transparentPixel made transparent; null when the assembly or the resource is
        /// not there.
        /// </summary>
        public static Bitmap LoadBitmap(string assemblyName, string resourceName, Point transparentPixel)
        {
            Assembly assembly;
            try
            {
                assembly = Assembly.Load(assemblyName);
            }
            catch (IOException)
            {
                return null;
            }
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    return null;
                Bitmap bitmap = new Bitmap(stream);
                bitmap.MakeTransparent(bitmap.GetPixel(transparentPixel.X, transparentPixel.Y));
                return bitmap;
            }
        }
    }
}
