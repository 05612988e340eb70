namespace DraneZo.Devices
{
    /// <summary>
    /// Represents the JPEG Device, which converts the input PDF document into JPEG image format file.
    /// </summary>
    public sealed class JpegDevice : Devices.ImageDevice
    {
        /// <summary>
        /// Default quality is 100; it is kept as an int and narrowed to a byte only when encoding.
        /// </summary>
        private int _quality = 100;

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice"/> class with default resolution.
        /// </summary>
        public JpegDevice()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice"/> class with the specified resolution. Both horizontal and vertical resolution are sepcified by the same one.
        /// </summary>
        /// <param name="resolution">
        /// Represents the resolution of the image to be created.
        /// </param>
        public JpegDevice(Resolution resolution)
            : base(resolution)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice"/> class with default resolution and the resulting image with the specified qulity.
        /// </summary>
        /// <param name="quality">
        /// Represents the image quality of the JPEG image to be created.
        /// </param>
        public JpegDevice(int quality)
        {
            // Quality is stored as given with no range check; it reaches the encoder only through
            // the byte cast in Process.
            this._quality = quality;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice"/> class with the specified resolution. Both horizontal and vertical resolution are sepcified by the same one. And the resulting image with the specified qulity.
        /// </summary>
        /// <param name="resolution">
        /// Represents the resolution of the image to be created.
        /// </param>
        /// <param name="quality">
        /// Represents the image quality of the JPEG image to be created.
        /// </param>
        public JpegDevice(Resolution resolution, int quality)
            : base(resolution)
        {
            // Same quality rule as the quality-only constructor; the resolution object goes to the
            // base unchanged.
            this._quality = quality;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice"/> class with the specified output image width and height. Default resolution is used.
        /// </summary>
        /// <param name="width">
        /// Represents the output image width.
        /// </param>
        /// <param name="height">
        /// Represents the output image height.
        /// </param>
        public JpegDevice(int width, int height)
            : base(width, height)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice"/> class with the specified output image size with default resolution.
        /// </summary>
        /// <param name="pageSize">
        /// Represents the output image size.
        /// </param>
        public JpegDevice(PageSize pageSize)
            : base(pageSize)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice"/> class with the specified output image width and height. And the resulting image with the specified resolution and quality.
        /// </summary>
        /// <param name="width">
        /// Represents the output image width.
        /// </param>
        /// <param name="height">
        /// Represents the output image height.
        /// </param>
        /// <param name="resolution">
        /// Represents the resolution of the image to be created.
        /// </param>
        /// <param name="quality">
        /// Represents the image quality of the JPEG image to be created.
        /// </param>
        public JpegDevice(int width, int height, Resolution resolution, int quality)
            : base(width, height, resolution)
        {
            // Width and height are pixel sizes handled by the base; quality is kept for Process.
            this._quality = quality;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JpegDevice"/> class with the specified output image size. And the resulting image with the specified resolution and quality.
        /// </summary>
        /// <param name="pageSize">
        /// Represents the output image size.
        /// </param>
        /// <param name="resolution">
        /// Represents the resolution of the image to be created.
        /// </param>
        /// <param name="quality">
        /// Represents the image quality of the JPEG image to be created.
        /// </param>
        public JpegDevice(PageSize pageSize, Resolution resolution, int quality)
            : base(pageSize, resolution)
        {
            // The base turns pageSize from points into pixels at this resolution before quality is
            // stored.
            this._quality = quality;
        }

        /// <summary>
        /// Processes the specified page and renders it into the specified stream
        /// </summary>
        /// <param name="page">Instance of <see cref="DraneZo.Page"/> page to render </param>
        /// <param name="output">Instance of <see cref="System.IO.Stream"/> class, which will be used by current device to write rendering output</param>
        public override void Process(DraneZo.Page page, System.IO.Stream output)
        {
            // Renders with the base size, resolution and options; the renderer is released when
            // the block ends, even if encoding throws.
            using (var image = CreatePageRenderer(page))
            {
                var encoderJpeg = new ImageWriter(image.GetTextObject());
                // The int quality is narrowed to a byte here, so only values from 0 to 255 arrive
                // unchanged.
                encoderJpeg.Encode(output, new ImageFormatOptions(DraneZo.Drawing.ImageFormat.Jpeg, (byte)(this._quality)));
                image.GetTextObject().Dispose();
            }
        }
    }
}
