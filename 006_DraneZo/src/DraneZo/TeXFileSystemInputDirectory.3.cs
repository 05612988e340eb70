using System;
using System.IO;

namespace DraneZo
{
    /// <summary>
    /// Defines a directory for TeX file input.
    /// Uses the file system as data source.
    /// </summary>
    /// <seealso cref="ITeXInputDirectory"/>
    /// <seealso cref="TeXFileSystemOutputDirectory"/>
    public class TeXFileSystemInputDirectory : ITeXInputDirectory, IDisposable
    {
        /// <summary>
        /// This instance owns the loader, and Dispose releases it.
        /// </summary>
        private readonly IResourceLoader innerDirectory;

        /// <summary>
        /// The constructor is internal, so outside code cannot wrap an arbitrary loader; it
        /// receives instances built inside the library.
        /// </summary>
        internal TeXFileSystemInputDirectory(IResourceLoader directory)
        {
            this.innerDirectory = directory;
        }

        internal IResourceLoader GetInnerDirectory()
        {
            return this.innerDirectory;
        }

        /// <summary>
        /// Returns a stream for data reading from the file on the path created by the file name and
        /// the directory context. The context can include a root directory and other directories.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="fullName">The full file system path to the file.</param>
        /// <param name="searchSubdirectories">An optional data selector. If true, the subdirectories will be searched.
        /// If not, the subdirectories will be ignored.</param>
        /// <returns>The data reading stream.</returns>
        public Stream GetFile(string fileName, out string fullName, bool searchSubdirectories = false)
        {
            // The FindFile result is dereferenced directly, so FindFile must not return null.
            // fullName is assigned before the stream is taken.
            FoundFile foundFile = this.innerDirectory.FindFile(fileName, searchSubdirectories);
            fullName = foundFile.GetFullName();
            return foundFile.GetStream();
        }

        /// <summary>
        /// Releases the directory.
        /// </summary>
        public virtual void Dispose()
        {
            // After this call the loader returned by GetInnerDirectory is released too, including
            // for any derived output directory.
            this.innerDirectory.Dispose();
        }
    }
}
