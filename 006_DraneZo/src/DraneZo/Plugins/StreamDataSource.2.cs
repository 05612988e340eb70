/*
 * Wraps a caller-supplied stream as a stream-typed data source, holding the reference as given and
 * exposing it through Data.
 */
namespace DraneZo.Plugins
{
    using System.IO;

    public sealed class StreamDataSource : IDataSource
    {
        private Stream _stream;

        public StreamDataSource(Stream data)
        {
            _stream = data;
        }

        public DataType DataType { get { return DataType.Stream; } }

        public Stream Data { get { return _stream; } }
    }
}
