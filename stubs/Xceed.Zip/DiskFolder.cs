// Stand-in for the Xceed file system library (Xceed.FileSystem.DiskFolder), which can't be had here.
using System.IO;

namespace Xceed.FileSystem
{
    /// <summary>
    /// A folder on disk.
    /// </summary>
    public class DiskFolder
    {
        private string fullName;

        /// <summary>
        /// The folder at this path.
        /// </summary>
        public DiskFolder(string path)
        {
            fullName = Path.GetFullPath(path);
        }

        /// <summary>
        /// The folder's full path.
        /// </summary>
        public string FullName
        {
            get { return fullName; }
        }
    }
}
