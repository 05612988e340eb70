using System.IO;
using System.Windows;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents a data source which is a stream
    /// </summary>
    public sealed class StreamDataSource : IDataSource
    {
        /// <summary>
        /// Holds the stream as passed, including null. This class never opens, reads, positions or
        /// closes it, and DataType is always Stream.
        /// </summary>
        private Stream _data;
        /// <summary>
        /// Initializes a new instance of the <see cref="StreamDataSource"/> class.
        /// </summary>
        /// <param name="data">The input or output data stream</param>
        public StreamDataSource(Stream data)
        {
            _data = data;
        }

        /// <summary>
        /// Stream type of a data
        /// </summary>
        public DataType DataType
        {
            get { return DataType.Stream; }
        }

        /// <summary>
        /// A stream which represents data of source
        /// </summary>
        public Stream Data
        {
            get { return _data; }
        }
    }
}
