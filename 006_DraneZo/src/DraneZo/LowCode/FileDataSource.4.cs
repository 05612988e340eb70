namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents PDF data source as file on disk
    /// </summary>
    public sealed class FileDataSource : IDataSource
    {
        /// <summary>
        /// Path to location of PDF data
        /// </summary>
        private readonly string path;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileDataSource"/> class.
        /// </summary>
        /// <param name="path">Path to file.</param>
        public FileDataSource(string path)
        {
            // The path is stored as given, with no null or existence check, and cannot change
            // afterwards.
            this.path = path;
        }

        /// <summary>
        /// Gets type of data to operate, file is for this case
        /// </summary>
        public DataType DataType
        {
            // This is always File, which sends the source into DocConverter's file-saving branch.
            get { return DataType.File; }
        }

        /// <summary>
        /// Gets path to location of PDF data.
        /// </summary>
        /// <value>Path to location of PDF data.</value>
        public string Path
        {
            get { return this.path; }
        }
    }
}
