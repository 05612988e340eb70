namespace GalnoRas.Watermark.Options.Presentation
{
    /// <summary>
    /// Represents PresentationWatermarkSlideOptions that will use for create watermark in slide of the presentation.
    /// </summary>
    public sealed class PresentationWatermarkSlideOptions : PresentationWatermarkBaseSlideOptions
    {
        /// <summary>
        /// Gets or sets index of slide.
        /// </summary>
        public int SlideIndex { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationWatermarkSlideOptions"/> class.
        /// </summary>
        public PresentationWatermarkSlideOptions()
        {
            // -1 lies below any valid index, so a caller targeting one slide must set this to 0 or
            // above.
            this.SlideIndex = -1;
        }
    }
}
