namespace DraneZo.LowCode
{
    /// <summary>
    /// The file result
    /// </summary>
    public sealed class FileResult : IOperationResult
    {
        /// <summary>
        /// Holds the path only. No file is opened or checked when the result is created.
        /// </summary>
        private string pathToFile;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileResult"/> class.
        /// </summary>
        /// <param name="pathToFile">The path to the file.</param>
        internal FileResult(string pathToFile)
        {
            // Internal, so only the library creates these results, for example after saving to a
            // file path.
            this.pathToFile = pathToFile;
        }

        /// <summary>
        /// Gets a value indicating whether data object is file.
        /// </summary>
        /// <value>
        /// <c>true</c> if data object is file; otherwise, <c>false</c>.
        /// </value>
        public bool IsFile
        {
            // IsFile, IsStream and IsString are constants for this type, so callers can branch on
            // them without inspecting Data.
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether the data object is a stream.
        /// </summary>
        /// <value>
        /// <c>true</c> if the data object is a stream; otherwise, <c>false</c>.
        /// </value>
        public bool IsStream
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is a string.
        /// </summary>
        public bool IsString
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the result object.
        /// </summary>
        public object Data
        {
            get { return pathToFile; }
        }

        /// <summary>
        /// Converts the data to a file path.
        /// </summary>
        public string ToFile()
        {
            // IsFile is always true, so this returns the stored path, or null if the path was
            // null.
            return (IsFile == false) ? null : Data as string;
        }

        /// <summary>
        /// Converts the data to as stream.
        /// </summary>
        public System.IO.Stream ToStream()
        {
            return Data as System.IO.Stream;
        }
    }
}
