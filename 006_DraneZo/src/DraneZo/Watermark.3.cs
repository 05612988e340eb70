using System.Drawing;
using Point = DraneZo.Point;

namespace DraneZo
{
    /// <summary>
    /// Watermark image with its position
    /// </summary>
    public class Watermark
    {
        private readonly System.Drawing.Image _image;
        private readonly Rectangle _position;

        /// <summary>
        /// Creates watermark from image and position
        /// </summary>
        /// <param name="image">Watermark image</param>
        /// <param name="rect">Watermark position</param>
        public Watermark(System.Drawing.Image image, Rectangle rect)
        {
            // A null image is accepted here, and Available then reports false.
            _image = image;
            _position = rect;
        }

        /// <summary>
        /// Creates watermark from image positioned at origin with image size
        /// </summary>
        /// <param name="image">Watermark image</param>
        public Watermark(System.Drawing.Image image)
        {
            _image = image;
            // The image size is used directly as the rectangle's size at the origin. A null image
            // throws here, unlike the other constructor.
            _position = new Rectangle(0, 0, image.Width, image.Height, true);
        }

        /// <summary>
        /// Watermark image
        /// </summary>
        public System.Drawing.Image Image { get { return _image; } }

        /// <summary>
        /// Watermark position
        /// </summary>
        public Rectangle Position { get { return _position; } }

        /// <summary>
        /// Indicates whether watermark image is set
        /// </summary>
        public bool Available { get { return _image != null; } }
    }
}
