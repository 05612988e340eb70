using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents a file source of documents in the Low-Code APIs.
    /// </summary>
    public sealed class FileDataSource : IDataSource
    {
        private readonly string _path;

        /// <summary>
        /// Source of type <see cref="T:DraneZo.LowCode.DataType" />.
        /// </summary>
        public DataType DataType => DataType.File;

        /// <summary>
        /// Returns the path of the input.
        /// </summary>
        public string Path => _path;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.LowCode.FileDataSource" /> class.
        /// </summary>
        /// <param name="path">Specifies the path.</param>
        public FileDataSource(string path)
        {
            // The path is stored unchecked and is read-only afterwards. DataType is always File.
            _path = path;
        }
    }
}
