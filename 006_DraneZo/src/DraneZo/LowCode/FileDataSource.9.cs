namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents <c>FileDataSource</c> - input or save target object
    /// </summary>
    public sealed class FileDataSource : IDataSource
    {
        /// <summary>
        /// The path is stored unchanged and is readonly, so a source always names the same file.
        /// Nothing is checked or opened here.
        /// </summary>
        private readonly string _filePath;

        /// <summary>
        /// Constructor of <c><see cref="FileDataSource"/></c>
        /// </summary>
        /// <param name="path">File path</param>
        public FileDataSource(string path)
        {
            _filePath = path;
        }

        /// <inheritdoc/>
        public DataType DataType => DataType.File;

        /// <summary>
        /// Path to file
        /// </summary>
        public string Path => _filePath;

    }
}
