using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides stream as target for stream operation result
    /// </summary>
    public class StreamSaveTarget: ISaveTarget
    {
        /// <summary>
        /// Kept as given. SaveTarget is always Stream, so consumers read the output through Data.
        /// </summary>
        private readonly Stream _stream;

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamSaveTarget"/> class.
        /// </summary>
        /// <param name="stream">Output stream</param>
        public StreamSaveTarget(Stream stream)
        {
            _stream = stream;
        }

        /// <summary>
        /// Gets target type
        /// </summary>
        public DataType SaveTarget => DataType.Stream;

        /// <summary>
        /// Gets target stream data
        /// </summary>
        public System.IO.Stream Data => _stream;
    }
}
