using System.IO;

namespace DraneZo
{
    /// <summary>
    /// Represents the direcory to which TeX output files are put.
    /// </summary>
    public class TeXFileSystemOutputDirectory : TeXFileSystemInputDirectory, ITeXOutputDirectory
    {
        /// <summary>
        /// The same opener serves both for finding existing files through GetFile and for creating
        /// new ones here.
        /// </summary>
        internal TeXFileSystemOutputDirectory(IStreamOpener texFileSystemOutputDirectory)
            : base(texFileSystemOutputDirectory)
        {
        }

        /// <summary>
        /// Gets the output TeX file with which is associated the given file name.
        /// </summary>
        /// <param name="fileName">The short name of the file.</param>
        /// <param name="fullName">The complete file name associated with the given file name.</param>
        /// <returns>TeXFile instance</returns>
        public Stream GetOutputFile(string fileName, out string fullName)
        {
            // The opener given to the constructor must be an ArchiveBase. Otherwise p is null and
            // the next line throws.
            var p = this.GetDirectory() as ArchiveBase;
            var f = p.CreateFileByShortName(fileName);
            fullName = f.GetFullName();
            return f.GetStream();
        }
    }
}
