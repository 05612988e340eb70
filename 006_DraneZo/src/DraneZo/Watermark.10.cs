using System.Drawing;
namespace DraneZo
{
    /// <summary>
    /// Watermark image with its position.
    /// </summary>
    public class Watermark
    {
        /// <summary>
        /// Watermarking image.
        /// </summary>
        private readonly System.Drawing.Image _image;

        /// <summary>
        /// Watermark position.
        /// </summary>
        private readonly Rectangle _position;

        /// <summary>
        /// Creates a <see cref="Watermark"/> instance.
        /// </summary>
        /// <param name="image">Watermark image.</param>
        /// <param name="rect">Watermark position.</param>
        public Watermark(System.Drawing.Image image, Rectangle rect)
        {
            // Neither argument is checked; Available reports whether an image was given.
            this._image = image;
            this._position = rect;
        }

        /// <summary>
        /// Creates a <see cref="Watermark"/> instance.
        /// </summary>
        /// <param name="image">Watermark image.</param>
        public Watermark(System.Drawing.Image image)
        {
            this._image = image;
            // The default position spans the image at its pixel size from the origin. For example,
            // a 200 by 100 image passes 0, 0, 200, 100. A null image throws on Width.
            this._position = new Rectangle(0, 0, image.Width, image.Height, true);
        }

        /// <summary>
        /// Watermark image.
        /// </summary>
        public System.Drawing.Image Image => this._image;

        /// <summary>
        /// Watermark position.
        /// </summary>
        public Rectangle Position => _position;

        /// <summary>
        /// Check if watermark image has been specified.
        /// </summary>
        public bool Available => this._image != null;
    }
}
