/*
 * Settings for the HtmlToPdf operation. They are plain get/set properties whose values
 * Html.ConvertToPdf copies onto HtmlLoadOptions. The constructor creates a fresh PageInfo, so
 * PageInfo is non-null unless a caller sets it to null.
 */
namespace DraneZo.LowCode
{
    public sealed class HtmlToPdfOptions : PdfConverterOptions
    {
        private bool isRenderToSinglePage;

        /// <summary>
        /// Null by default; Html.ConvertToPdf then builds HtmlLoadOptions without a base path.
        /// </summary>
        private string basePath;

        private HtmlMediaType htmlMediaType;

        private HtmlPageLayoutOption pageLayoutOption;

        private PageInfo pageInfo;

        public HtmlToPdfOptions()
        {
            PageInfo = new PageInfo();
        }

        public override string OperationName
        {
            get
            {
                return "HtmlToPdf";
            }
        }

        /// <summary>
        /// Copied as given to the load options' IsRenderToSinglePage; defaults to false.
        /// </summary>
        public bool IsRenderToSinglePage
        {
            get
            {
                return isRenderToSinglePage;
            }
            set
            {
                isRenderToSinglePage = value;
            }
        }

        public string BasePath
        {
            get
            {
                return basePath;
            }
            set
            {
                basePath = value;
            }
        }

        public HtmlMediaType HtmlMediaType
        {
            get
            {
                return htmlMediaType;
            }
            set
            {
                htmlMediaType = value;
            }
        }

        public HtmlPageLayoutOption PageLayoutOption
        {
            get
            {
                return pageLayoutOption;
            }
            set
            {
                pageLayoutOption = value;
            }
        }

        public PageInfo PageInfo
        {
            get
            {
                return pageInfo;
            }
            set
            {
                pageInfo = value;
            }
        }
    }
}
