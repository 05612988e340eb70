namespace DraneZo.LowCode
{
    /// <summary>
    /// Save target is a file.
    /// </summary>
    public class FileSaveTarget : ISaveTarget
    {
        private readonly string _path;

        /// <summary>
        /// Gets the file path.
        /// </summary>
        public string Path => _path;

        /// <summary>
        /// The target is <see cref="F:DraneZo.LowCode.DataType.File" />.
        /// </summary>
        public DataType SaveTarget => DataType.File;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.LowCode.FileSaveTarget" /> class.
        /// </summary>
        /// <param name="path">Specifies the path.</param>
        public FileSaveTarget(string path)
        {
            // The path is stored unchecked and cannot change afterwards. SaveTarget is always
            // File.
            _path = path;
        }
    }
}
