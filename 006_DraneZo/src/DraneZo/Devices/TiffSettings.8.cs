namespace DraneZo.Devices
{
    /// <summary>
    /// Allows to set different TIFF settings while creating/converting PDF file to TIFF file.
    /// </summary>
    public sealed class TiffSettings
    {
        /// <summary>
        /// Margins default to zero on every side. The default constructor replaces the
        /// initializer's instance with another zero instance.
        /// </summary>
        private readonly Margins _margins = new Margins(0,0,0,0);
        private bool _skipBlankPages;
        /// <summary>
        /// Compression, depth and shape default to the zero value of their enums.
        /// </summary>
        private CompressionType _compressionType;
        private ColorDepth _depth;
        private ShapeType _shape;
        /// <summary>
        /// The full constructor does not set brightness or coordinate type, so 0.33 and CropBox
        /// apply there too.
        /// </summary>
        private float _brightness = 0.33f; // brightness of an image created by the device.
        private PageCoordinateType _pageCoordinateType = PageCoordinateType.CropBox;

        /// <summary>
        /// Initializes an instance of <see cref="TiffSettings"/>. 
        /// </summary>
        public TiffSettings()
        {
            _margins = new Margins(0, 0, 0, 0);
        }

        /// <summary>
        /// Initializes an instance of <see cref="TiffSettings"/>.
        /// </summary>
        public TiffSettings(CompressionType compressionType, ColorDepth colorDepth, Margins margins, bool skipBlankPages, ShapeType shapeType)
        {
            _compressionType = compressionType;
            _depth = colorDepth;
            // Margins are kept by reference and not null-checked. A null value fails when
            // TiffDevice reads Margins.Left while building the encoder.
            _margins = margins;
            _skipBlankPages = skipBlankPages;
            _shape = shapeType;
        }

        /// <summary>
        /// Gets margins values.
        /// </summary>
        public Margins Margins
        {
            // There is no setter. Changes go through the returned instance, which TiffDevice reads
            // each time it builds an encoder.
            get { return _margins; }
        }
        /// <summary>
        /// Gets of sets skip blank page to prevent including blank pages to output file.
        /// </summary>
        public bool SkipBlankPages
        {
            get { return _skipBlankPages; }
            set { _skipBlankPages = value; }
        }
        /// <summary>
        /// Gets or sets type of compression.
        /// </summary>
        public CompressionType Compression
        {
            get { return _compressionType; }
            set { _compressionType = value; }
        }
        /// <summary>
        /// Gets or sets a value that determines whether the image is rendered in color and at which color depth.
        /// </summary>
        public ColorDepth Depth
        {
            get { return _depth; }
            set { _depth = value; }
        }
        /// <summary>
        /// Gets or sets page layout used while concatenating images obtained after rasterizing pdf pages.
        /// </summary>
        public ShapeType Shape
        {
            get { return _shape; }
            set { _shape = value; }
        }
        /// <summary>
        /// Gets or sets the brightness of an image produced by the device.
        /// Default value is 0.33.
        /// </summary>
        public float Brightness
        {
            get { return _brightness; }
            // Not range-checked here; the value goes to the TIFF encoder unchanged.
            set { _brightness = value; }
        }

        /// <summary>
        /// Properties which describes the coordinate system used when processing a page.
        /// </summary>
        /// <value>
        /// Property defines the coordinate system to take into account page boxes
        /// while processing a PDF.
        /// </value>
        public PageCoordinateType CoordinateType
        {
            get { return _pageCoordinateType; }
            set { _pageCoordinateType = value; }
        }
    }
}
