using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents save target using memory stream.
    /// </summary>
    public class StreamSaveTarget : ISaveTarget
    {
        private readonly Stream data;

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamSaveTarget"/> 
        /// class.
        /// </summary>
        /// <param name="stream">Save target.</param>
        public StreamSaveTarget(Stream stream)
        {
            // Stored by reference without a null check. SaveTarget always reports Stream.
            this.data = stream;
        }

        /// <inheritdoc />
        public DataType SaveTarget => DataType.Stream;

        /// <summary>
        /// Gets the stream.
        /// </summary>
        public Stream Data => data;
    }
}
