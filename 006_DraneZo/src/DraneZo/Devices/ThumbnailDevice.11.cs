namespace DraneZo.Devices
{
    /// <summary>
    /// Represents the Thumbnail Device, which converts the input PDF document into thumbnail image.
    /// </summary>
    public sealed class ThumbnailDevice : Devices.ImageDevice
    {
        /// <summary>
        /// The width of the thumbnail. <value>200</value> is default value.
        /// </summary>
        private readonly int _thumbnailWidth;

        /// <summary>
        /// The height of the thumbnail. <value>200</value> is default value.
        /// </summary>
        private readonly int _thumbnailHeight;

        /// <summary>
        /// Initializes a new instance of the <see cref="ThumbnailDevice"/> class with default width and height.
        /// </summary>
        public ThumbnailDevice()
        {
            // Default limit is 200 by 200; the base keeps its default resolution and original page
            // size.
            this._thumbnailHeight = 200;
            this._thumbnailWidth = 200;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThumbnailDevice"/> class with the specified width and height.
        /// </summary>
        /// <param name="width">
        /// The width of the thumbnail to be created.
        /// </param>
        /// <param name="height">
        /// The height of the thumbnail to be created.
        /// </param>
        public ThumbnailDevice(int width, int height)
            : base()
        {
            // These are upper bounds; the rendered page is never enlarged to reach them.
            this._thumbnailWidth = width;
            this._thumbnailHeight = height;
        }

        /// <summary>
        /// Processes the specified page and renders it into the specified stream
        /// </summary>
        /// <param name="page">Instance of <see cref="DraneZo.Page"/> page to render </param>
        /// <param name="output">Instance of <see cref="System.IO.Stream"/> class, which will be used by current device to write rendering output</param>
        public override void Process(DraneZo.Page page, System.IO.Stream output)
        {
            using (var image = CreatePageRenderer(page))
            {
                using (System.Drawing.Bitmap bitmapSrc = image.GetTextObject().ToBitmap())
                {
                    // Each axis is clamped on its own, so aspect ratio is not kept: a 1240 by 1754
                    // page becomes 200 by 200 with default limits.
                    int thumbWidth = (bitmapSrc.Width <= this._thumbnailWidth) ? bitmapSrc.Width : this._thumbnailWidth;
                    int thumbHeight = (bitmapSrc.Height <= this._thumbnailHeight) ? bitmapSrc.Height : this._thumbnailHeight;

                    using (System.Drawing.Bitmap bitmapToSave = (System.Drawing.Bitmap)bitmapSrc.GetThumbnailImage(thumbWidth, thumbHeight, null, System.IntPtr.Zero))
                    {
                        // Thumbnails are saved as PNG in every case.
                        bitmapToSave.Save(output, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    image.GetTextObject().Dispose();
                }
            }
        }
    }
}
