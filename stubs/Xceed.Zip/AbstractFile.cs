// Stand-in for the Xceed file system library (Xceed.FileSystem.AbstractFile), which can't be had
// here: a file an archive can be held in.
namespace Xceed.FileSystem
{
    /// <summary>
    /// A file.
    /// </summary>
    public abstract class AbstractFile
    {
        /// <summary>
        /// The file's full path.
        /// </summary>
        public abstract string FullName { get; }
    }
}
