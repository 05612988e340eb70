using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the result of saving a file, containing the file path.
    /// </summary>
    public sealed class FileResult : IOperationResult
    {
        private string path;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileResult"/> class with the specified file path.
        /// </summary>
        /// <param name="path">The file path where the file has been saved.</param>
        internal FileResult(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Gets a value indicating whether the result contains a file.
        /// </summary>
        public bool IsFile { get { return true; } }

        /// <summary>
        /// Gets a value indicating whether the result contains a stream.
        /// </summary>
        public bool IsStream { get { return false; } }

        /// <summary>
        /// Gets a value indicating whether the result contains a string.
        /// </summary>
        public bool IsString { get { return false; } }

        /// <summary>
        /// Gets the file path where the file has been saved.
        /// </summary>
        public object Data { get { return path; } }

        /// <summary>
        /// Retrieves the file path if the result contains a file; otherwise, returns null.
        /// </summary>
        public string ToFile()
        { 
            // IsFile is always true in this class, so this check never returns early.
            if (IsFile == false)
                return null;
            // Data holds the path as a string, so this returns the stored path, or null if null
            // was stored.
            return Data as string;
        }

        /// <summary>
        /// Retrieves the stream if the result contains a stream; otherwise, returns null.
        /// </summary>
        public Stream ToStream()
        {
            // Data here is always a string path, never a Stream, so this always returns null.
            return Data as Stream;
        }
    }
}
