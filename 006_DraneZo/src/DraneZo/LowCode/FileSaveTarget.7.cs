namespace DraneZo.LowCode
{
    /// <summary>
    /// Save Target for file.
    /// </summary>
    public class FileSaveTarget : ISaveTarget
    {
        private readonly string _path;

        /// <summary>
        /// Create new instance of <see cref="FileSaveTarget"/>
        /// </summary>
        /// <param name="path">Path to file.</param>
        public FileSaveTarget(string path)
        {
            // Stored as given and cannot change afterwards; the path is not checked here.
            this._path = path;
        }

        /// <inheritdoc/>
        public DataType SaveTarget => DataType.File;

        /// <inheritdoc/>
        public string Path => _path;
    }
}
