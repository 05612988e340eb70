using System.Drawing;
using System.Drawing.Imaging;
using DraneZo.DocumentTiling;

namespace DraneZo.Devices
{
    /// <summary>
    /// This class represents tiff image settings. This class cannot be inherited.
    /// </summary>
    public sealed class TiffSettings
    {
        /// <summary>
        /// The initializer gives zero margins. The full constructor replaces them with the caller's
        /// object, kept by reference.
        /// </summary>
        private readonly Margins _margins = new Margins(0, 0, 0, 0);
        private bool _skipBlankPages;
        private CompressionType _compression;
        private ColorDepth _depth;
        private ShapeType _shape;
        /// <summary>
        /// Defaults to 0.33 and is passed to the export options through SetZoom.
        /// </summary>
        private float _brightness = 0.33f;
        /// <summary>
        /// CropBox is the default. TiffDevice uses this value, not a property of its own, when
        /// rendering.
        /// </summary>
        private PageCoordinateType _coordinateType = PageCoordinateType.CropBox;

        /// <summary>
        /// Initializes a new instance of <see cref="TiffSettings"/> class.
        /// </summary>
        public TiffSettings()
        {
            // Each default instance gets its own zero margins, so changing one settings object's
            // margins never affects another.
            _margins = new Margins(0, 0, 0, 0);
        }


        /// <summary>
        /// Initializes a new instance of <see cref="TiffSettings"/> class.
        /// </summary>
        /// <param name="compressionType">Сompression type.</param>
        /// <param name="colorDepth">Color depth.</param>
        /// <param name="margins">The margins.</param>
        /// <param name="skipBlankPages">Skip blank pages.</param>
        /// <param name="shapeType">The shape type.</param>
        public TiffSettings(
            CompressionType compressionType,
            ColorDepth colorDepth,
            Margins margins,
            bool skipBlankPages,
            ShapeType shapeType)
        {
            _compression = compressionType;
            _depth = colorDepth;
            // Stored without a null check. A null value fails later, when TiffDevice reads the
            // sides.
            _margins = margins;
            _skipBlankPages = skipBlankPages;
            _shape = shapeType;
        }

        /// <summary>
        /// Gets the margins.
        /// </summary>
        public Margins Margins { get { return _margins; } }

        /// <summary>
        /// Skip pages that are blank.
        /// </summary>
        public bool SkipBlankPages { get { return _skipBlankPages; } set { _skipBlankPages = value; } }

        /// <summary>
        /// Compression type.
        /// </summary>
        public CompressionType Compression { get { return _compression; } set { _compression = value; } }

        /// <summary>
        /// Color depth.
        /// </summary>
        public ColorDepth Depth { get { return _depth; } set { _depth = value; } }

        /// <summary>
        /// Shape type.
        /// </summary>
        public ShapeType Shape { get { return _shape; } set { _shape = value; } }

        /// <summary>
        /// Brightness for one-bit-per-pixel image export 
        /// </summary>
        public float Brightness
        {
            get => _brightness;
            set =>_brightness = value;
        }

        /// <summary>
        /// Get or set coordinate system for converting PDF coordinates to XY
        /// </summary>
        public PageCoordinateType CoordinateType
        {
            get => _coordinateType;
            set => _coordinateType = value;
        }
    }
}
