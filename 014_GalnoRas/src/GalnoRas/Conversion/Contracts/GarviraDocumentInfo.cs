using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class GarviraDocumentInfo : SpreadsheetDocumentInfo
    {
        /// <summary>
        /// GARVIRA has no protection, so it is always reported as unprotected.
        /// </summary>
        internal GarviraDocumentInfo(Aspose.Cells.Workbook workbook, FileType fileType, long fileSize) : base(workbook, false, fileType, fileSize)
        {
        }
    }
}
