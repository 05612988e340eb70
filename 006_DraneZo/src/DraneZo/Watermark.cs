using AsposeFile = DraneZo;

namespace DraneZo
{
    /// <summary>
    /// Represents watermark object.
    /// </summary>
    public class Watermark
    {
        private readonly System.Drawing.Image _image;
        private readonly AsposeFile.Rectangle _position;

        /// <summary>
        /// Creates and initializes new instance of Watermark class.
        /// </summary>
        /// <param name="image">Image used for watermark.</param>
        /// <param name="rect">Watermark position.</param>
        public Watermark(System.Drawing.Image image, AsposeFile.Rectangle rect)
        {
            // Null is accepted here. Available then reports false.
            _image = image;
            _position = rect;
        }

        /// <summary>
        /// Creates and initializes new instance of Watermark class.
        /// </summary>
        /// <param name="image">Image used for watermark.</param>
        public Watermark(System.Drawing.Image image)
        {
            _image = image;
            // Positions the image at the origin and sizes it to the image, so a 200×100 image
            // gives (0,0)–(200,100). The image must be non-null here.
            _position = new Rectangle(0, 0, image.Width, image.Height, true);
        }

        /// <summary>
        /// Gets watermark image.
        /// </summary>
        public System.Drawing.Image Image
        {
            get { return _image; }
        }

        /// <summary>
        /// Gets watermark position.
        /// </summary>
        public AsposeFile.Rectangle Position
        {
            get { return _position; }
        }

        /// <summary>
        /// Gets value indicating whether the instance is available.
        /// </summary>
        public bool Available
        {
            get { return _image != null; }
        }
    }
}
