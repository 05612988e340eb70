using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Save target being a single stream. 
    /// </summary>
    public class StreamSaveTarget : ISaveTarget
    {
        /// <summary>
        /// The stream is kept by reference; SaveTarget always reports Stream.
        /// </summary>
        private readonly Stream _stream;

        /// <summary>
        /// Constructor for save target being a single stream. 
        /// </summary>
        /// <param name="stream">Save target stream expecting final PDF file. </param>
        public StreamSaveTarget(Stream stream)
        {
            // The final PDF is written into the caller's stream, which is not copied.
            _stream = stream;
        }
        /// <summary>
        /// Data save target. 
        /// </summary>
        public DataType SaveTarget => DataType.Stream;

        /// <summary>
        /// Data save target stream instance. 
        /// </summary>
        public Stream Data => _stream;
    }
}
