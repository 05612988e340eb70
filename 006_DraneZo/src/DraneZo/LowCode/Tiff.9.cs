using DraneZo.Devices;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Supplies only the file extension and the licence mode; rendering comes from the base class.
    /// </summary>
    public sealed class Tiff : PdfToImage
    {
        internal override string GetFileExtension()
        {
            return PluginResources.Tiff;
        }
        
        internal override void ApplyDocumentSettings(Document document)
        {
            document.BindLicense(ConversionMode2.Tiff);
        }
    }
    
    /// <summary>
    /// Options for Tiff
    /// </summary>
    public sealed class TiffOptions : PdfToImageOptions
    {
        /// <summary>
        /// This one settings object backs Compression, Depth, Brightness, CoordinateType,
        /// SkipBlankPages and Shape. It is passed to each device made in CreateDevice, so property
        /// values set before rendering reach the device.
        /// </summary>
        private readonly TiffSettings _tiffSettings = new TiffSettings();
        private bool _saveAsMultiPageTiff;
        
        /// <summary>
        /// Default constructor
        /// </summary>
        public TiffOptions() { }

        /// <summary>
        /// The name of operation
        /// </summary>
        public override string OperationName => PluginResources.Tiff;

        /// <summary>
        /// The base class asks this to decide whether to write one multi-page file; the default is
        /// false.
        /// </summary>
        internal override bool SaveAsMultiPage()
        {
            return SaveAsMultiPageTiff;
        }
        
        internal override PageDevice CreateDevice()
        {
            // Zero or negative values fall back to the default. For example, 0 uses
            // defaultOutputImageResolution and 300 stays 300.
            int resolution = OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution;
            var outputResolution = new Resolution(resolution);
            return new TiffDevice(outputResolution, _tiffSettings);
        }
        
        /// <summary>
        /// Generate a multipage Tiff or not.
        /// </summary>
        /// <remarks>Default value: `false`</remarks>
        public bool SaveAsMultiPageTiff
        {
            get => _saveAsMultiPageTiff;
            set => _saveAsMultiPageTiff = value;
        }

        /// <summary>
        /// Tiff compression
        /// </summary>
        public CompressionType Compression
        {
            get => _tiffSettings.Compression;
            set => _tiffSettings.Compression = value;
        }
        /// <summary>
        /// Output depth (bit per pixel)
        /// </summary>
        public ColorDepth Depth
        {
            get => _tiffSettings.Depth;
            set => _tiffSettings.Depth = value;
        }

        /// <summary>
        /// Color correction
        /// </summary>
        public float Brightness
        {
            get => _tiffSettings.Brightness;
            set => _tiffSettings.Brightness = value;
        }

        /// <summary>
        /// Page coordinate type for rendering
        /// </summary>
        public PageCoordinateType CoordinateType
        {
            get => _tiffSettings.CoordinateType;
            set => _tiffSettings.CoordinateType = value;
        }

        /// <summary>
        /// Flag to skip empty pages
        /// </summary>
        public bool SkipBlankPages
        {
            get => _tiffSettings.SkipBlankPages;
            set => _tiffSettings.SkipBlankPages = value;
        }

        /// <summary>
        /// Shape type of image
        /// </summary>
        public ShapeType Shape
        {
            get => _tiffSettings.Shape;
            set => _tiffSettings.Shape = value;
        }
    }
}
