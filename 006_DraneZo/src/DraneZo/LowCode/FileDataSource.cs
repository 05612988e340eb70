namespace DraneZo.LowCode
{
    /// <summary>
    /// Create data source from file.
    /// </summary>
    public sealed class FileDataSource : IDataSource
    {
        private readonly string _path;

        /// <summary>
        /// Constructs new FileDataSource object.
        /// </summary>
        /// <param name="path">File path.</param>
        public FileDataSource(string path)
        {
            // The path is fixed at construction and not checked. DocConverter saves to it when
            // DataType is File.
            _path = path;
        }

        /// <summary>
        /// Set data source type equals File.
        /// </summary>
        public DataType DataType => DataType.File;

        /// <summary>
        /// Outputting file path.
        /// </summary>
        public string Path => _path;
    }
}
