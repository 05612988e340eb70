using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides stream as input or output operation result
    /// </summary>
    public sealed class StreamResult : IOperationResult
    {
        private Stream _stream;

        /// <summary>
        /// Keeps the reference as passed. Closing the stream is left to whoever created it.
        /// </summary>
        internal StreamResult(Stream stream)
        {
            _stream = stream;
        }

        /// <summary>
        /// Gets flag indicating - does result contains file
        /// </summary>
        public bool IsFile
        {
            get { return false; }
        }

        /// <summary>
        /// Gets flag indicating - does result contains stream
        /// </summary>
        public bool IsStream
        {
            get { return true; }
        }

        /// <summary>
        /// Gets flag indicating - does result contains string
        /// </summary>
        public bool IsString
        {
            get { return false; }
        }

        /// <summary>
        /// Gets result data
        /// </summary>
        public object Data
        {
            get { return _stream; }
        }

        /// <summary>
        /// Gets result as string
        /// </summary>
        /// <returns>Result data if result is file, otherwise null</returns>
        public string ToFile()
        {
            // IsFile is always false here, so ToFile always returns null.
            if (IsFile == false)
                return null;

            return Data as string;
        }

        /// <summary>
        /// Gets result as stream
        /// </summary>
        /// <returns>Result data if result is stream, otherwise null</returns>
        public Stream ToStream()
        {
            // Returns the stored stream, or null if none was given.
            return Data as Stream;
        }
    }
}
