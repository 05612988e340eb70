/*
 * Encodes one rendered page as JPEG, using the size and resolution from ImageDevice. A quality
 * value that defaults to 100 is given to the encoder as a byte.
 */
using System.IO;
using DraneZo.Drawing;

namespace DraneZo.Devices
{
    public sealed class JpegDevice : ImageDevice
    {
        /// <summary>
        /// Cast to byte when the encoder options are built, so it is expected to fit in 0–255.
        /// </summary>
        private int quality = 100;

        public JpegDevice()
        {
        }

        public JpegDevice(Resolution resolution)
            : base(resolution)
        {
        }

        public JpegDevice(int quality)
        {
            this.quality = quality;
        }

        public JpegDevice(Resolution resolution, int quality)
            : base(resolution)
        {
            this.quality = quality;
        }

        public JpegDevice(int width, int height)
            : base(width, height)
        {
        }

        public JpegDevice(PageSize pageSize)
            : base(pageSize)
        {
        }

        public JpegDevice(int width, int height, Resolution resolution, int quality)
            : base(width, height, resolution)
        {
            this.quality = quality;
        }

        public JpegDevice(PageSize pageSize, Resolution resolution, int quality)
            : base(pageSize, resolution)
        {
            this.quality = quality;
        }

        /// <summary>
        /// The page is rendered and encoded while the render result is still open, and the rendered
        /// image is disposed explicitly before the result is.
        /// </summary>
        public override void Process(Page page, Stream output)
        {
            using (RenderResult result = RenderPage(page))
            {
                ImageEncoder encoder = new ImageEncoder(result.GetImage());
                encoder.Save(output, new ImageEncoderOptions(Drawing.ImageFormat.Jpeg, (byte)quality));
                result.GetImage().Dispose();
            }
        }
    }
}
