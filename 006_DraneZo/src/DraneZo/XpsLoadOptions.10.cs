namespace DraneZo
{
    /// <summary>
    /// Load options for Xps.
    /// </summary>
    public sealed class XpsLoadOptions : LoadOptions, IPipelineOptions
    {
        /// <summary>
        /// Pages per conversion batch. The setter does no range check, so zero or negative values
        /// are stored as given.
        /// </summary>
        private int _batchSize = 100;

        /// <summary>
        /// Initializes a new instance of the <see cref="XpsLoadOptions"/> class.
        /// </summary>
        public XpsLoadOptions()
        {
            // Set after the base constructor, so these options always report XPS as the load
            // format.
            MainLoadFormat = DraneZo.LoadFormat.XPS;
        }

        /// <summary>
        /// The size (in pages) of a group of pages that will be simultaneously converted to PDF after being loaded from XPS.
        /// The default value is 100.
        /// A greater batch size leads to larger consumption of memory during conversion, but may increase speed due to decrease of number of IO operations.
        /// </summary>
        public int BatchSize
        {
            get { return _batchSize; }
            set { _batchSize = value; }
        }
    }
}
