using System.IO;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Represents a save target that writes resulting data to a stream.
    /// </summary>
    public class StreamSaveTarget : ISaveTarget
    {
        /// <summary>
        /// Readonly, so the target stream can't change after construction. It is not disposed by
        /// this class.
        /// </summary>
        private readonly Stream stream;

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamSaveTarget"/> class with a specified stream.
        /// </summary>
        /// <param name="stream">Stream to parse.</param>
        public StreamSaveTarget(Stream stream)
        {
            this.stream = stream;
        }

        /// <summary>
        /// Gets <see cref="DataType.Stream"/>.
        /// </summary>
        public DataType SaveTarget => DataType.Stream;

        /// <summary>
        /// Gets <see cref="Stream"/> object.
        /// </summary>
        public Stream Data => this.stream;
    }
}
