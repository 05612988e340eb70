/*
 * Encodes one rendered page as PNG. It can drop the page background, but only when the renderer
 * returned a result that supports this.
 */
using System.IO;

namespace DraneZo.Devices
{
    public sealed class PngDevice : ImageDevice
    {
        private bool transparentBackground;

        public bool TransparentBackground
        {
            get
            {
                return transparentBackground;
            }

            set
            {
                transparentBackground = value;
            }
        }

        public override void Process(Page page, Stream output)
        {
            using (RenderResult result = RenderPage(page))
            {
                // The background is removed only when TransparentBackground is set and the result
                // is a TransparentRenderResult; in every other case the normal rendered image is
                // encoded.
                ImageEncoder encoder = new ImageEncoder((transparentBackground && result is TransparentRenderResult) ? ((TransparentRenderResult)result).CreateBitmapContainerWithoutBackground() : result.GetImage());
                encoder.Save(output, new ImageEncoderOptions(Drawing.ImageFormat.Png));
                result.GetImage().Dispose();
            }
        }
    }
}
