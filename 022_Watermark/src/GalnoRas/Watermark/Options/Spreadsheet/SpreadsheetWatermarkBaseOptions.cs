namespace GalnoRas.Watermark.Options.Spreadsheet
{
    /// <summary>
    /// Represents the base options for Spreadsheet watermarking.
    /// </summary>
    public abstract class SpreadsheetWatermarkBaseOptions : SpreadsheetWatermarkOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether this watermark is locked for modifications.
        /// </summary>
        public bool IsLocked { get; set; }

        /// <summary>
        /// Gets or sets the name of the wordart.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets and sets the the alternative text.
        /// </summary>
        public string AlternativeText { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpreadsheetWatermarkBaseOptions"/> class.
        /// </summary>
        protected SpreadsheetWatermarkBaseOptions()
        {
            // Starts unlocked with no name or alternative text. Derived constructors run after
            // this one, so their own worksheet index assignment is never overwritten here.
            this.IsLocked = false;
            this.Name = null;
            this.AlternativeText = null;
        }
    }
}
