namespace DraneZo.LowCode
{
	/// <summary>
    /// Save target data to file.
    /// </summary>
    public class FileSaveTarget : ISaveTarget
    {
        private readonly string _path;

        /// <summary>
        /// Constructs new FileSaveTarget object.
        /// </summary>
        /// <param name="path">File path.</param>
        public FileSaveTarget(string path)
        {
            // The path is kept unchecked and cannot change after construction. SaveTarget always
            // reports File.
            _path = path;
        }

        /// <summary>
        /// Save target data type (file).
        /// </summary>
        public DataType SaveTarget => DataType.File;

        /// <summary>
        /// Outputting file path.
        /// </summary>
        public string Path => _path;
    }
}
