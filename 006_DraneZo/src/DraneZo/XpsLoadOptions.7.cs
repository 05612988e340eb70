namespace DraneZo
{
    /// <summary>
    /// Represents optional parameters used by <see cref="Document.Document(string,LoadOptions)">PDF document loader</see>.
    /// </summary>
    public sealed class XpsLoadOptions : LoadOptions, IPipelineOptions
    {
        /// <summary>
        /// Defaults to 100; the setter takes any value, including zero or negatives.
        /// </summary>
        private int _batchSize = 100;
        /// <summary>
        /// Constructs XpsLoadOptions object to be used by <see cref="Document.Document(string,LoadOptions)">PDF document loader</see>.
        /// </summary>
        public XpsLoadOptions()
        {
            // Marks these options for the XPS loader.
            LoadFormat = LoadFormat.XPS;
        }
        /// <summary>
        /// How many image items to process at a time.
        /// </summary>
        public int BatchSize
        {
            get { return _batchSize; }
            set { _batchSize = value; }
        }
    }
}
