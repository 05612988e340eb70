using System.IO;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Represents a data source that contains a data in memory.
    /// </summary>
    public sealed class StreamDataSource : IDataSource
    {
        private Stream data;

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamDataSource"/> class with the specified data.
        /// </summary>
        /// <param name="data">Data object.</param>
        public StreamDataSource(Stream data)
        {
            // The stream is kept by reference. Reading or disposing it through Data acts on the
            // caller's stream, and its position is not reset here.
            this.data = data;
        }

        /// <summary>
        /// Gets the data source type.
        /// </summary>
        public DataType DataType => DataType.Stream;

        /// <summary>
        /// Gets the data source.
        /// </summary>
        public Stream Data => this.data;
    }
}
