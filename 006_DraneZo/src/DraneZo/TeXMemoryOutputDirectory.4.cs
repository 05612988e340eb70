using System;
using System.IO;

namespace DraneZo
{
    /// <summary>
    /// Defines a directory for TeX file input and output that uses the memory as data source and data destination.
    /// </summary>
    public class TeXMemoryOutputDirectory : ITeXOutputDirectory, ITeXInputDirectory, IDisposable
    {
        /// <summary>
        /// Reads and writes use the same in-memory store. A file written by GetOutputFile on an
        /// instance can later be found by GetFile on that instance.
        /// </summary>
        private readonly IElementSource directory;

        /// <summary>
        /// Creates a new instance of the TeXMemoryOutputDirectory class.
        /// </summary>
        public TeXMemoryOutputDirectory()
        {
            // Each instance starts with its own empty store. No files are shared between
            // instances.
            this.directory = new MemoryDirectory();
        }

        /// <summary>
        /// Returns a stream for data reading from the file on the path created by the file name and
        /// the directory context. The context can include a root directory and other directories.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="fullName">The full path to the file.</param>
        /// <param name="searchSubdirectories">An optional data selector. If true, the subdirectories will be searched.
        /// If not, the subdirectories will be ignored.</param>
        /// <returns>The data reading stream.</returns>
        public Stream GetFile(string fileName, out string fullName, bool searchSubdirectories = false)
        {
            // The FindFile result is dereferenced directly, so FindFile must not return null.
            FoundFile foundFile = this.directory.FindFile(fileName, searchSubdirectories);
            fullName = foundFile.GetFullName();
            return foundFile.GetStream();
        }

        /// <summary>
        /// Returns a stream for data writing to a file on the path created by the file name and
        /// the directory context. The context can include a root directory and other directories.
        /// If a file on that path exists, the previous data will be replaced.
        /// If the path doesn't exist, it will be created with all directories and the file on that path.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="fullName">The full path to the file.</param>
        /// <returns>The data writing stream.</returns>
        public Stream GetOutputFile(string fileName, out string fullName)
        {
            // CreateFile does the replacing of existing data and the creation of missing
            // directories.
            FoundFile result = this.directory.CreateFile(fileName);
            fullName = result.GetFullName();
            return result.GetStream();
        }

        /// <summary>
        /// Releases the directory.
        /// </summary>
        public virtual void Dispose()
        {
            // Releases the store and the files it holds.
            this.directory.Dispose();
        }
    }
}
