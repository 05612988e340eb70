/*
 * Pairs an image with the rectangle where it is placed; Available reports whether an image was
 * supplied.
 */
namespace DraneZo
{
    public class Watermark
    {
        private readonly System.Drawing.Image image;
        private readonly Rectangle position;

        public Watermark(System.Drawing.Image image, Rectangle rect)
        {
            this.image = image;
            position = rect;
        }

        /// <summary>
        /// The default rectangle is built from 0, 0 and the image's Width and Height, so image must
        /// be non-null here or reading Width throws.
        /// </summary>
        public Watermark(System.Drawing.Image image)
            : this(image, new Rectangle(0, 0, image.Width, image.Height, true))
        {
        }

        public System.Drawing.Image Image
        {
            get { return image; }
        }

        public Rectangle Position
        {
            get { return position; }
        }

        public bool Available
        {
            get { return image != null; }
        }
    }
}
