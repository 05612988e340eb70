using System.IO;

namespace DraneZo
{
    /// <summary>
    /// Provide access to file system directory with extracting the files relative to kpse source
    /// </summary>
    public class TeXFileSystemInputDirectory : ITeXInputDirectory
    {
        /// <summary>
        /// Every lookup goes through this opener. GetOutputFile in the output subclass needs it to
        /// also implement IDocumentSource.
        /// </summary>
        private readonly IStreamOpener virtualBasedDir;

        internal TeXFileSystemInputDirectory(IStreamOpener dir)
        {
            this.virtualBasedDir = dir;
        }

        internal IStreamOpener GetUnderlyingDirectory()
        {
            return this.virtualBasedDir;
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
            // fullName is the local name that the returned entry reports, which may differ from
            // the requested fileName.
            FileEntry result = this.virtualBasedDir.OpenStream(fileName, searchSubdirectories);
            fullName = result.GetLocalName();
            return result.GetStream();
        }

        /// <summary>
        /// Deallocate virtual input file system
        /// </summary>
        public virtual void Dispose()
        {
            // Disposing this instance also disposes the wrapped opener, so the opener must not be
            // shared with an owner that keeps using it.
            this.virtualBasedDir.Dispose();
        }      
    }

    /// <summary>
    /// Provide access to file system output directory with extracting the files relative to kpse source
    /// </summary>
    public partial class TeXFileSystemOutputDirectory : TeXFileSystemInputDirectory, ITeXOutputDirectory
    {
        /// <summary>
        /// Returns file stream for writing to particular kpse source file
        /// </summary>
        /// <param name="fileName">Name of the file</param>
        /// <param name="fullName">Full file name</param>
        /// <returns></returns>
        public Stream GetOutputFile(string fileName, out string fullName)
        {
            // The opener given at construction must implement IDocumentSource. Otherwise the "as"
            // cast yields null and the Open call throws NullReferenceException.
            FileEntry result = (this.GetUnderlyingDirectory() as IDocumentSource).Open(fileName);

            fullName = result.GetLocalName();
            
            return result.GetStream();
        }
    }
}
