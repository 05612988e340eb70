namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents type of data that mean absolute path in saveTarget returned
    /// </summary>
    public sealed class FileDataSource : IDataSource
    {
        /// <summary>
        /// The field is readonly and set only in the constructor, so Path always returns the value
        /// passed in, null included.
        /// </summary>
        private readonly string m_path;

        /// <summary>
        /// Specifies a path to save file as target save
        /// </summary>
        /// <param name="path">Path where file must be saved</param>
        public FileDataSource(string path)
        {
            m_path = path;
        }

        /// <summary>
        /// File data type
        /// </summary>
        public DataType DataType { get { return DataType.File; } }

        /// <summary>
        /// File path
        /// </summary>
        public string Path { get => m_path; }

    }
}
