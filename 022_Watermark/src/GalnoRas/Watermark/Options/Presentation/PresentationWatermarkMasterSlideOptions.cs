using System;

namespace GalnoRas.Watermark.Options.Presentation
{
    /// <summary>
    /// Represents PresentationWatermarkMasterSlideOptions that will use for create watermark in master slide of the presentation.
    /// </summary>
    public sealed class PresentationWatermarkMasterSlideOptions : PresentationWatermarkBaseSlideOptions
    {
        /// <summary>
        /// Index of the master slide. Zero-bound.
        /// </summary>
        public int MasterSlideIndex { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationWatermarkMasterSlideOptions"/> class.
        /// </summary>
        public PresentationWatermarkMasterSlideOptions()
        {
            // -1 lies outside the zero-based range, so a caller targeting one master slide must
            // set this to 0 or above.
            this.MasterSlideIndex = -1;
        }
    }
}
