using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents Stream Operation Result
    /// </summary>
    public sealed class StreamResult : IOperationResult
    {
        private readonly Stream _data;

        /// <summary>
        /// Internal, so instances come only from this assembly; Splitter builds one for each stream
        /// output.
        /// </summary>
        internal StreamResult(Stream data)
        {
            _data = data;
        }

        /// <summary>
        /// Gets value indicating that result is File
        /// </summary>
        public bool IsFile => false;

        /// <summary>
        /// Gets value indicating that result is Stream
        /// </summary>
        public bool IsStream => true;

        /// <summary>
        /// Gets value indicating that result is indicating that result is String
        /// </summary>
        public bool IsString => false;

        /// <summary>
        /// Gets result data
        /// </summary>
        public object Data => _data;

        /// <summary>
        /// Gets result data cast to result data type if <see cref="IsFile"/> is true, null otherwise
        /// </summary>
        public string ToFile()
        {
            // IsFile is always false, so this always returns null.
            if (IsFile)
                return Data as string;
            return null;
        }

        /// <summary>
        /// Gets result data cast to result data type
        /// </summary>
        public Stream ToStream()
        {
            // Returns the stream passed to the constructor, or null if that was null.
            return Data as Stream;
        }
    }
}
