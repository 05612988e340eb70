using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class TsvDocumentInfo : SpreadsheetDocumentInfo
    {
        /// <summary>
        /// TSV has no protection, so it is always reported as unprotected.
        /// </summary>
        internal TsvDocumentInfo(Aspose.Cells.Workbook workbook, FileType fileType, long fileSize) : base(workbook, false, fileType, fileSize)
        {
        }
    }
}
