using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents Save Target
    /// </summary>
    public class StreamSaveTarget : ISaveTarget
    {
        private readonly Stream _stream;

        /// <summary>
        /// Creates a new instance of StreamSaveTarget
        /// </summary>
        public StreamSaveTarget(Stream stream)
        {
            // Stored as given; null is not rejected and the stream is never disposed here.
            _stream = stream;
        }

        /// <summary>
        /// Gets save type
        /// </summary>
        /// <returns>Stream</returns>
        public DataType SaveTarget
        {
            // Always Stream, whatever Data holds.
            get { return DataType.Stream; }
        }

        /// <summary>
        /// Gets stream
        /// </summary>
        public Stream Data
        {
            get { return _stream; }
        }
    }
}
