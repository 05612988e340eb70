namespace DraneZo.LowCode
{
    /// <summary>
    /// Class that represents save target on the file.
    /// </summary>
    public class FileSaveTarget : ISaveTarget
    {
        /// <summary>
        /// Path to file
        /// </summary>
        private readonly string path;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSaveTarget"/> class.
        /// </summary>
        /// <param name="path">Path to file.</param>
        public FileSaveTarget(string path)
        {
            // The path is stored without validation, and being readonly, a target keeps the path
            // it was created with.
            this.path = path;
        }

        /// <summary>
        /// Gets Data type
        /// </summary>
        public DataType SaveTarget
        {
            // This is always File for this class.
            get { return DataType.File; }
        }

        /// <summary>
        /// Gets path to file.
        /// </summary>
        /// <value>Path to file.</value>
        public string Path
        {
            get { return this.path; }
        }
    }
}
