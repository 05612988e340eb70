namespace DraneZo

{
    /// <summary>

    /// Load options for XPS files.

    /// </summary>

    public sealed class XpsLoadOptions : LoadOptions, IPipelineOptions

    {

        #region Private Fields



        /// <summary>
        /// Default chunk size. The setter stores any value, zero or negative included, without
        /// checks.
        /// </summary>
        private int _batchSize = 100;



        #endregion



        #region Constructors



        /// <summary>

        /// Initializes a new instance of the XpsLoadOptions class.

        /// </summary>

        public XpsLoadOptions()

        {

            // Fixes the format so these options always describe XPS input.
            FileFormat = LoadFormat.XPS;

        }



        #endregion



        #region API Properties



        /// <summary>

        /// Gets or sets chunk size (is required to parse large files and define batch size of chunk). 100 is by default.

        /// </summary>

        public int BatchSize { get => _batchSize; set => _batchSize = value; }

        #endregion

    }

}
