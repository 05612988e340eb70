using System.Drawing.Imaging;
using DraneZo.Optimization;

namespace DraneZo.Devices
{
    /// <summary>
    /// Represents settings used for <see cref="TiffDevice" />.
    /// </summary>
    public sealed class TiffSettings
    {
        /// <summary>
        /// Margins has no setter; change the sides on this instance instead.
        /// </summary>
        private readonly Margins _margins = new Margins(0, 0, 0, 0);
        private bool _skipBlankPages;
        private CompressionType _compressionType;
        private ColorDepth _colorDepth;
        private ShapeType _shapeType;
        /// <summary>
        /// The default brightness; the parameterized constructor leaves it unchanged.
        /// </summary>
        private float _brightness = 0.33f;
        /// <summary>
        /// The page box used for TIFF rendering unless changed.
        /// </summary>
        private PageCoordinateType _coordinateType = PageCoordinateType.CropBox;

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffSettings" /> class with default parameters.
        /// </summary>
        public TiffSettings()
        {
            // Compression, depth and shape keep the enum value 0, which CreatePageHandler must be
            // able to map.
            _margins = new Margins(0, 0, 0, 0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffSettings" /> class with specified parameters.
        /// </summary>
        /// <param name="compressionType">Required <see cref="CompressionType" />.</param>
        /// <param name="colorDepth">Required <see cref="ColorDepth" />.</param>
        /// <param name="margins"><see cref="Margins" /> for image.</param>
        /// <param name="skipBlankPages">Property specifying whether blank pages in the document should be skipped.</param>
        /// <param name="shapeType"><see cref="ShapeType" />Required figure type</param>
        public TiffSettings(CompressionType compressionType, ColorDepth colorDepth, Margins margins, bool skipBlankPages,
            ShapeType shapeType)
        {
            _compressionType = compressionType;
            _colorDepth = colorDepth;
            // Stored by reference and not null-checked; CreatePageHandler reads all four sides, so
            // null fails there.
            _margins = margins;
            _skipBlankPages = skipBlankPages;
            _shapeType = shapeType;
        }

        /// <summary>
        /// Gets <see cref="Margins" /> used for output TiffDevice.
        /// </summary>
        public Margins Margins
        {
            get { return _margins; }
        }

        /// <summary>
        /// Gets or sets a flag indicating blank pages should be skipped.
        /// </summary>
        public bool SkipBlankPages
        {
            // When set, TiffDevice's document conversion omits pages that its content analyzer
            // finds blank.
            get { return _skipBlankPages; }

            set { _skipBlankPages = value; }
        }

        /// <summary>
        /// Specifies the Tiff <see cref="CompressionType" /> that will be used for output TiffDevice.
        /// </summary>
        public CompressionType Compression
        {
            get { return _compressionType; }

            set { _compressionType = value; }
        }

        /// <summary>
        /// Specifies the Tiff <see cref="ColorDepth" /> that will be used for output TiffDevice.
        /// </summary>
        public ColorDepth Depth
        {
            get { return _colorDepth; }

            set { _colorDepth = value; }
        }

        /// <summary>
        /// Specifies the Tiff <see cref="ShapeType" /> that will be used for output TiffDevice.
        /// </summary>
        public ShapeType Shape
        {
            get { return _shapeType; }

            set { _shapeType = value; }
        }

        /// <summary>
        /// Specifies the brightness to be used to produce a tiff documentdevice.
        /// The default value is 0.33.
        /// </summary>
        public float Brightness
        {
            get { return _brightness; }

            set { _brightness = value; }
        }

        /// <summary>
        /// Gets or sets <see cref="PageCoordinateType" /> that is used for device output.
        /// </summary>
        /// <seealso cref="PageCoordinateType" />
        public PageCoordinateType CoordinateType
        {
            get => _coordinateType;

            set => _coordinateType = value;
        }
    }
}
