using System.IO;

namespace DraneZo
{
    /// <summary>
    /// Represents the direcory from which TeX input files are taken.
    /// </summary>
    public class TeXFileSystemInputDirectory : ITeXInputDirectory
    {
        /// <summary>
        /// This object owns the wrapped opener. Dispose disposes it, so the opener must not be
        /// handed to another owner.
        /// </summary>
        private readonly IStreamOpener texFileSystemInputDirectory;

        internal TeXFileSystemInputDirectory(IStreamOpener texFileSystemInputDirectory)
        {
            this.texFileSystemInputDirectory = texFileSystemInputDirectory;
        }

        internal IStreamOpener GetDirectory()
        {
            return this.texFileSystemInputDirectory;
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
            // The full name reported back comes from the same file entry whose stream is returned,
            // so the two always match.
            var f = this.texFileSystemInputDirectory.GetFileByShortName(fileName, searchSubdirectories);
            fullName = f.GetFullName();
            return f.GetStream();
        }

        /// <summary>
        /// It is called when internal resources of the object are released.
        /// </summary>
        public virtual void Dispose()
        {
            // Disposing this directory also disposes the opener passed to the constructor.
            this.texFileSystemInputDirectory.Dispose();
        }
    }
}
