using System.IO;

namespace DraneZo
{
    /// <summary>
    /// Represents the direcory to which TeX output files are put.
    /// </summary>
    public class TeXMemoryOutputDirectory : ITeXOutputDirectory
    {
        /// <summary>
        /// Reading and creating both go through this one store. A file created by GetOutputFile is
        /// looked up in the same place by GetFile.
        /// </summary>
        private readonly ArchiveBase texMemoryOutputDirectory;

        /// <summary>
        /// Creates instance of TeXMemoryOutputDirectory.
        /// </summary>
        public TeXMemoryOutputDirectory()
        {
            // Every instance gets its own store, so separate instances never see each other's
            // files.
            this.texMemoryOutputDirectory = new Collection2();
        }

        /// <summary>
        /// Gets the file with which is associated the given file name.
        /// </summary>
        /// <param name="fileName">The short name of the file.</param>
        /// <param name="fullName">The complete file name associated with the given file name.</param>
        /// <param name="searchSubdirectories">Indicates if search has be in direcories and subdirectories.</param>
        /// <returns>Stream of file</returns>
        public Stream GetFile(string fileName, out string fullName, bool searchSubdirectories = false)
        {
            var f = this.texMemoryOutputDirectory.GetFileByShortName(fileName, searchSubdirectories);
            fullName = f.GetFullName();
            return f.GetStream();
        }

        /// <summary>
        /// Gets the output TeX file with which is associated the given file name.
        /// </summary>
        /// <param name="fileName">The short name of the file.</param>
        /// <param name="fullName">The complete file name associated with the given file name.</param>
        /// <returns>TeXFile instance</returns>
        public Stream GetOutputFile(string fileName, out string fullName)
        {
            // The returned stream belongs to the in-memory store, not to a disk file.
            var f = this.texMemoryOutputDirectory.CreateFileByShortName(fileName);
            fullName = f.GetFullName();
            return f.GetStream();
        }

        /// <summary>
        /// It is called when internal resources of the object are released.
        /// </summary>
        public virtual void Dispose()
        {
            // This object owns the store created in the constructor and releases it here.
            this.texMemoryOutputDirectory.Dispose();
        }
    }
}
