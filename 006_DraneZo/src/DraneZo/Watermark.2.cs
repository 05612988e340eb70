namespace DraneZo
{
    using Image = System.Drawing.Image;

    /// <summary>
    /// Class for adding watermarks to the document.
    /// </summary>
    public class Watermark
    {
        #region Fields

        /// <summary>
        /// Watermark image.
        /// </summary>
        private readonly Image _image;

        /// <summary>
        /// Watermark position.
        /// </summary>
        private readonly Rectangle _position;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor with <see cref="Image"/> argument.
        /// </summary>
        /// <param name="image">The image will be used like watermark.</param>
        /// <inheritdoc cref="Watermark.Watermark(System.Drawing.Image, Rectangle)"/>
        public Watermark(Image image) { _image = image; _position = new Rectangle(0, 0, image.Width, image.Height, true); }

        /// <summary>
        /// Constructor with <see cref="Rectangle"/> position argument.
        /// </summary>
        /// <param name="image">The image will be used like watermark.</param>
        /// <param name="rect">The position of watermark.</param>
        /// <inheritdoc cref="Watermark.Watermark(System.Drawing.Image)"/>
        public Watermark(Image image, Rectangle rect) { _image = image; _position = rect; }

        #endregion

        #region Properties

        /// <summary>
        /// Gets watermark image.
        /// </summary>
        public Image Image { get { return _image; } }

        /// <summary>
        /// Gets watermark position.
        /// </summary>
        public Rectangle Position { get { return _position; } }

        /// <summary>
        /// Gets watermark image is available.
        /// </summary>
        public bool Available { get { return _image != null; } }

        #endregion
    }
}
