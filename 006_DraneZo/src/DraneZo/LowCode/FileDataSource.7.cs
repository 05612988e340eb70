using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Data source for file.
    /// </summary>
    public sealed class FileDataSource : IDataSource
    {
        private readonly string _path;

        /// <summary>
        /// Create new instance of <see cref="FileDataSource"/>
        /// </summary>
        /// <param name="path">Path to file.</param>
        public FileDataSource(string path)
        {
            // Stored as given and fixed for the object's life; no existence or format check is
            // made.
            this._path = path;
        }

        /// <inheritdoc/>
        public DataType DataType => DataType.File;

        /// <summary>
        /// Path to the file.
        /// </summary>
        public string Path => _path;
    }
}
