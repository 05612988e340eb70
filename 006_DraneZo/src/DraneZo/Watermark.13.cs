using System.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Pairs an image with the rectangle it occupies. Both are fixed at construction.
    /// </summary>
    public class Watermark
    {
        private readonly System.Drawing.Image _image;

        private readonly Rectangle _position;

        /// <summary>
        /// Initialize a new instance  of Watermark class
        /// </summary>
        public Watermark(System.Drawing.Image image, Rectangle rect)
        {
            _image = image;
            _position = rect;
        }

        /// <summary>
        /// Initialize a new instance  of Watermark class
        /// </summary>
        public Watermark(System.Drawing.Image image)
        {
            _image = image;
            // The rectangle takes the image's own width and height from the origin, so a null
            // image throws here. The other constructor accepts null, and Available is then false.
            _position = new Rectangle(0, 0, image.Width, image.Height, true);
        }

        /// <summary>
        /// Returns watermark image
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                return _image;
            }
        }

        /// <summary>
        /// Returns position
        /// </summary>
        public Rectangle Position
        {
            get
            {
                return _position;
            }
        }

        /// <summary>
        /// Returns availablity state
        /// </summary>
        public bool Available
        {
            get
            {
                // Only the image is checked. The position is not considered.
                return _image != null;
            }
        }
    }
}
