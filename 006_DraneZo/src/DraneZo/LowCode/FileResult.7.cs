using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the result of processing a plugin is a path to the file.
    /// </summary>
    public sealed class FileResult : IOperationResult
    {
        private string _filePath;

        internal FileResult(string filePath)
        {
            this._filePath = filePath;
        }

        /// <inheritdoc/>
        public bool IsFile => true;
        /// <inheritdoc/>
        public bool IsStream => false;
        /// <inheritdoc/>
        public bool IsString => false;

        /// <summary>
        /// Path to the file.
        /// </summary>
        public object Data => _filePath;

        /// <summary>
        /// Get path to the file
        /// </summary>
        /// <returns>Path to the file, if Data is path, otherwise null. </returns>
        public string ToFile()
        {
            // IsFile is always true here, so this returns the stored path, or null only if the
            // result was built with null.
            if (IsFile)
                return Data as string;
            return null;
        }
        /// <summary>
        /// Get stream.
        /// </summary>
        /// <returns>Stream, if data is stream, otherwise, null.</returns>
        public Stream ToStream()
        {
            // Data is always a string here, so this always returns null.
            return Data as Stream;
        }
    }
}
