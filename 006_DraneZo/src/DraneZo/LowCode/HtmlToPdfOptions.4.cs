/*
 * Settings that HtmlToPdf copies into HtmlLoadOptions: base path, media type, page layout,
 * single-page rendering and page size info.
 */
namespace DraneZo.LowCode
{
    public sealed class HtmlToPdfOptions : PdfConverterOptions
    {
        public override string OperationName => "Convert |Html | to PDF ";
        
        /// <summary>
        /// Starts PageInfo as a new instance, so it is non-null unless a caller clears it.
        /// </summary>
        public HtmlToPdfOptions()
        {
            PageInfo = new PageInfo();
        }
        
        public bool IsRenderToSinglePage { get; set; }

        public string BasePath { get; set; }

        public HtmlMediaType HtmlMediaType { get; set; }

        public HtmlPageLayoutOption PageLayoutOption { get; set; }

        public PageInfo PageInfo { get; set; }
    }
}
