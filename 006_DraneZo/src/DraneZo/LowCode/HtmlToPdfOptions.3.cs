namespace DraneZo.LowCode
{
    /// <summary>
    /// Contains properties allowing to configure the process of conversion HTML to PDF.
    /// </summary>
    public sealed class HtmlToPdfOptions : PdfConverterOptions
    {
        /// <summary>
        /// Apart from PageInfo, every setting keeps its type default: false for single-page
        /// rendering, null BasePath, and the zero value of each enum.
        /// </summary>
        private bool isRenderToSinglePage;
        private string basePath;
        private HtmlMediaType htmlMediaType;
        private HtmlPageLayoutOption pageLayoutOption;
        private PageInfo pageInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="HtmlToPdfOptions"/> class.
        /// </summary>
        public HtmlToPdfOptions()
        {
            // PageInfo starts as a fresh instance, so it is non-null unless a caller assigns null.
            // Html passes this same object to the load options.
            PageInfo = new PageInfo();
        }

        /// <inheritdoc />
        public override string OperationName => StringDecryptor.GetString(-1480142589);

        /// <summary>
        ///     <para>Gets or sets a value indicating whether the content should be rendered to a single page.</para>
        ///     <para><b>true</b> - the HTML content will be converted to a single PDF page without separation into individual pages.</para>
        ///     <para><b>false</b> - the HTML content will be converted to one or multiple PDF pages.</para>
        /// </summary>
        public bool IsRenderToSinglePage
        {
            get { return isRenderToSinglePage; }
            set { isRenderToSinglePage = value; }
        }

        /// <summary>
        /// Gets or sets a base path for resolving relative paths to images or other external resources in the HTML content.
        /// </summary>
        public string BasePath
        {
            // Null means no base path. Html then builds HtmlLoadOptions with the parameterless
            // constructor.
            get { return basePath; }
            set { basePath = value; }
        }

        /// <summary>
        /// Gets or sets the HTML media type.
        /// </summary>
        public HtmlMediaType HtmlMediaType
        {
            get { return htmlMediaType; }
            set { htmlMediaType = value; }
        }

        /// <summary>
        /// Gets or sets the page layout option for the converted PDF.
        /// </summary>
        public HtmlPageLayoutOption PageLayoutOption
        {
            get { return pageLayoutOption; }
            set { pageLayoutOption = value; }
        }

        /// <summary>
        /// Gets or sets information about page layout (e.g. width/height, margins).
        /// </summary>
        public PageInfo PageInfo
        {
            get { return pageInfo; }
            set { pageInfo = value; }
        }
    }
}
