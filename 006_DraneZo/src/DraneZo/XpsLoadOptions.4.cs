namespace DraneZo
{
    /// <summary>
    /// Load options for XPS file only
    /// </summary>
    public sealed class XpsLoadOptions: LoadOptions, IPipelineOptions
    {
        /// <summary>
        /// Creates instance of XpsLoadOptions class
        /// </summary>
        public XpsLoadOptions()
        {
            // Set in the constructor so that every instance marks its input as XPS.
            this.LoadFormat = Pdf.LoadFormat.XPS;
        }

        /// <summary>
        /// Pages per batch, 100 by default. The setter accepts any value without checks.
        /// </summary>
        private int _batchSize = 100;

        /// <summary>
        /// The option allows setting preferred page batch size for reading document pages and content. The page objects are always being stored, but contents will not be read until required. The higher the value the more objects are read at once but the higher memory consumption during the load time and slower load is expected.
        /// </summary>
        public int BatchSize { get => _batchSize; set => _batchSize = value; }
    }
}
