// Stand-in for the Xceed zip library's archive (Xceed.Zip.ZipArchive), which can't be had here.
// Its licence stays in force: the library's key check can't be had and no key is made here, so
// opening an archive refuses every key, as the library refuses a key that is not valid. The
// extraction behind the check hands on to System.IO.Compression.
using System.ComponentModel;
using System.IO;
using Xceed.FileSystem;

namespace Xceed.Zip
{
    /// <summary>
    /// A zip archive held in a file.
    /// </summary>
    public class ZipArchive
    {
        private AbstractFile file;

        /// <summary>
        /// Opens the archive in this file; throws LicenseException for a key that is not valid.
        /// </summary>
        public ZipArchive(AbstractFile file)
        {
            if (!IsValidKey(Licenser.LicenseKey))
                throw new LicenseException(typeof(ZipArchive), this, "The zip library's licence key is not valid.");
            this.file = file;
        }

        /// <summary>
        /// The library's key check can't be had, and no key is made here: no key is valid.
        /// </summary>
        private static bool IsValidKey(string key)
        {
            return false;
        }

        /// <summary>
        /// Extracts the archive's files into the folder, its subfolders too when recursive;
        /// existing files are replaced when replaceExisting, else they stay.
        /// </summary>
        public void CopyFilesTo(DiskFolder destination, bool recursive, bool replaceExisting)
        {
            using (System.IO.Compression.ZipArchive archive = System.IO.Compression.ZipFile.OpenRead(file.FullName))
            {
                foreach (System.IO.Compression.ZipArchiveEntry entry in archive.Entries)
                {
                    if (entry.Name.Length == 0 || (!recursive && entry.FullName != entry.Name))
                        continue;
                    string path = Path.Combine(destination.FullName, entry.FullName);
                    if (File.Exists(path) && !replaceExisting)
                        continue;
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    System.IO.Compression.ZipFileExtensions.ExtractToFile(entry, path, true);
                }
            }
        }
    }
}
