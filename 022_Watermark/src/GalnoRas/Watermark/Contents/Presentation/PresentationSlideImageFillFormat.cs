using Aspose.Slides;

namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// Represents image fill format settings for <see cref="PresentationSlide"/> class instance.
    /// </summary>
    public class PresentationSlideImageFillFormat: PresentationImageFillFormat
    {
        readonly IBackground background;

        internal PresentationSlideImageFillFormat(IBackground s, PresentationContent x)
            : base(s.FillFormat, x)
        {
            background = s;
        }

        /// <summary>
        /// Gets or sets image that is currently used as background or null if current gackground type isn't image.
        /// </summary>
        /// <seealso cref="PresentationWatermarkableImage"/>
        /// <returns>Current background image.</returns>
        public override PresentationWatermarkableImage BackgroundImage
        {
            get { return base.BackgroundImage; }
            set
            {
                // The slide is switched to its own background before assigning, even for null, so
                // the change applies to this slide rather than to an inherited background.
                background.Type = BackgroundType.OwnBackground;
                base.BackgroundImage = value;
            }
        }
    }
}
