using DraneZo.Devices;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Представляет параметры операции преобразования PDF файла в изображение формата TIFF.
    /// </summary>
    public sealed class TiffOptions : PdfToImageOptions
    {
        /// <summary>
        /// Every image property below reads and writes this one settings object. It is passed to
        /// each TiffDevice that is created.
        /// </summary>
        private TiffSettings _settings = new TiffSettings();
        private bool _saveAsMultiPageTiff;

        public TiffOptions()
        {
        }

        /// <summary>
        /// Gets operation name to run
        /// </summary>
        public override string OperationName
        {
            get
            {
                return "tiff";
            }
        }

        /// <summary>
        /// Reports SaveAsMultiPageTiff, which is false unless set.
        /// </summary>
        internal override bool UsesMultiPageTiff()
        {
            return SaveAsMultiPageTiff;
        }

        internal override PageDevice CreatePageDevice()
        {
            // A zero or negative OutputResolution falls back to defaultOutputImageResolution. For
            // example, 0 uses the default and 150 is used as is.
            Resolution res = new Resolution(OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution);
            // Each call builds a new device from the current settings and resolution.
            return new TiffDevice(res, _settings);
        }

        /// <summary>
        /// Gets or sets flag indicating - does multipage TIFF file required
        /// </summary>
        public bool SaveAsMultiPageTiff
        {
            get { return _saveAsMultiPageTiff; }
            set { _saveAsMultiPageTiff = value; }
        }

        /// <summary>
        /// Represents compression scheme settings.
        /// </summary>
        public CompressionType Compression
        {
            get { return _settings.Compression; }
            set { _settings.Compression = value; }
        }

        /// <summary>
        /// Represents color depth settings.
        /// </summary>
        public ColorDepth Depth
        {
            get { return _settings.Depth; }
            set { _settings.Depth = value; }
        }

        /// <summary>
        /// Gets or sets image brightness.
        /// </summary>
        public float Brightness
        {
            get { return _settings.Brightness; }
            set { _settings.Brightness = value; }
        }

        /// <summary>
        /// Gets or sets the page coordinate type.
        /// </summary>
        public PageCoordinateType CoordinateType
        {
            get { return _settings.CoordinateType; }
            set { _settings.CoordinateType = value; }
        }

        /// <summary>
        /// Passed straight through to the TIFF settings, like the other image properties.
        /// </summary>
        public bool SkipBlankPages
        {
            get { return _settings.SkipBlankPages; }
            set { _settings.SkipBlankPages = value; }
        }

        /// <summary>
        /// Gets or sets option to rotate the image to 90 degrees.
        /// </summary>
        public ShapeType Shape
        {
            get { return _settings.Shape; }
            set { _settings.Shape = value; }
        }
    }
}
