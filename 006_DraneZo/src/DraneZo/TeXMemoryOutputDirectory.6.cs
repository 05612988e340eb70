using System.IO;

namespace DraneZo
{
     /// <summary>
    /// Provide access to memory output directory
    /// </summary>
    public class TeXMemoryOutputDirectory : ITeXOutputDirectory
    {
        /// <summary>
        /// GetFile and GetOutputFile both go through this one MemoryDirectory instance.
        /// </summary>
        private readonly IDocumentSource virtualOutputBasedDir;

        /// <summary>
        /// Creates new instance of the TeXMemoryOutputDirectory
        /// </summary>
        public TeXMemoryOutputDirectory()
        {
            // Each instance owns its own MemoryDirectory, so separate instances never share
            // contents.
            this.virtualOutputBasedDir = new MemoryDirectory();
        }
        
        /// <summary>
        /// Access to the file at virtual directory root relative
        /// </summary>
        /// <param name="fileName">File Name on disk</param>
        /// <param name="fullName">File canonical path</param>
        /// <param name="searchSubdirectories">Enables to the search the file in subdirectories</param>
        /// <returns></returns>
        public Stream GetFile(string fileName, out string fullName, bool searchSubdirectories = false)
        {
            FileEntry result = 
                this.virtualOutputBasedDir.OpenStream(fileName, searchSubdirectories);
            
            // fullName is whatever local name the entry reports, not necessarily fileName.
            fullName = result.GetLocalName();

            return result.GetStream();
        }

        /// <summary>
        /// Returns file stream for writing to particular kpsea source file
        /// </summary>
        /// <param name="fileName">Name of the file</param>
        /// <param name="fullName">Full file name</param>
        /// <returns></returns>
        public Stream GetOutputFile(string fileName, out string fullName)
        {
            FileEntry result = 
                this.virtualOutputBasedDir.Open(fileName);
            
            fullName = result.GetLocalName();
            
            return result.GetStream();
        }

        /// <summary>
        /// Deallocates resources the instance uses.
        /// </summary>
        public virtual void Dispose()
        {
            // Disposing releases the whole in-memory store this instance owns.
            this.virtualOutputBasedDir.Dispose();
        }
    }
}
