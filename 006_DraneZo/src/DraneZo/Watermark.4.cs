using System;

namespace DraneZo
{
    /// <summary>
    /// Represents watermark. Obsolete, use <see cref="WatermarkArtifact"/> instead
    /// </summary>
    public partial class Watermark
    {
        private readonly Rectangle _rect;
        /// <summary>
        /// Creates a new instance of watermark.
        /// </summary>
        public Watermark(DraneZo.Drawing.PdfImage image, Rectangle rect)
            
        {
            // A null image throws here, because GetImage is called on it.
            _image = image.GetImage();
           _rect = rect;
        }
        /// <summary>
        /// Creates a new instance of watermark.
        /// </summary>
        public Watermark(DraneZo.Drawing.PdfImage image) 
        {
            _image = image.GetImage();
            // The default position starts at the origin and takes the image size, so a 200 by 100
            // image gives 0, 0, 200, 100.
            _rect = new Rectangle(
                0,
                0,
                image.GetImage().Width,
                image.GetImage().Height, true);
        }
        /// <summary>
        /// Gets the instance of image.
        /// </summary>
        public DraneZo.Drawing.PdfImage Image
        {
            get
            {
                // Each read wraps the stored image in a new PdfImage, so two reads never return
                // the same instance.
                return new DraneZo.Drawing.PdfImage(_image);
            }
        }
        /// <summary>
        /// Gets the position.
        /// </summary>
        public Rectangle Position
        {
            get
            {
                return _rect;
            }
        }

        /// <summary>
        /// Gets value indicates whether watermark is available or not.
        /// </summary>
        public bool Available
        {
            get
            {
                // This is true only while a stored image exists.
                return _image != null;
            }
        }
    }
}
