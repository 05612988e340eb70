/*
 * Holds the options for TIFF output as plain fields behind properties, with no checks on the
 * values stored. Compression, depth and shape start at their enum defaults, brightness at 0.33 and
 * the coordinate type at CropBox, and neither constructor touches those last two.
 */
namespace DraneZo.Devices
{
    public sealed class TiffSettings
    {
        private bool skipBlankPages;

        private CompressionType compression;

        private ColorDepth depth;

        /// <summary>
        /// Field initializers run before any constructor body, so both constructors replace this
        /// zero-margin instance.
        /// </summary>
        private readonly Margins margins = new Margins(0, 0, 0, 0);

        private float brightness = 0.33f;

        private ShapeType shape;

        private PageCoordinateType coordinateType = PageCoordinateType.CropBox;

        public TiffSettings()
        {
            margins = new Margins();
        }

        /// <summary>
        /// Stores the margins argument as passed; brightness and coordinate type keep their field
        /// defaults.
        /// </summary>
        public TiffSettings(CompressionType compressionType, ColorDepth colorDepth, Margins margins, bool skipBlankPages, ShapeType shapeType)
        {
            compression = compressionType;
            depth = colorDepth;
            this.margins = margins;
            this.skipBlankPages = skipBlankPages;
            shape = shapeType;
        }

        /// <summary>
        /// There is no setter because the field is readonly, so the margins instance can only be
        /// chosen through a constructor.
        /// </summary>
        public Margins Margins
        {
            get
            {
                return margins;
            }
        }

        public bool SkipBlankPages
        {
            get
            {
                return skipBlankPages;
            }
            set
            {
                skipBlankPages = value;
            }
        }

        public CompressionType Compression
        {
            get
            {
                return compression;
            }
            set
            {
                compression = value;
            }
        }

        public ColorDepth Depth
        {
            get
            {
                return depth;
            }
            set
            {
                depth = value;
            }
        }

        public ShapeType Shape
        {
            get
            {
                return shape;
            }
            set
            {
                shape = value;
            }
        }

        /// <summary>
        /// Any float is accepted, since the setter does no range check.
        /// </summary>
        public float Brightness
        {
            get
            {
                return brightness;
            }
            set
            {
                brightness = value;
            }
        }

        public PageCoordinateType CoordinateType
        {
            get
            {
                return coordinateType;
            }
            set
            {
                coordinateType = value;
            }
        }
    }
}
