namespace DraneZo.Plugins
{
    using System.IO;

    /// <summary>
    /// Stream as data result of operation.
    /// </summary>
    public sealed class StreamResult : IOperationResult
    {
        /// <summary>
        /// Wraps the stream by reference; the type flags are constants, so IsStream is always true.
        /// </summary>
        private Stream _data;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="stream">Stream.</param>
        internal StreamResult(Stream stream)
        {
            _data = stream;
        }

        /// <summary>
        /// True if Data is file path.
        /// </summary>
        public bool IsFile { get { return false; } }

        /// <summary>
        /// True if Data is stream.
        /// </summary>
        public bool IsStream { get { return true; } }

        /// <summary>
        /// True if Data is string.
        /// </summary>
        public bool IsString { get { return false; } }

        /// <summary>
        /// Data as object if operation result.
        /// </summary>
        public object Data { get { return _data; } }

        /// <summary>
        /// Geta data as file path.
        /// </summary>
        /// <returns>File path or null if IsFile == false.</returns>
        public string ToFile()
        {
            // IsFile is always false here, so this always returns null.
            return IsFile ? Data as string : null;
        }

        /// <summary>
        /// Gets data as stream.
        /// </summary>
        /// <returns>Stream or null if IsStream == false.</returns>
        public Stream ToStream()
        {
            // Returns the wrapped stream, or null when the instance was built with null.
            return Data as Stream;
        }
    }
}
