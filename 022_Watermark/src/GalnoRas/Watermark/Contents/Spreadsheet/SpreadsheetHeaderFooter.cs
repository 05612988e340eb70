/*
 * Ties one header or footer type of a worksheet to its three sections, all fixed at construction
 * and exposed read-only.
 */
using Aspose.Cells;

namespace GalnoRas.Watermark.Contents.Spreadsheet
{
    public class SpreadsheetHeaderFooter
    {
        internal SpreadsheetHeaderFooter(SpreadsheetWorksheet worksheet, OfficeHeaderFooterType headerFooterType)
        {
            SetWorksheet(worksheet);
            SetHeaderFooterType(headerFooterType);           
            // Sections are created last because each section's constructor reads this object's
            // worksheet, and their text and picture accessors branch on the type, so both must be
            // set first.
            SetSections(new SpreadsheetHeaderFooterSectionCollection(this));
        }

        public OfficeHeaderFooterType HeaderFooterType => headerFooterType;
        private void SetHeaderFooterType(OfficeHeaderFooterType value)
        {
            headerFooterType = value;
        }

        public SpreadsheetHeaderFooterSectionCollection Sections => sections;
        private void SetSections(SpreadsheetHeaderFooterSectionCollection value)
        {
            sections = value;
        }

        public SpreadsheetWorksheet Worksheet => worksheet;
        private void SetWorksheet(SpreadsheetWorksheet value)
        {
            worksheet = value;
        }

        #region Fields

        private OfficeHeaderFooterType headerFooterType;
        private SpreadsheetHeaderFooterSectionCollection sections;
        private SpreadsheetWorksheet worksheet;

        #endregion
    }
}
