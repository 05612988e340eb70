/*
 * Pairs a background image with the rectangle it occupies; without a rectangle, the image's width
 * and height are used from the origin.
 */
using DraneZo.Text;
using System.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Represents page background
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public class Watermark
    {
        private readonly System.Drawing.Image image;
        private readonly Rectangle position;

        public Watermark(System.Drawing.Image image, Rectangle rect)
        {
            this.image = image;
            position = rect;
        }

        public Watermark(System.Drawing.Image image)
        {
            this.image = image;
            position = new Rectangle(0, 0, image.Width, image.Height, true);
        }

        public System.Drawing.Image Image => image;

        public Rectangle Position => position;

        /// <summary>
        /// False only for a null image passed with a rectangle, because the other constructor reads
        /// the image's size.
        /// </summary>
        public bool Available => image != null;
    }
}
