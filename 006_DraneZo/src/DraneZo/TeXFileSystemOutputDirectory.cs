using System.IO;


namespace DraneZo
{
    /// <summary>
    /// TeX file system output directory.
    /// Implements the ITeXOutputDirectory interface. It allows to specify output directory with eponymous file for TeXLoadOptions.
    /// </summary>
    public partial class TeXFileSystemOutputDirectory : TeXFileSystemInputDirectory, ITeXOutputDirectory
    {
        /// <summary>
        /// Gets write stream for file with specified name and returns its full name too.
        /// </summary>
        public Stream GetOutputFile(string fileName, out string fullName)
        {
            // The cast uses as, so if the directory does not implement IResourceSource3 the result
            // is null and the OpenOutputFile call throws NullReferenceException.
            var fileDescriptor = (GetDirectory() as IResourceSource3).OpenOutputFile(fileName);
            fullName = fileDescriptor.GetName();
            return fileDescriptor.GetStream();
        }
    }
}
