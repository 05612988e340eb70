/*
 * Represents the background image of a presentation slide as a possible image watermark placed at
 * the slide's origin. Reading, replacing and removing all go through the slide's
 * ImageFillFormat.BackgroundImage. Size comes from the slide's GetSize and, unlike the point-based
 * shapes, is reported in pixels.
 */
namespace GalnoRas.Watermark.Search.Watermarks
{
    using GalnoRas.Watermark.Contents;
    using GalnoRas.Watermark.Contents.Image;
    using GalnoRas.Watermark.Contents.Presentation;

    /// <summary>
    /// Provides information about possible watermark in presentation slide background.
    /// </summary>
    public class PresentationBackgroundPossibleWatermark : PossibleWatermark
    {
        private readonly PresentationBaseSlide slide;

        internal PresentationBackgroundPossibleWatermark(PresentationBaseSlide slide)
            : base()
        {
            this.slide = slide;
        }

        public override ContentPart Parent => this.slide;

        public override double Width => this.GetSize().GetWidth();

        public override double Height => this.GetSize().GetHeight();

        public override double X => 0d;

        public override double Y => 0d;

        public override double RotateAngle => 0d;

        public override UnitOfMeasurement UnitOfMeasurement => UnitOfMeasurement.Pixel;

        internal override WatermarkableImage GetWatermarkableImage() => this.slide.ImageFillFormat.BackgroundImage;

        /// <summary>
        /// Null bytes clear the background, the same result as removal; any other bytes are wrapped
        /// in a new PresentationWatermarkableImage.
        /// </summary>
        internal override void SetImageBytes(byte[] image) => this.slide.ImageFillFormat.BackgroundImage = image == null ? null : new PresentationWatermarkableImage(image);

        internal override void RemoveFromContent() => this.slide.ImageFillFormat.BackgroundImage = null;
    }
}
