namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents File as Save target
    /// </summary>
    public class FileSaveTarget : ISaveTarget
    {
        private readonly string _filePath;

        /// <summary>
        /// Constructor of object <c><see cref="FileSaveTarget"/></c>
        /// </summary>
        /// <param name="path">File path</param>
        public FileSaveTarget(string path)
        {
            // The path is kept as given. The file is neither checked nor opened at construction.
            _filePath = path;
        }

        /// <inheritdoc/>
        public DataType SaveTarget => DataType.File;

        /// <summary>
        /// Path to file
        /// </summary>
        public string Path => _filePath;
    }
}
