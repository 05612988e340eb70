using GalnoRas.Watermark.Contents;

namespace GalnoRas.Watermark.Options.Spreadsheet
{
    /// <summary>
    /// Represents spreadsheet watermarking options that will use for create Header-Footer watermark.
    /// </summary>
    public sealed class SpreadsheetWatermarkHeaderFooterOptions : SpreadsheetWatermarkOptions
    {
        /// <summary>
        /// Gets and sets worksheet index (zero-bound) for background watermarking.
        /// </summary>
        public int WorksheetIndex { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpreadsheetWatermarkHeaderFooterOptions"/> class.
        /// </summary>
        public SpreadsheetWatermarkHeaderFooterOptions()
        {
            // -1 lies outside the zero-based range, so a caller targeting one worksheet must set
            // this to 0 or above.
            this.WorksheetIndex = -1;
        }
    }
}
