using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents Stream Data Source
    /// </summary>
    public sealed class StreamDataSource : IDataSource
    {
        private readonly Stream _stream;

        /// <summary>
        /// Creates a new instance of StreamDataSource
        /// </summary>
        public StreamDataSource(Stream data)
        {
            // The stream is stored as given, null included; it is not opened, copied or disposed
            // here.
            _stream = data;
        }

        /// <summary>
        /// Gets DataType
        /// </summary>
        public DataType DataType
        {
            // Always Stream, even when Data is null.
            get { return DataType.Stream; }
        }

        /// <summary>
        /// Gets encapsulated stream object
        /// </summary>
        public Stream Data
        {
            get { return _stream; }
        }
    }
}
