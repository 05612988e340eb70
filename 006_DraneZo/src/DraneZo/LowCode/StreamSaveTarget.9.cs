/*
 * Wraps a stream as a save target of stream type; the stream reference is readonly and set once.
 */
using System.IO;

namespace DraneZo.LowCode
{
    public class StreamSaveTarget : ISaveTarget
    {
        private readonly Stream data;

        public StreamSaveTarget(Stream stream)
        {
            data = stream;
        }

        public DataType SaveTarget => DataType.Stream;

        public Stream Data => data;
    }
}
