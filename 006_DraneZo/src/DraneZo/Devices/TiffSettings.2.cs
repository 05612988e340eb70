using DraneZo.Devices;

namespace DraneZo.Devices
{
    /// <summary>
    /// Defines the settings passed to the class performing the conversion
    /// </summary>
    public sealed class TiffSettings
    {
        /// <summary>
        /// Margins start at zero both here and in the default constructor; only the full
        /// constructor replaces them. There is no setter, but the object can still be changed
        /// through its own properties.
        /// </summary>
        private readonly Margins margins = new Margins(0, 0, 0, 0);
        private bool skipBlankPages;
        private CompressionType compression;
        private ColorDepth depth;
        private ShapeType shape;
        /// <summary>
        /// Brightness defaults to 0.33 and the coordinate type to CropBox in every constructor,
        /// because the full constructor sets neither.
        /// </summary>
        private float brightness = 0.33f;
        private PageCoordinateType coordinateType = PageCoordinateType.CropBox;

        /// <summary>
        /// Construct a TiffSettings instance
        /// </summary>
        public TiffSettings()
        {
            margins = new Margins(0, 0, 0, 0);
        }

        /// <summary>
        /// Initializes an instance of the TiffSettings class
        /// </summary>
        /// <param name="compressionType">Type of the compression</param>
        /// <param name="colorDepth">Color depth of the resulting image</param>
        /// <param name="margins">Margins of the resulting image</param>
        /// <param name="skipBlankPages">Skip blank pages when written to TIFF</param>
        /// <param name="shapeType">ShapeType settings.</param>
        public TiffSettings(CompressionType compressionType, ColorDepth colorDepth, Margins margins, bool skipBlankPages, ShapeType shapeType)
        {
            this.compression = compressionType;
            this.depth = colorDepth;
            this.margins = margins;
            this.skipBlankPages = skipBlankPages;
            this.shape = shapeType;
        }

        public Margins Margins
        {
            get { return margins; }
        }

        /// <summary>
        /// TiffDevice reads this both when building ConversionSettings and when deciding whether to
        /// add each frame.
        /// </summary>
        public bool SkipBlankPages
        {
            get { return skipBlankPages; }
            set { skipBlankPages = value; }
        }

        public CompressionType Compression
        {
            get { return compression; }
            set { compression = value; }
        }

        public ColorDepth Depth
        {
            get { return depth; }
            set { depth = value; }
        }

        public ShapeType Shape
        {
            get { return shape; }
            set { shape = value; }
        }

        public float Brightness { get { return brightness; } set { brightness = value; } }

        public PageCoordinateType CoordinateType { get { return this.coordinateType; } set { this.coordinateType = value; } }
    }
}
