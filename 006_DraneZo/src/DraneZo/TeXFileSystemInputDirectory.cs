using System.IO;


namespace DraneZo
{
    /// <summary>
    /// TeX file system input directory.
    /// Implements the ITeXInputDirectory interface. It allows to specify input directory with eponymous file for TeXLoadOptions.
    /// </summary>
    public class TeXFileSystemInputDirectory : ITeXInputDirectory
    {
        /// <summary>
        /// Owned by this directory: Dispose passes through to it, so the factory must not be shared
        /// with a holder that outlives this object.
        /// </summary>
        private readonly IConnectionFactory fileSystem;


        /// <summary>
        /// This constructor is for internal use only.
        /// </summary>
        internal TeXFileSystemInputDirectory(IConnectionFactory inputFileSystem)
        {
            fileSystem = inputFileSystem;
        }


        /// <summary>
        /// This method is for internal use only.
        /// </summary>
        internal IConnectionFactory GetDirectory()
        {
            return fileSystem;
        }
        /// <summary>
        /// Returns a stream for reading and a full name for the file.
        /// </summary>
        public Stream GetFile(string fileName, out string fullName, bool searchSubdirectories = false)
        {
            // The name reported back comes from the opened descriptor, so it may differ from the
            // name passed in, for example when subdirectories are searched.
            var fileDescriptor = fileSystem.Open(fileName, searchSubdirectories);
            fullName = fileDescriptor.GetName();
            return fileDescriptor.GetStream();
        }
        /// <summary>
        /// Disposing closes the underlying factory, after which GetFile on this instance can no
        /// longer be relied on.
        /// </summary>
        public virtual void Dispose()
        {
            fileSystem.Dispose();
        }
    }
}
