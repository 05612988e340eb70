using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Stream data source type. 
    /// </summary>
    public sealed class StreamDataSource : IDataSource
    {
        /// <summary>
        /// The caller's stream is kept by reference and is not copied.
        /// </summary>
        private readonly Stream _data;

        /// <summary>
        /// Contructor. 
        /// </summary>
        /// <param name="data">Data stream. </param>
        public StreamDataSource(Stream data)
        {
            // A null stream is stored as given.
            _data = data;
        }

        /// <summary>
        /// Data type.  
        /// </summary>
        public DataType DataType => DataType.Stream;

        /// <summary>
        /// Data stream. 
        /// </summary>
        public Stream Data => _data;
    }
}
