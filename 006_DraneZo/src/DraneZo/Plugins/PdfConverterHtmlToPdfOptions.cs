/*
 * Holds the HTML-to-PDF settings that PdfConverter.ProcessToPdf copies one by one into
 * HtmlLoadOptions before loading the HTML; a null BasePath makes it use the parameterless
 * HtmlLoadOptions.
 */
using DraneZo;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Wrapper class for DraneZo Plugin Options corresponding to converting HTML to PDF
    /// </summary>
    public sealed class PdfConverterHtmlToPdfOptions : PdfConverterOptions
    {
        /// <summary>
        /// Plain backing fields with no validation; until set, the flag is false, the base path
        /// null and both enums hold their zero value.
        /// </summary>
        private bool _isRenderToSinglePage;
        private string? _basePath;
        private HtmlMediaType _htmlMediaType;
        private HtmlPageLayoutOption _pageLayoutOption;
        private PageInfo _pageInfo;
        /// <summary>
        /// Default Constructor
        /// </summary>
        public PdfConverterHtmlToPdfOptions() : base()
        {
            // Starts with a new PageInfo so the value copied into the load options is not null
            // unless a caller sets it to null.
            PageInfo = new PageInfo();
        }
        /// <summary>
        /// Identify whether resulting PDF will have one page or not
        /// </summary>
        public bool IsRenderToSinglePage
        {
            get
            {
                return _isRenderToSinglePage;
            }
            set
            {
                _isRenderToSinglePage = value;
            }
        }

        /// <summary>
        /// Setting null tells the converter to build HtmlLoadOptions without a base path.
        /// </summary>
        public string? BasePath
        {
            get
            {
                return _basePath;
            }
            set
            {
                _basePath = value;
            }
        }

        public HtmlMediaType HtmlMediaType
        {
            get
            {
                return _htmlMediaType;
            }
            set
            {
                _htmlMediaType = value;
            }
        }

        public HtmlPageLayoutOption PageLayoutOption
        {
            get
            {
                return _pageLayoutOption;
            }
            set
            {
                _pageLayoutOption = value;
            }
        }

        public PageInfo PageInfo
        {
            get
            {
                return _pageInfo;
            }
            set
            {
                _pageInfo = value;
            }
        }
    }
}
