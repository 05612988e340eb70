namespace DraneZo.Devices
{
    /// <summary>
    /// Represents the settings for a tiff image.
    /// </summary>
    public sealed class TiffSettings
    {
        /// <summary>
        /// Off by default; TiffDevice reads it to drop blank pages and also passes it into the
        /// encoder options.
        /// </summary>
        private bool _skipBlankPages;

        private CompressionType _compression;

        private ColorDepth _depth;

        private ShapeType _shape;

        /// <summary>
        /// The reference never changes after construction, but the values stay editable through the
        /// Margins setters.
        /// </summary>
        private readonly Margins _margins = new Margins(0 , 0 , 0 , 0);

        /// <summary>
        /// Applies to both constructors, since neither sets brightness.
        /// </summary>
        private float _brightness = 0.33f;

        /// <summary>
        /// CropBox by default, as in ImageDevice.
        /// </summary>
        private PageCoordinateType _coordinateType = PageCoordinateType.CropBox;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TiffSettings"/> class.
        /// </summary>
        public TiffSettings()
        {
            // Replaces the initializer's Margins with another all-zero instance; compression and
            // depth keep the enums' zero values.
            this._margins = new DraneZo.Devices.Margins(0, 0, 0, 0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffSettings"/> class.
        /// </summary>
        /// <param name="compressionType">
        /// Represents the compression type of the image to be created.
        /// </param>
        /// <param name="colorDepth">
        /// Represents the color depth of the output image.
        /// </param>
        /// <param name="margins">
        /// Represents the the margins for a tiff image.
        /// </param>
        /// <param name="skipBlankPages">
        /// Represents whether to skip the blank pages.
        /// </param>
        /// <param name="shapeType">
        /// Used to determine Shape.
        /// </param>
        public TiffSettings(
            CompressionType compressionType, ColorDepth colorDepth, DraneZo.Devices.Margins margins, bool skipBlankPages, ShapeType shapeType)
        {
            // Margins are stored by reference; a null value fails later, when TiffDevice reads
            // Margins.Left.
            this._compression = compressionType;
            this._depth = colorDepth;
            this._margins = margins;
            this._skipBlankPages = skipBlankPages;
            this._shape = shapeType;
        }

        /// <summary>
        /// Gets the the margins for a tiff image.
        /// </summary>
        public DraneZo.Devices.Margins Margins
        {
            get
            {
                return this._margins;
            }
        }

        /// <summary>
        /// Gets or sets which indicates whether to skip the blank pages.
        /// </summary>
        public bool SkipBlankPages
        {
            get
            {
                return this._skipBlankPages;
            }

            set
            {
                this._skipBlankPages = value;
            }
        }

        /// <summary>
        /// Gets or sets the compression type of the image to be created.
        /// </summary>
        public DraneZo.Devices.CompressionType Compression
        {
            get
            {
                return this._compression;
            }

            set
            {
                this._compression = value;
            }
        }

        /// <summary>
        /// Gets or sets the color depth of the image to be created.
        /// </summary>
        public DraneZo.Devices.ColorDepth Depth
        {
            get
            {
                return this._depth;
            }

            set
            {
                this._depth = value;
            }
        }

        /// <summary>
        /// Gets or sets the shape of the image to be created.
        /// </summary>
        public DraneZo.Devices.ShapeType Shape
        {
            get
            {
                return this._shape;
            }

            set
            {
                this._shape = value;
            }
        }

        /// <summary>
        /// Gets or sets the brightness of the image to be created.
        /// </summary>
        public float Brightness
        {
            get
            {
                return this._brightness;
            }

            set
            {
                this._brightness = value;
            }
        }

        /// <summary>
        /// Gets or sets the the rectangle used as target area for page rendering operation.
        /// </summary>
        public DraneZo.PageCoordinateType CoordinateType {
            get
            {
                return this._coordinateType;
            }
            set
            {
                this._coordinateType = value;
            } }
    }
}
