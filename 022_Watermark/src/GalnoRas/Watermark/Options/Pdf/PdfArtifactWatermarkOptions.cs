namespace GalnoRas.Watermark.Options.Pdf
{
    /// <summary>
    /// Represents PDF artifact watermarking options (for PdfArtifactWatermarker)
    /// </summary>
    public sealed class PdfArtifactWatermarkOptions : PdfWatermarkOptions
    {
        /// <summary>
        /// Gets and sets page number (zero-bound) for create watermarks.
        /// If -1 then will be added to all pages.
        /// </summary>
        public int PageIndex { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfArtifactWatermarkOptions"/> class.
        /// </summary>
        public PdfArtifactWatermarkOptions()
        {
            // Starts at -1, the all-pages value; set a zero-based index to mark a single page
            // only.
            this.PageIndex = -1;
        }
    }
}
