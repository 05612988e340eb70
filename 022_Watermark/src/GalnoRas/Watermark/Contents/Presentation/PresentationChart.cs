/*
 * Represents a chart on a slide as a shape whose searchable image is its image fill's background
 * image.
 */
using GalnoRas.Watermark.Contents.Image;
using Aspose.Slides;
using Aspose.Slides.Charts;

namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// Chart in presentations
    /// </summary>
    public class PresentationChart : PresentationBaseShape
    {
        internal override WatermarkableImage FetchImage()
        {
            return ImageFillFormat.BackgroundImage;
        }
    }
}
