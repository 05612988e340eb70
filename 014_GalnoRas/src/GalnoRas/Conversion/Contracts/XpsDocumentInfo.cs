using DraneZo;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// XPS document information.
    /// </summary>
    public class XpsDocumentInfo : PdfDocumentInfo
    {
        /// <summary>
        /// XPS reuses PdfDocumentInfo, so the DraneZo document passed here must already hold the
        /// XPS content.
        /// </summary>
        internal XpsDocumentInfo(DraneZo.Document document, FileType fileType, long size) : base(document, fileType, size)
        {
        }
    }
}
