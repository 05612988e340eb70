using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DraneZo;

namespace DraneZo.Devices
{
    /// <summary>
    /// Device used to convert Pages to thumbnails.
    /// </summary>
    public sealed class ThumbnailDevice : ImageDevice
    {
        /// <summary>
        /// Upper bounds for the thumbnail. The page itself is rendered by the base device at its
        /// default 150 DPI.
        /// </summary>
        private readonly int _width;
        private readonly int _height;

        /// <summary>
        /// Initializes a new instance of the <see cref="ThumbnailDevice" /> class with default size.
        /// </summary>
        public ThumbnailDevice()
        {
            _width = 200;
            _height = 200;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ThumbnailDevice" /> class.
        /// </summary>
        /// <param name="width">Width of output thumbnail.</param>
        /// <param name="height">Height of output thumbnail.</param>
        public ThumbnailDevice(int width, int height)
        {
            _width = width;
            _height = height;
        }

        /// <summary>
        /// Converts a PDF page and saves it into a stream.
        /// </summary>
        /// <param name="page">Page, which has to be converted.</param>
        /// <param name="output">A stream to save the image to.</param>
        public override void Process(Page page, Stream output)
        {
            Bitmap bitmap = null;
            int thumbnailWidth;


            using (IContentRenderer renderer = RenderPage(page))
            {
                // Output is always PNG. Each side is capped separately, so the aspect ratio is not
                // kept. Example: a 1275 x 1650 render with the 200 x 200 default becomes 200 x
                // 200, and a 150 x 1650 render becomes 150 x 200.
                bitmap = renderer.GetStrokePaint().ToBitmap();
                if (bitmap.Width <= _width)
                    thumbnailWidth = bitmap.Width;
                else
                    thumbnailWidth = _width;

                int thumbnailHeight;
                if (bitmap.Height <= _height)
                    thumbnailHeight = bitmap.Height;
                else
                    thumbnailHeight = _height;

                // import as thumbnail image
                using (System.Drawing.Image thumbnailImage = bitmap.GetThumbnailImage(thumbnailWidth, thumbnailHeight, null,
                                                                IntPtr.Zero))
                {
                    // save generated image to output stream in PNG format
                    thumbnailImage.Save(output, System.Drawing.Imaging.ImageFormat.Png);
                }
                bitmap.Dispose();
                renderer.GetStrokePaint().Dispose();
            }
        }
    }
}
