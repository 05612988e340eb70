using System.IO;

namespace DraneZo
{
    /// <summary>
    /// Defines a directory for TeX file input and output.
    /// Uses the file system as data source and data destination.
    /// </summary>
    /// <seealso cref="ITeXOutputDirectory"/>
    /// <seealso cref="TeXFileSystemInputDirectory"/>
    public class TeXFileSystemOutputDirectory : TeXFileSystemInputDirectory, ITeXOutputDirectory, ITeXInputDirectory
    {
        /// <summary>
        /// The base class takes ownership of the loader, and its Dispose releases it.
        /// </summary>
        internal TeXFileSystemOutputDirectory(IResourceLoader directory)
            : base(directory)
        {
        }

        /// <summary>
        /// Returns a stream for data writing to a file on the path created by the file name and
        /// the directory context. The context can include a root directory and other directories.
        /// If a file on that path exists, the previous data will be replaced.
        /// If the path doesn't exist, it will be created with all directories and the file on that path.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="fullName">The full file system path to the file.</param>
        /// <returns>The data writing stream.</returns>
        public Stream GetOutputFile(string fileName, out string fullName)
        {
            // The 'as' cast gives null unless the inner loader also implements IElementSource. A
            // loader without file creation therefore fails here instead of at construction.
            FoundFile result = (GetInnerDirectory() as IElementSource).CreateFile(fileName);
            fullName = result.GetFullName();
            return result.GetStream();
        }
    }
}
