using DraneZo.Help;

namespace DraneZo
{
    /// <summary>
    /// Load option for XPS document
    /// </summary>
    public sealed class XpsLoadOptions : LoadOptions, IPipelineOptions
    {
        /// <summary>
        /// Pages are created in batches of 100 unless set. The setter does not check the value.
        /// </summary>
        private int m_nBatchSize = 100;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public XpsLoadOptions()
        {
            // Set after the base constructor, so this object reports XPS whatever the base
            // assigned.
            this.LoadFormat = Pdf.LoadFormat.XPS;
        }

        /// <summary>
        /// Gets or sets the size of the batch in which the pages are to be created.
        /// </summary>
        public int BatchSize
        {
            get { return m_nBatchSize; }
            set { m_nBatchSize = value; }
        }
    }
}
