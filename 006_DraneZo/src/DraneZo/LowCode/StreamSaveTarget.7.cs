namespace DraneZo.LowCode
{
    using System.IO;
    /// <summary>
    /// StreamSaveTarget class represents save target with Stream object
    /// </summary>
    public class StreamSaveTarget : ISaveTarget
    {
        /// <summary>
        /// The stream is fixed at construction and stored as passed, null included. It is never
        /// opened or closed here, and SaveTarget always reports Stream.
        /// </summary>
        private readonly Stream _stream;

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamSaveTarget"/> class.
        /// </summary>
        /// <param name="stream">stream to use in save operation</param>
        public StreamSaveTarget(Stream stream)
        {
            _stream = stream;
        }

        /// <summary>
        /// Gets save target type
        /// </summary>
        public DataType SaveTarget => DataType.Stream;

        /// <summary>
        /// Gets Data object
        /// </summary>
        public Stream Data => _stream;
    }
}
