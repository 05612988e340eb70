/*
 * Builds one header/footer object for each type from HeaderPrimary through FooterFirst on a
 * worksheet, and lets callers fetch them by type.
 */
using Aspose.Cells;
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Spreadsheet
{
    /// <summary>
    /// Represents spreadsheet watermarks of header and footer elements on worksheet page
    /// </summary>
    public class SpreadsheetHeaderFooterCollection : ReadOnlyListBase<SpreadsheetHeaderFooter>
    {
        internal SpreadsheetHeaderFooterCollection(SpreadsheetWorksheet worksheet)
        {
            for (var type = OfficeHeaderFooterType.HeaderPrimary; type <= OfficeHeaderFooterType.FooterFirst; type++)
               GetItems().Insert((int)type, new SpreadsheetHeaderFooter(worksheet, type));
        }

        public SpreadsheetHeaderFooter this[OfficeHeaderFooterType headerFooterType] => this[(int)headerFooterType];
    }
}
