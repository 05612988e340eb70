using System.IO;


namespace DraneZo
{
    /// <summary>
    /// TeX memory output directory.
    /// Implements the ITeXOutputDirectory interface. It allows to specify output directory with eponymous file for TeXLoadOptions.
    /// </summary>
    public class TeXMemoryOutputDirectory : ITeXOutputDirectory
    {
        /// <summary>
        /// Files live only in this store and are gone once the directory is disposed.
        /// </summary>
        private readonly IResourceSource3 store;

        /// <summary>
        /// Constructor
        /// </summary>
        public TeXMemoryOutputDirectory()
        {
            store = new MemoryStreamStore();
        }
        /// <summary>
        /// Returns a stream for writing and a full name for the file.
        /// </summary>
        public Stream GetFile(string fileName, out string fullName, bool searchSubdirectories = false)
        {
            // Reads go to the same store that GetOutputFile writes to, so files written earlier in
            // a run can be opened here again.
            var fileDescriptor = store.Open(fileName, searchSubdirectories);
            fullName = fileDescriptor.GetName();
            return fileDescriptor.GetStream();
        }


        /// <summary>
        /// Gets write stream for file with specified name and returns its full name too.
        /// </summary>
        public Stream GetOutputFile(string fileName, out string fullName)
        {
            var fileDescriptor = store.OpenOutputFile(fileName);
            fullName = fileDescriptor.GetName();
            return fileDescriptor.GetStream();
        }


        /// <summary>
        /// Disposing releases the in-memory store; streams got from it should not be used
        /// afterwards.
        /// </summary>
        public virtual void Dispose()
        {
            store.Dispose();
        }
    }
}
