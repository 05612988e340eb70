using System;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Convert HTML to PDF.
    /// </summary>
    public sealed class HtmlToPdfOptions : PdfConverterOptions
    {
        /// <summary>
        /// Defaults are false and the enums' zero values, and they are copied unchanged into the
        /// load options when not set.
        /// </summary>
        private bool _isRenderToSinglePage;

        /// <summary>
        /// A null value selects the parameterless HtmlLoadOptions constructor in the converter.
        /// </summary>
        private string? _basePath;

        private HtmlMediaType _htmlMediaType;

        private HtmlPageLayoutOption _htmlPageLayoutOption;

        private PageInfo? _pageInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="HtmlToPdfOptions"/> class.
        /// </summary>
        public HtmlToPdfOptions()
        {
            // PageInfo starts as a default instance, so the converter copies a non-null value
            // unless a caller sets it to null.
            PageInfo = new PageInfo();
        }

        /// <inheritdoc />
        public override string OperationName => "HtmlToPdf";

        /// <summary>
        /// Gets or sets whether the HTML file is Render to single page or not.
        /// </summary>
        public bool IsRenderToSinglePage { get => _isRenderToSinglePage; set => _isRenderToSinglePage = value; }

        /// <summary>
        /// Gets or sets the base path of HTML file.
        /// </summary>
        public string? BasePath { get => _basePath; set => _basePath = value; }

        /// <summary>
        /// Gets or sets the media type for HTML to PDF conversion.
        /// </summary>
        public HtmlMediaType HtmlMediaType { get => _htmlMediaType; set => _htmlMediaType = value; }

        /// <summary>
        /// Gets or sets the Different HTML Page Layout Option to Display while Conversion.
        /// </summary>
        public HtmlPageLayoutOption PageLayoutOption { get => _htmlPageLayoutOption; set => _htmlPageLayoutOption = value; }

        /// <summary>
        /// Gets or sets the HTML to PDF Conversion Page Size And Header/Footer Infomation.
        /// </summary>
        public PageInfo? PageInfo { get => _pageInfo; set => _pageInfo = value; }
    }
}
