using DraneZo.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Сlass represents Water Watermark on PDF page or in Watermark Artifact.
    /// </summary>
    public partial class Watermark
    {
        private readonly Rectangle position;

        /// <summary>
        /// Initializes a new instance of the <see cref="Watermark"/> class with specific position.
        /// </summary>
        public Watermark(PdfImage image, Rectangle rect)
        {
            // Available depends only on whether this value is non-null.
            hesq = image.gyhv();
            this.position = rect;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Watermark"/> class positioned by the image size.
        /// </summary>
        public Watermark(PdfImage image)
        {
            hesq = image.gyhv();
            // The position starts at the origin and takes its width and height from the value
            // returned by gyhv. That call is made three times here.
            this.position = new Rectangle(0, 0, image.gyhv().Width, image.gyhv().Height, true);
        }

        /// <summary>
        /// Return the <see cref="Drawing.PdfImage"/> for the current watermark.
        /// </summary>
        public PdfImage Image
        {
            // Each read creates a new PdfImage wrapper, so two reads never return the same object.
            get { return new PdfImage(hesq); }
        }

        /// <summary>
        /// Return the <see cref="Rectangle"/> for the current watermark.
        /// </summary>
        public Rectangle Position
        {
            get { return this.position; }
        }

        /// <summary>
        /// Field, indicate that current object has content that can be visible.
        /// </summary>
        public bool Available
        {
            get { return hesq != null; }
        }
    }
}
