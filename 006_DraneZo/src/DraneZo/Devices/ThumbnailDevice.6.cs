/*
 * Renders a page with ImageDevice's default settings (no explicit size, 150 dpi) and then shrinks
 * the result to fit within this device's own width and height. The output is always PNG, whatever
 * the source.
 */
using System;
using System.IO;

namespace DraneZo.Devices
{
    public sealed class ThumbnailDevice : ImageDevice
    {
        /// <summary>
        /// This field and height are separate from ImageDevice's private size fields. They only cap
        /// the thumbnail and are never passed to the renderer.
        /// </summary>
        private readonly int width;

        private readonly int height;

        public ThumbnailDevice()
        {
            width = 200;
            height = 200;
        }

        public ThumbnailDevice(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Each axis is capped on its own, so aspect ratio is not kept. For example, a 1240×1754
        /// render with the default 200×200 gives 200×200, while a 150×300 render gives 150×200.
        /// </summary>
        public override void Process(Page page, Stream output)
        {
            using (RenderResult result = RenderPage(page))
            {
                System.Drawing.Bitmap bitmap = result.GetImage().ToBitmap();
                int thumbWidth = ((bitmap.Width <= width) ? bitmap.Width : width);
                int thumbHeight = ((bitmap.Height <= height) ? bitmap.Height : height);
                // GDI+ requires the abort callback and callback data to be null and IntPtr.Zero.
                using (System.Drawing.Image thumbnail = bitmap.GetThumbnailImage(thumbWidth, thumbHeight, null, IntPtr.Zero))
                {
                    thumbnail.Save(output, System.Drawing.Imaging.ImageFormat.Png);
                }
                bitmap.Dispose();
                result.GetImage().Dispose();
            }
        }
    }
}
