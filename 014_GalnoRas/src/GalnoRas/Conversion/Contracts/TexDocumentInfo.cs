/*
 * Stores the page count of a DraneZo.Document together with the base file type and size.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class TexDocumentInfo : DocumentInfo
    {
        internal TexDocumentInfo(DraneZo.Document document, FileType fileType, long fileSize) : base(fileType, fileSize)
        {
            PagesCount = document.Pages.Count;
        }
    }
}
