namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the file save target.
    /// </summary>
    public class FileSaveTarget : ISaveTarget
    {
        /// <summary>
        /// The path is fixed at construction. SaveTarget always reports File.
        /// </summary>
        private readonly string _path;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSaveTarget"/> class.
        /// </summary>
        /// <param name="path">The file path</param>
        public FileSaveTarget(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Gets the type of save target.
        /// </summary>
        public DataType SaveTarget => DataType.File;

        /// <summary>
        /// Gets the file path.
        /// </summary>
		public string Path => _path;
	}
}
