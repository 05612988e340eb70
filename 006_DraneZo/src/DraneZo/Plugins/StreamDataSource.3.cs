namespace DraneZo.Plugins
{
    /// <summary>
    /// Stream datasource.
    /// </summary>
    public sealed class StreamDataSource : IDataSource
    {
        /// <summary>
        /// Kept by reference; this class neither opens, repositions nor closes the stream.
        /// </summary>
        private System.IO.Stream _data;

        /// <summary>
        /// Constructor for StreamDataResult class.
        /// </summary>
        /// <param name="data">Stream</param>
        public StreamDataSource(System.IO.Stream data)
        {
            _data = data;
        }

        /// <summary>
        /// Type of the result.
        /// </summary>
        public DataType DataType
        {
            get { return DataType.Stream; }
        }

        /// <summary>
        /// Gets stream.
        /// </summary>
        public System.IO.Stream Data
        {
            get { return _data; }
        }
    }

}
