/*
 * Wraps a caller's stream as an input source; DataType always reports Stream and Data returns the
 * stream given to the constructor.
 */
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class StreamDataSource : IDataSource
    {
        readonly Stream _data;

        public StreamDataSource(Stream data)
        {
            _data = data;
        }

        public DataType DataType
        {
            get { return DataType.Stream; }
        }

        public Stream Data { get { return _data; } }
    }
}
