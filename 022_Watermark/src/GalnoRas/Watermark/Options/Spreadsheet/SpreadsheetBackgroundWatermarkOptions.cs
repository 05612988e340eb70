namespace GalnoRas.Watermark.Options.Spreadsheet
{
    /// <summary>
    /// Represents options used for background watermarking of spreadsheet documents.
    /// </summary>
    public sealed class SpreadsheetBackgroundWatermarkOptions : SpreadsheetWatermarkOptions
    {
        /// <summary>
        /// Gets and sets worksheet index (zero-bound) for background watermarking.
        /// </summary>
        public int WorksheetIndex { get; set; }
	
	    /// <summary>
        /// Gets and sets the background image width.
        /// </summary>
        public int BackgroundWidth { get; set; }

        /// <summary>
        /// Gets and sets the background image height.
        /// </summary>
        public int BackgroundHeight { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpreadsheetBackgroundWatermarkOptions"/> class.
        /// </summary>
        public SpreadsheetBackgroundWatermarkOptions()
        {
            // Width and height start at 0 and the worksheet index at -1, outside the zero-based
            // range; a caller targeting one worksheet or a set image size must assign them.
            this.BackgroundHeight = 0;
            this.BackgroundWidth = 0;
            this.WorksheetIndex = -1;
        }
    }
}
