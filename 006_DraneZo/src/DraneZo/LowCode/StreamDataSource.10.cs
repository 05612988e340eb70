using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides stream as input or output operation result
    /// </summary>
    public sealed class StreamDataSource : IDataSource
    {
        /// <summary>
        /// Stored as passed, with no null check. Data returns this same reference.
        /// </summary>
        private Stream _data;

        /// <summary>
        /// Creates new instance of <see cref="StreamDataSource"/>
        /// </summary>
        /// <param name="data">A stream with data</param>
        public StreamDataSource(Stream data)
        {
            _data = data;
        }

        /// <summary>
        /// Gets the type of the data source
        /// </summary>
        public DataType DataType
        {
            get
            {
                // Always Stream. Splitter switches on this to wrap the output as a StreamResult.
                return DataType.Stream;
            }
        }

        /// <summary>
        /// Gets the stream with data
        /// </summary>
        public Stream Data
        {
            get
            {
                return _data;
            }
        }
    }
}
