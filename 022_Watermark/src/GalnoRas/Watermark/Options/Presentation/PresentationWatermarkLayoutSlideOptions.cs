namespace GalnoRas.Watermark.Options.Presentation
{
    /// <summary>
    /// Represents PresentationWatermarkLayoutSlideOptions that will use for create watermark in layout slide of the presentation.
    /// </summary>
    public sealed class PresentationWatermarkLayoutSlideOptions : PresentationWatermarkBaseSlideOptions
    {
        /// <summary>
        /// Gets or sets index of the layout slide. Zero-bound.
        /// </summary>
        public int LayoutSlideIndex { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationWatermarkLayoutSlideOptions"/> class.
        /// </summary>
        public PresentationWatermarkLayoutSlideOptions()
        {
            // -1 lies outside the zero-based range, so a caller targeting one layout slide must
            // set this to 0 or above.
            this.LayoutSlideIndex = -1;
        }
    }
}
