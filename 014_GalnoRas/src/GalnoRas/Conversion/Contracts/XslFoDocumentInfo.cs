using DraneZo;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// XSL-FO document information.
    /// </summary>
    public class XslFoDocumentInfo : PdfDocumentInfo
    {
        /// <summary>
        /// XSL-FO reuses PdfDocumentInfo, so the DraneZo document passed here must already hold
        /// the rendered XSL-FO content.
        /// </summary>
        internal XslFoDocumentInfo(DraneZo.Document document, FileType fileType, long size) : base(document, fileType, size)
        {
        }
    }
}
