namespace GalnoRas.Watermark.Options.Presentation
{
    /// <summary>
    /// Represents PresentationWatermarkNoteSlideOptions that will use for create watermark in note slide of the presentation.
    /// </summary>
    public sealed class PresentationWatermarkNoteSlideOptions : PresentationWatermarkBaseSlideOptions
    {
        /// <summary>
        /// Gets or sets index of slide.
        /// </summary>
        public int SlideIndex { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationWatermarkNoteSlideOptions"/> class.
        /// </summary>
        public PresentationWatermarkNoteSlideOptions()
        {
            // -1 lies below any valid index, so a caller targeting the notes of one slide must set
            // this first.
            this.SlideIndex = -1;
        }
    }
}
