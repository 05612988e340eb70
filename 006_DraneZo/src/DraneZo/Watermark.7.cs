namespace DraneZo
{
    /// <summary>
    /// Represents watermark on page.
    /// </summary>
    public class Watermark
    {
        private readonly System.Drawing.Image _source;
        private readonly Rectangle _position;

        /// <summary>
        /// Initializes a new instance of the <see cref="Watermark"/> class.
        /// </summary>
        /// <param name="image">Image of the watermark.</param>
        /// <param name="rect">Position of the watermark.</param>
        public Watermark(System.Drawing.Image image, Rectangle rect)
        {
            // The image is not checked here. A null image is accepted and makes Available return
            // false.
            _source = image;
            _position = rect;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Watermark"/> class.
        /// </summary>
        /// <param name="image">Image of the watermark.</param>
        public Watermark(System.Drawing.Image image)
        {
            _source = image;
            // The position defaults to the image's pixel size at the origin; for example, a
            // 200x100 image gives 0,0 to 200,100. A null image throws here.
            _position = new Rectangle(0, 0, image.Width, image.Height, true);
        }

        /// <summary>
        /// Gets watermark's image.
        /// </summary>
        public System.Drawing.Image Image => _source;

        /// <summary>
        /// Gets watermark's position.
        /// </summary>
        public Rectangle Position => _position;

        /// <summary>
        /// Gets a value indicating whether watermark is available.
        /// </summary>
        public bool Available => _source != null;
    }
}
