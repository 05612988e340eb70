namespace DraneZo
{
    /// <summary>
    /// Represents load options for XPS document.
    /// </summary>
    public sealed class XpsLoadOptions : LoadOptions, IPipelineOptions
    {
        /// <summary>
        /// Initializes a new instance of the XpsLoadOptions class.
        /// </summary>
        public XpsLoadOptions()
        {
            this.LoadFormat = LoadFormat.XPS;
        }

        /// <summary>
        /// The default is 100 pages per batch. The setter does not check the value, so zero or
        /// negative values are stored as given.
        /// </summary>
        private int _batchSize = 100;

        /// <summary>
        /// Gets or sets pages batch size while processing.
        /// </summary>
        public int BatchSize
        {
            get { return this._batchSize; }
            set { this._batchSize = value; }
        }
    }
}
