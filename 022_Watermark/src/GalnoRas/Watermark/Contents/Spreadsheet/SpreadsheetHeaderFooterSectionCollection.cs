/*
 * Builds the sections of one header or footer, one for each section type from Left through Right,
 * and lets callers fetch them by type.
 */
using Aspose.Cells.Drawing;
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Spreadsheet
{
    /// <summary>
    /// Represents spreadsheet header/footer sections of worksheet page.
    /// </summary>
    public class SpreadsheetHeaderFooterSectionCollection : ReadOnlyListBase<SpreadsheetHeaderFooterSection>
    {
        internal SpreadsheetHeaderFooterSectionCollection(SpreadsheetHeaderFooter headerFooter)
        {
            for (var type = SpreadsheetHeaderFooterSectionType.Left; type <= SpreadsheetHeaderFooterSectionType.Right; type++)
                GetItems().Insert((int)type, new SpreadsheetHeaderFooterSection(headerFooter, type));
        }

        public SpreadsheetHeaderFooterSection this[SpreadsheetHeaderFooterSectionType headerFooterSectionType] => this[(int)headerFooterSectionType];
    }
}
