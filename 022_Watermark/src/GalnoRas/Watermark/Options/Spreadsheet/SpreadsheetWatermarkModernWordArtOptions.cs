using GalnoRas.Watermark.Contents;

namespace GalnoRas.Watermark.Options.Spreadsheet
{
    /// <summary>
    /// Represents modern office wordart watermarking options that will use for create modern wordart watermark.
    /// </summary>
    public sealed class SpreadsheetWatermarkModernWordArtOptions : SpreadsheetWatermarkBaseOptions
    {
        /// <summary>
        /// Gets and sets worksheet index (zero-bound) for wordart watermarking.
        /// </summary>
        public int WorksheetIndex { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpreadsheetWatermarkModernWordArtOptions"/> class.
        /// </summary>
        public SpreadsheetWatermarkModernWordArtOptions()
        {
            // -1 lies outside the zero-based range, so a caller targeting one worksheet must set
            // this to 0 or above.
            this.WorksheetIndex = -1;
        }
    }
}
