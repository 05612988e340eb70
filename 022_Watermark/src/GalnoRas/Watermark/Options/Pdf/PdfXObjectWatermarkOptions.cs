namespace GalnoRas.Watermark.Options.Pdf
{
    /// <summary>
    /// Represents PDF XObject watermarking options (for PdfXObjectWatermarker)
    /// </summary>
    public sealed class PdfXObjectWatermarkOptions : PdfWatermarkOptions
    {
        /// <summary>
        /// Gets and sets page number (zero-bound) for create watermarks.
        /// If -1 then will be added to all pages.
        /// </summary>
        public int PageIndex { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfXObjectWatermarkOptions"/> class.
        /// </summary>
        public PdfXObjectWatermarkOptions()
        {
            // Starts at -1, the all-pages value; set a zero-based index to mark a single page
            // only.
            this.PageIndex = -1;
        }
    }
}
