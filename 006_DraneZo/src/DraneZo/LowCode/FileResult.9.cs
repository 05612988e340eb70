using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents operation result as file
    /// </summary>
    public sealed class FileResult : IOperationResult
    {
        /// <summary>
        /// Data always holds this path string, so the result can only be read as a file.
        /// </summary>
        private string _filePath;

        /// <summary>
        /// Constructor of object <c><see cref="FileResult"/></c>
        /// </summary>
        /// <param name="filePath">File path</param>
        internal FileResult(string filePath)
        {
            _filePath = filePath;
        }

        /// <inheritdoc/>
        public bool IsFile => true;

        /// <inheritdoc/>
        public bool IsStream => false;

        /// <inheritdoc/>
        public bool IsString => false;

        /// <inheritdoc/>
        public object Data => _filePath;

        /// <inheritdoc/>
        public string ToFile()
        {
            return IsFile ? Data as string : null;
        }

        /// <inheritdoc/>
        public Stream ToStream()
        {
            // Data is a string, never a Stream, so this always returns null.
            return Data as Stream;
        }
    }
}
