using System;
using System.IO;
using System.Drawing;

namespace DraneZo.Devices
{
    /// <summary>
    /// Renders page to thumbnail representation. This class cannot be inherited.
    /// </summary>
    public sealed class ThumbnailDevice : ImageDevice
    {
        /// <summary>
        /// These limits belong to this class only. The base is built with its default constructor,
        /// so its Width and Height stay 0 and its resolution is 150 dpi.
        /// </summary>
        private readonly int _width;

        private readonly int _height;

        /// <summary>
        /// Initializes an instance of ThumbnailDevice.
        /// </summary>
        public ThumbnailDevice()
        {
            _width = 200;
            _height = 200;
        }

        /// <summary>
        /// Initializes an instance of ThumbnailDevice with specified dimensions.
        /// </summary>
        public ThumbnailDevice(int width, int height)
        {
            _width = width;
            _height = height;
        }

        /// <summary>
        /// Converts a page in PDF document to thumbnail.
        /// </summary>
        /// <param name="page">Page for conversion.</param>
        /// <param name="output">The output stream to save the result.</param>
        public override void Process(Page page, Stream output)
        {
            using (var renderedPage = RenderPage(page))
            {
                var destImage = renderedPage.CurrentFont().ToBitmap();
                // Each side is clamped on its own, so the aspect ratio is not kept. A 1240 x 1754
                // render becomes 200 x 200, while a render smaller than the limit keeps its size.
                var width = destImage.Width > _width ? _width : destImage.Width;

                var height = destImage.Height > _height ? _height : destImage.Height;

                // System.Drawing requires a null callback and IntPtr.Zero for this call.
                using (var thumbnailBitmap = destImage.GetThumbnailImage(width, height, null, IntPtr.Zero) as Bitmap)
                {
                    // Output is always PNG, whatever the source format.
                    thumbnailBitmap.Save(output, System.Drawing.Imaging.ImageFormat.Png);
                }
                destImage.Dispose();
                renderedPage.CurrentFont().Dispose();
            }
        }
    }
}
