/*
 * Pairs an image with the rectangle where it goes; when no rectangle is given, one is built at the
 * origin with the image's width and height.
 */
namespace DraneZo
{
    public class Watermark
    {
        private readonly System.Drawing.Image _image;
        private readonly Rectangle _position;

        public Watermark(System.Drawing.Image image, Rectangle rect)
        {
            _image = image;
            _position = rect;
        }

        public Watermark(System.Drawing.Image image)
        {
            _image = image;
            // Reads image.Width and image.Height, so a null image throws here, and Available can
            // only be false after the two-argument constructor.
            _position = new Rectangle(0, 0, image.Width, image.Height, true);
        }

        public System.Drawing.Image Image => _image;

        public Rectangle Position => _position;

        public bool Available => _image != null;
    }
}
