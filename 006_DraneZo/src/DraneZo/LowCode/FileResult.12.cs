using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the File result.
    /// </summary>
    public sealed class FileResult : IOperationResult
    {
        private string _path;

        /// <summary>
        /// Run <see langword="true" /> if the data value is a file.
        /// </summary>
        public bool IsFile => true;

        /// <summary>
        /// Run <see langword="true" /> if the data value is a stream.
        /// </summary>
        public bool IsStream => false;

        /// <summary>
        /// Run <see langword="true" /> if the data value is a string.
        /// </summary>
        public bool IsString => false;

        /// <summary>
        /// The data of the operation.
        /// </summary>
        public object Data => _path;

        /// <summary>
        /// Only the library creates these. The path passed in becomes Data.
        /// </summary>
        internal FileResult(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Returns the file path in a string format.
        /// </summary>
        /// <returns>File path in a string format.</returns>
        public string ToFile()
        {
            // IsFile is always true here, so this always returns the stored path, null if it was
            // built with null.
            if (IsFile)
            {
                return Data as string;
            }
            return null;
        }

        /// <summary>
        /// Returns the result of the operation in a stream. This should be used when the output is a stream.
        /// </summary>
        /// <returns>Stream from <see cref="P:DraneZo.LowCode.IOperationResult.Data" />.</returns>
        public Stream ToStream()
        {
            // Data holds a string, so this always returns null for file results.
            return Data as Stream;
        }
    }
}
