using Aspose.Cells;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Resources;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Represents Comma Separated Values File information
    /// </summary>
    public class CsvDocumentInfo : SpreadsheetDocumentInfo
    {
        /// <summary>
        /// Initializes a new instance of the CsvDocumentInfo class
        /// </summary>
        internal CsvDocumentInfo(Workbook workbook, FileType format, long size) : base(workbook, false, format, size) { }
    }
}
