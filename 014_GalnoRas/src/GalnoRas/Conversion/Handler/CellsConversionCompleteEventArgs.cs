/*
 * Completion arguments for spreadsheet conversions: the type is fixed to Spreadsheet, and the
 * sheet count is assigned internally and read-only for subscribers.
 */
using GalnoRas.Conversion.Domain;


namespace GalnoRas.Conversion.Handler
{
    public sealed class CellsConversionCompleteEventArgs : ConversionCompleteEventArgs
    {
        private int sheetCount;

        internal CellsConversionCompleteEventArgs() : base(ConversionType.Spreadsheet)
        {
            
        }

        public int SheetCount
        {
            get
            {
                return sheetCount;
            }
        }

        internal void SetSheetCount(int value)
        {
            sheetCount = value;
        }
    }
}
