using System.IO;

namespace DraneZo.Devices
{
    /// <summary>
    /// Device used to convert Pages to JPEG images.
    /// </summary>
    public sealed class JpegDevice : ImageDevice
    {
        /// <summary>
        /// Quality is 100 unless a constructor sets it; no constructor checks the documented 0 to
        /// 100 range.
        /// </summary>
        private int _quality = 100;

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice" /> class with default resolution.
        /// </summary>
        public JpegDevice()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice" /> class with specified resolution.
        /// </summary>
        /// <param name="resolution">Resolution to be used.</param>
        public JpegDevice(Resolution resolution)
            : base(resolution)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice" /> class with default resolution and specified quality.
        /// </summary>
        /// <param name="quality">JPEG output quality. Value must be integer between 0 and 100.</param>
        public JpegDevice(int quality)
        {
            // Resolution stays at the base default of 150 DPI.
            _quality = quality;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice" /> class with specified resolution and quality.
        /// </summary>
        /// <param name="resolution">Resolution to be used.</param>
        /// <param name="quality">JPEG output quality. Value must be integer between 0 and 100.</param>
        public JpegDevice(Resolution resolution, int quality)
            : base(resolution)
        {
            // Width and height stay 0 with this constructor.
            _quality = quality;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice" /> class with default resolution.
        /// </summary>
        /// <param name="width">Width of output image.</param>
        /// <param name="height">Height of output image.</param>
        public JpegDevice(int width, int height)
            : base(width, height)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice" /> class.
        /// </summary>
        /// <param name="pageSize">Needed PageSize of output image.</param>
        public JpegDevice(PageSize pageSize)
            : base(pageSize)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice" /> class.
        /// </summary>
        /// <param name="width">Width of output image.</param>
        /// <param name="height">Height of output image.</param>
        /// <param name="resolution">Resolution.</param>
        /// <param name="quality">JPEG output quality. Value must be integer between 0 and 100.</param>
        public JpegDevice(int width, int height, Resolution resolution, int quality)
            : base(width, height, resolution)
        {
            _quality = quality;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice" /> class.
        /// </summary>
        /// <param name="pageSize">Needed PageSize of output image.</param>
        /// <param name="resolution">Resolution.</param>
        /// <param name="quality">JPEG output quality. Value must be integer between 0 and 100.</param>
        public JpegDevice(PageSize pageSize, Resolution resolution, int quality)
            : base(pageSize, resolution)
        {
            _quality = quality;
        }

        /// <summary>
        /// Converts a PDF page and saves it into a stream.
        /// </summary>
        /// <param name="page">Page, which has to be converted.</param>
        /// <param name="output">A stream to save the image to.</param>
        public override void Process(Page page, Stream output)
        {
            // RenderPage throws on a null page before anything is written to output.
            using (IContentRenderer renderer = this.RenderPage(page))
            {
                var saver = new ImageSaver(renderer.GetStrokePaint());
                // Quality is narrowed to a byte here, so only its low eight bits reach the
                // encoder; 100 passes through unchanged.
                saver.Save(output, new ImageCodecOptions(DraneZo.Drawing.ImageFormat.Jpeg, (byte) _quality));
                // The paint is disposed after saving, before the using block disposes the renderer
                // itself.
                renderer.GetStrokePaint().Dispose();
            }
        }
    }
}
