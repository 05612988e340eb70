/*
 * Names a stream as a save destination; SaveTarget always reports DataType.Stream and Data returns
 * the stream passed in.
 */
using System.IO;

namespace DraneZo.LowCode
{
    public class StreamSaveTarget : ISaveTarget
    {
        private readonly Stream _stream;

        public StreamSaveTarget(Stream stream)
        {
            _stream = stream;
        }

        public DataType SaveTarget
        {
            get { return DataType.Stream; }
        }

        public Stream Data
        {
            get { return _stream; }
        }
    }
}
