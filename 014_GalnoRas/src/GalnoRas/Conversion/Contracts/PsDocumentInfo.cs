/*
 * Records the page count of a DraneZo.Document alongside the base file type and size.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class PsDocumentInfo : DocumentInfo
    {
        internal PsDocumentInfo(DraneZo.Document document, FileType fileType, long fileSize) : base(fileType, fileSize)
        {
            PagesCount = document.Pages.Count;
        }
    }
}
