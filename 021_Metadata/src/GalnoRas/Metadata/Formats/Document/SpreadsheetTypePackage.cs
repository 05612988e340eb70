/*
 * Describes a spreadsheet's file type: the base gets FileFormat.Spreadsheet, a mime type and a
 * password, and the specific SpreadsheetFormat is stored as an int under a tag key.
 */
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents the package with information about file type.
    /// </summary>
    public class SpreadsheetTypePackage : FileTypePackage
    {
        internal SpreadsheetTypePackage(string mimeType, SpreadsheetFormat spreadsheetType, string documentPassword)
            : base(FileFormat.Spreadsheet, mimeType, documentPassword)
        {
            SetSpreadsheetFormat(spreadsheetType);
        }

        /// <summary>
        /// Gets the spreadsheet format.
        /// </summary>
        public SpreadsheetFormat SpreadsheetFormat => (SpreadsheetFormat)GetValue(StringTable.GetTagName(-510291781)).ToStruct<int>(0);
        
        private void SetSpreadsheetFormat(SpreadsheetFormat value)
        {
            // The format is stored as an int and cast back on read. A missing value reads as 0.
            SetValue(StringTable.GetTagName(-510291781), (object)(int)value);
        }
    }
}
