// Stand-in for the Xceed file system library (Xceed.FileSystem.DiskFile), which can't be had here.
using System.IO;

namespace Xceed.FileSystem
{
    /// <summary>
    /// A file on disk.
    /// </summary>
    public class DiskFile : AbstractFile
    {
        private string fullName;

        /// <summary>
        /// The file at this path.
        /// </summary>
        public DiskFile(string path)
        {
            fullName = Path.GetFullPath(path);
        }

        public override string FullName
        {
            get { return fullName; }
        }
    }
}
