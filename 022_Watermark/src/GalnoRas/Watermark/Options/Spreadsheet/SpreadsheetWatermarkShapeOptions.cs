using GalnoRas.Watermark.Contents;

namespace GalnoRas.Watermark.Options.Spreadsheet
{
    /// <summary>
    /// Represents spreadsheet watermarking options that will use for create shape watermark.
    /// </summary>
    public sealed class SpreadsheetWatermarkShapeOptions : SpreadsheetWatermarkBaseOptions
    {
        /// <summary>
        /// Gets and sets worksheet index (zero-bound) for background watermarking.
        /// </summary>
        public int WorksheetIndex { get; set; }

        /// <summary>
        /// Gets or sets custom watermark effects.
        /// </summary>
        public ISpreadsheetWatermarkEffects Effects { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpreadsheetWatermarkShapeOptions"/> class.
        /// </summary>
        public SpreadsheetWatermarkShapeOptions()
        {
            // -1 lies outside the zero-based range, so a caller targeting one worksheet must set
            // this.
            this.WorksheetIndex = -1;
            // No effects at the start; set Effects to apply custom ones.
            this.Effects = null;
        }
    }
}
