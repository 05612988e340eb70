using DraneZo.Devices;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents Tiff Options
    /// </summary>
    public sealed class TiffOptions : PdfToImageOptions
    {
        /// <summary>
        /// Defaults to false, so each page goes to its own file unless it is set.
        /// </summary>
        private bool _saveAsMultiPageTiff;
        /// <summary>
        /// Every property here except SaveAsMultiPageTiff reads and writes this one settings
        /// object, which is handed to each device created below.
        /// </summary>
        private readonly TiffSettings _settings = new TiffSettings();

        /// <summary>
        /// Gets operation name    
        /// </summary>
        public override string OperationName => "Tiff";

        /// <summary>
        /// A multi-page TIFF puts all pages in one output file.
        /// </summary>
        internal override bool UseSingleOutputFile()
        {
            return SaveAsMultiPageTiff;
        }

        internal override PageDevice CreatePageDevice()
        {
            // A zero or negative OutputResolution falls back to the default; 0 gives
            // defaultOutputImageResolution, and 150 gives 150.
            Resolution resolution = new Resolution(OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution);
            // A new device is created on each call, and all of them share _settings.
            TiffDevice newDevice = new TiffDevice(resolution, _settings);
            return newDevice;
        }

        /// <summary>
        /// Saves multipages tiff in ImageSaveTarget mode
        /// </summary>
        public bool SaveAsMultiPageTiff
        {
            get { return _saveAsMultiPageTiff; }
            set { _saveAsMultiPageTiff = value; }
        }

        /// <summary>
        /// Gets or sets Compression
        /// </summary>
        public CompressionType Compression
        {
            get { return _settings.Compression;}
            set { _settings.Compression = value; }
        }

        /// <summary>
        /// Gets or sets ColorDepth
        /// </summary>
        public ColorDepth Depth
        {
            get { return _settings.Depth;}
            set { _settings.Depth = value; }
        }

        /// <summary>
        /// Gets or sets Brightness
        /// </summary>
        public float Brightness
        {
            get { return _settings.Brightness; }
            set { _settings.Brightness = value; }
        }

        /// <summary>
        /// Coordinate system type; see PageCoordinateType
        /// </summary>
        public PageCoordinateType CoordinateType
        {
            get { return _settings.CoordinateType; }
            set { _settings.CoordinateType = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether blank pages are skipped
        /// </summary>
        public bool SkipBlankPages
        {
            get { return _settings.SkipBlankPages; }
            set { _settings.SkipBlankPages = value; }
        }

        /// <summary>
        /// Gets or sets the shape of the bitmap
        /// </summary>
        public ShapeType Shape
        {
            get { return _settings.Shape; }
            set { _settings.Shape = value; }
        }
    }
}
