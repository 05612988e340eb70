using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// The file data source.
    /// </summary>
    public sealed class FileDataSource : IDataSource
    {
        private readonly string path;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileDataSource"/> class.
        /// </summary>
        /// <param name="path">The path to the file.</param>
        public FileDataSource(string path)
        {
            // Set once, because the field is readonly. The path is neither checked for existence
            // nor for null here.
            this.path = path;
        }

        /// <summary>
        /// Gets the type of the data object.
        /// </summary>
        /// <value>
        /// The type of the data object.
        /// </value>
        public DataType DataType
        {
            // Always File. DocConverter uses this value to choose the save-to-path branch.
            get { return DataType.File; }
        }

        /// <summary>
        /// Gets the path to the file.
        /// </summary>
        /// <value>
        /// The path to the file.
        /// </value>
        public string Path
        {
            get
            {
                return path;
            }
        }
    }
}
