/*
 * Holds the TIFF output options that TiffDevice reads each time it builds encoder options:
 * compression, colour depth, margins, blank-page skipping, photometric shape, brightness and the
 * page coordinate type. Values are read on each Process call, so changes between calls apply to
 * the next one.
 */
namespace DraneZo.Devices
{
    public sealed class TiffSettings
    {
        /// <summary>
        /// There is no setter; change the margins through the Margins object's own properties. A
        /// null passed to the full constructor makes TiffDevice throw when it builds the options.
        /// </summary>
        private readonly Margins margins = new Margins(0, 0, 0, 0);

        private bool skipBlankPages;

        private CompressionType compression;

        /// <summary>
        /// TiffDevice treats any value it does not list as the default depth.
        /// </summary>
        private ColorDepth depth;

        private ShapeType shape;

        /// <summary>
        /// Passed to the encoder options through SetBrightness. Neither constructor changes this
        /// default.
        /// </summary>
        private float brightness = 0.33f;

        /// <summary>
        /// TiffDevice uses this, not a device-level property, for the page coordinate type.
        /// </summary>
        private PageCoordinateType coordinateType = PageCoordinateType.CropBox;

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

        public TiffSettings()
        {
            margins = new Margins(0, 0, 0, 0);
        }

        /// <summary>
        /// Brightness stays 0.33 and the coordinate type stays at the crop box.
        /// </summary>
        public TiffSettings(CompressionType compressionType, ColorDepth colorDepth, Margins margins, bool skipBlankPages, ShapeType shapeType)
        {
            compression = compressionType;
            depth = colorDepth;
            this.margins = margins;
            this.skipBlankPages = skipBlankPages;
            shape = shapeType;
        }
    }
}
