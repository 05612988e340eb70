using System;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion
{
    /// <summary>
    /// Converts a web source to PDF; the base gets HTML as the file type, matching the load options.
    /// </summary>
    internal sealed class WebPdfConverter : TypedConversionJob<WebLoadOptions,PdfConvertOptions>
    {
        public WebPdfConverter(string a, System.Action<WebLoadOptions> b = null) : base(WebFileType.Html, PdfFileType.Pdf, a, b)
        {
        }

        public WebPdfConverter(System.IO.Stream a, System.Action<WebLoadOptions> b = null) : base(WebFileType.Html, PdfFileType.Pdf, a, b, false)
        {
        }

        /// <summary>
        /// Each job gets fresh options, so changes made by the callback in one job do not reach
        /// another.
        /// </summary>
        protected internal override WebLoadOptions CreateLoadOptions()
        {
            return new WebLoadOptions { Format = WebFileType.Html };
        }

        protected internal override PdfConvertOptions CreateConvertOptions()
        {
            return new PdfConvertOptions();
        }
    }
}
