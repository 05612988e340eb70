using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Result of plugin operation. Contains the stream object 
    /// </summary>
    public sealed class StreamResult : IOperationResult
    {
        /// <summary>
        /// The stream is returned as given, in whatever position and open state it has. IsFile is
        /// always false, so ToFile always returns null. ToStream returns the stream, or null if
        /// built with null.
        /// </summary>
        private Stream _data;
        internal StreamResult(Stream data)
        {
            _data = data;
        }

        /// <summary>
        /// Gets whether specified result is in file 
        /// </summary>
        public bool IsFile { get { return false; } } 

        /// <summary>
        /// Gets whether the specified result is in stream
        /// </summary>
        public bool IsStream { get { return true; } }

        /// <summary>
        /// Gets whether the specified result is in string
        /// </summary>
        public bool IsString { get { return false; } }

        /// <summary>
        /// Gets underlying data
        /// </summary>
        public object Data { get { return _data; } }

        /// <summary>
        /// Gets underlying data path
        /// </summary>
        public string ToFile() { return (IsFile ? Data as string : null); }

        /// <summary>
        /// Gets underlying data stream
        /// </summary>
        public Stream ToStream() { return (Data as Stream); }

    }

}
