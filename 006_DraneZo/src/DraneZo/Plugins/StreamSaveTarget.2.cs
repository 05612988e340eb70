/*
 * Names a stream as the place to save output, reporting DataType.Stream and returning the stream
 * it was constructed with.
 */
namespace DraneZo.Plugins
{
    using System.IO;

    public class StreamSaveTarget : ISaveTarget
    {
        private readonly Stream dataStream;

        public StreamSaveTarget(Stream stream)
        {
            dataStream = stream;
        }

        public DataType SaveTarget { get { return DataType.Stream; } }

        public Stream Data { get { return dataStream; } }
    }
}
