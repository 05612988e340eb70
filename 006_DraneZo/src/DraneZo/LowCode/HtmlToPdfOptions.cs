#pragma warning disable 1591

namespace DraneZo.LowCode
{
    /// <summary>
    /// Conversion from HTML into PDF options
    /// </summary>
    public sealed class HtmlToPdfOptions : PdfConverterOptions
    {
        #region Fields

        private bool isRenderToSinglePage;
        private string basePath;
        private HtmlMediaType htmlMediaType;
        private HtmlPageLayoutOption pageLayoutOption;
        private PageInfo pageInfo;

        #endregion


        #region Constructors

        public HtmlToPdfOptions()
        {
            // Starts with a fresh PageInfo so the loader always receives page settings, even when
            // the caller sets none.
            this.PageInfo = new PageInfo();
        }

        #endregion


        #region Properties

        /// <summary>
        /// Identifies this operation by its resource string rather than by the class name.
        /// </summary>
        public override string OperationName => StringResource.HtmlToPdf;

        /// <summary>
        /// Flag for conversion of all HTML's pages into single PDF page. 
        /// <p class="Note"><b>Note:</b>Please note, in case this flag is not set (i.e. conversion involves several PDF pages) text in conversion result
        /// can overlap existing artifacts as text paragraphs' position is calculated per single PDF page and this calculation is neither
        /// dependent nor reliant on other PDF document's pages...</p> 
        /// </summary>
        public bool IsRenderToSinglePage
        {
            // Defaults to false, so by default each HTML page becomes its own PDF page.
            get { return isRenderToSinglePage; }
            set { isRenderToSinglePage = value; }
        }

        /// <summary>
        /// Path for external resource files
        /// </summary>
        public string BasePath
        {
            // Null by default. In that case the HTML is loaded without a base path for external
            // resources.
            get { return basePath; }
            set { basePath = value; }
        }

        /// <summary>
        /// Media type for conversion
        /// </summary>
        public HtmlMediaType HtmlMediaType
        {
            // Defaults to the first value of the enum when not set.
            get { return htmlMediaType; }
            set { htmlMediaType = value; }
        }

        /// <summary>
        /// Gets or sets the page layout option.
        /// </summary>
        public HtmlPageLayoutOption PageLayoutOption
        {
            get { return pageLayoutOption; }
            set { pageLayoutOption = value; }
        }

        /// <summary>
        /// Gets or sets the page info.
        /// </summary>
        public PageInfo PageInfo
        {
            // Can be set to null after construction, and the converter passes it on to the load
            // options unchanged.
            get { return pageInfo; }
            set { pageInfo = value; }
        }

        #endregion
    }
}
