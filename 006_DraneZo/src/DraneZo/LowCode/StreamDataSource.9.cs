/*
 * Wraps a caller's stream as a data source whose type is always reported as stream.
 */
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class StreamDataSource : IDataSource
    {
        private Stream data;

        public StreamDataSource(Stream data)
        {
            this.data = data;
        }

        public DataType DataType => DataType.Stream;

        public Stream Data => data;
    }
}
