/*
 * Options for the HtmlToPdf operation. They hold a single-page rendering flag, a base path, an
 * HTML media type, a page layout choice and page settings, each in a plain backing field, on top
 * of the inherited converter options.
 */
using DraneZo.Devices;

namespace DraneZo.Plugins
{
    public sealed class HtmlToPdfOptions : PdfConverterOptions
    {
        private bool _renderToSinglePage;
        private string _basePath;
        private HtmlMediaType _htmlMediaType;
        private HtmlPageLayoutOption _pageLayoutOption;
        private PageInfo _pageInfo;

        /// <summary>
        /// PageInfo starts as a new instance, so it is non-null unless a caller assigns null.
        /// </summary>
        public HtmlToPdfOptions() : base()
        {
            PageInfo = new PageInfo();
        }

        public override string OperationName => "HtmlToPdf";

        public bool IsRenderToSinglePage { get => _renderToSinglePage; set => _renderToSinglePage = value; }

        public string BasePath { get => _basePath; set => _basePath = value; }

        public HtmlMediaType HtmlMediaType { get => _htmlMediaType; set => _htmlMediaType = value; }

        public HtmlPageLayoutOption PageLayoutOption { get => _pageLayoutOption; set => _pageLayoutOption = value; }

        public PageInfo PageInfo { get => _pageInfo; set => _pageInfo = value; }
    }
}
