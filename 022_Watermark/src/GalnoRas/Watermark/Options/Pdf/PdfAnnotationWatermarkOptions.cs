namespace GalnoRas.Watermark.Options.Pdf
{
    /// <summary>
    /// Represents PDF annotation watermarking options (for PdfAnnotationWatermarker)
    /// </summary>
    public sealed class PdfAnnotationWatermarkOptions : PdfWatermarkOptions
    {
        /// <summary>
        /// Gets and sets page number (zero-bound) for create watermarks.
        /// If -1 then will be added to all pages.
        /// </summary>
        public int PageIndex { get; set; }

        /// <summary>
        /// Gets and sets visibility this annotation only when printed
        /// </summary>
        public bool PrintOnly { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfAnnotationWatermarkOptions"/> class.
        /// </summary>
        public PdfAnnotationWatermarkOptions()
        {
            // -1 is the all-pages value, so a new instance marks every page until a zero-based
            // page index is set.
            this.PageIndex = -1;
            // Off, so the annotation is not limited to printed output.
            this.PrintOnly = false;
        }
    }
}
