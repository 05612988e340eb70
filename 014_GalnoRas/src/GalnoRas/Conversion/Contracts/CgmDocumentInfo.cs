/*
 * Document info for CGM that reuses PdfDocumentInfo over the DraneZo Document it was loaded into.
 */
using DraneZo;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class CgmDocumentInfo : PdfDocumentInfo
    {
        internal CgmDocumentInfo(Document convertible, FileType fileType, long size)
            : base(convertible, fileType, size) { }
    }
}
