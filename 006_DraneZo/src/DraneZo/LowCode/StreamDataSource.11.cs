using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents data source using memory stream.
    /// </summary>
    public sealed class StreamDataSource : IDataSource
    {
        /// <summary>
        /// Holds the caller's stream reference as given, so the caller's position and lifetime
        /// still apply.
        /// </summary>
        private Stream data;

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamDataSource"/> class.
        /// </summary>
        /// <param name="data">Input data stream.</param>
        public StreamDataSource(Stream data)
        {
            // Null is stored without a check.
            this.data = data;
        }

        /// <inheritdoc />
        public DataType DataType => DataType.Stream;

        /// <summary>
        /// Gets stream.
        /// </summary>
        public Stream Data => data;
    }
}
