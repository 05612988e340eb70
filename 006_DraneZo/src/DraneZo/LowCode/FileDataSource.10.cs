namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents a data file source for several processing operations.
    /// </summary>
    public sealed class FileDataSource: IDataSource
    {
        /// <summary>
        /// Read-only, so the path is fixed at construction. It is not checked for null, existence
        /// or format.
        /// </summary>
        private readonly string _path;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileDataSource"/> class.
        /// </summary>
        public FileDataSource(string path)
        {
            _path = path;
        }

        /// <inheritdoc/>
        public DataType DataType => DataType.File;
        
        /// <summary>
        /// Gets the file path.
        /// </summary>
        public string Path => _path;
    }
}
