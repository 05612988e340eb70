/*
 * Wraps a caller's stream as an ISaveTarget that always reports DataType.Stream and returns that
 * same stream from Data.
 */
namespace DraneZo.Plugins
{
    public class StreamSaveTarget : ISaveTarget
    {
        private readonly System.IO.Stream _stream;

        public StreamSaveTarget(System.IO.Stream stream)
        {
            _stream = stream;
        }

        public DataType SaveTarget { get { return DataType.Stream; } }

        public System.IO.Stream Data { get { return _stream; } }
    }
}
