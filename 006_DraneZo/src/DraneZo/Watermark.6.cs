namespace DraneZo
{
    /// <summary>
    /// Represents a watermark in the converted document.
    /// </summary>
    public class Watermark
    {
        private readonly System.Drawing.Image _image;
        private readonly Rectangle _location;

        /// <summary>
        /// Initializes a new instance of the <see cref="Watermark"/> class.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="rect">The location of the watermark.</param>
        public Watermark(System.Drawing.Image image, Rectangle rect)
        {
            // The image may be null here. In that case Available reports false.
            _image = image;
            _location = rect;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Watermark"/> class. The watermark is placed at upper left corner of the page.
        /// </summary>
        /// <param name="image">The image.</param>
        public Watermark(System.Drawing.Image image)
        {
            _image = image;
            // The image is dereferenced here, so passing null throws. The location starts at (0,
            // 0) and takes the image's pixel width and height.
            _location = new Rectangle(0, 0, image.Width, image.Height, true);
        }

        /// <summary>
        /// Gets the image of the watermark.
        /// </summary>
        public System.Drawing.Image Image
        {
            get { return _image; }
        }

        /// <summary>
        /// Gets the position of the watermark.
        /// </summary>
        public Rectangle Position
        {
            get { return _location; }
        }

        /// <summary>
        /// Indicates wheher we have a watermark to process (for inner quick access purpose).
        /// </summary>
        public bool Available
        {
            // This is false only when the first constructor was given a null image.
            get { return _image != null; }
        }
    }
}
