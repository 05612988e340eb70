namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents a file for saving.
    /// </summary>
    public class FileSaveTarget : ISaveTarget
    {
        /// <summary>
        /// Fixed at construction; not checked for null or existence here.
        /// </summary>
        private readonly string _path;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSaveTarget"/> class.
        /// </summary>
        public FileSaveTarget(string path)
        {
            _path = path;
        }

        /// <inheritdoc/>
        public DataType SaveTarget => DataType.File;
        
        /// <summary>
        /// Gets the file path.
        /// </summary>
        public string Path => _path;
    }
}
