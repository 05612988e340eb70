using DraneZo.Devices;
namespace DraneZo.LowCode
{
    /// <summary>
    /// Plugin options for PDF to TIFF  conversion plugin. 
    /// </summary>
    public sealed class TiffOptions : PdfToImageOptions
    {
        /// <summary>
        /// Every TIFF property below reads and writes this single settings instance, which is
        /// handed to each device built by _getDevice.
        /// </summary>
        private TiffSettings _tiff = new TiffSettings();
        
        /// <summary>
        /// options for PDF to TIFF conversion plugin. 
        /// </summary>
        public TiffOptions() { }
        
        ///<inheritdoc/>
        public override string OperationName => "Pdf2Tiff";

        /// <summary>
        /// False by default; the value is reported to the base class through
        /// MergePagesToSingleFile.
        /// </summary>
        private bool _saveAsMultiPageTiff = false;

        /// <summary>
        /// Get or set a value determining whether the resulting TIFF output file is to be a multi-paged TIFF file. 
        /// </summary>
        public bool SaveAsMultiPageTiff { get => _saveAsMultiPageTiff; set => _saveAsMultiPageTiff = value; }

        internal override bool MergePagesToSingleFile()
        {
            return SaveAsMultiPageTiff;
        }

        internal override PageDevice _getDevice()
        {
            // A resolution of zero or less falls back to defaultOutputImageResolution. For
            // example, 0 gives the default, and 150 is used as is.
            var resolution = new Resolution(OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution);
            // A new device is built on each call, so property changes made before the call take
            // effect.
            return new TiffDevice(resolution, _tiff);
        }
        
        /// <summary>
        /// Get or set the compression type of the output TIFF image files. 
        /// </summary>
        public CompressionType Compression
        {
            get => _tiff.Compression;

            // Writes straight through to the shared settings; no local copy is kept.
            set => _tiff.Compression = value;
        }

        /// <summary>
        /// Get or set image color depth of output TIFF image. 
        /// </summary>
        public ColorDepth Depth
        {
            get => _tiff.Depth;

            set => _tiff.Depth = value;
        }

        /// <summary>
        /// Get or set image brightness of output TIFF image. 
        /// </summary>
        public float Brightness
        {
            get => _tiff.Brightness;

            set => _tiff.Brightness = value;
        }

        /// <summary>
        /// Get or set coordinate type. 
        /// </summary>
        public PageCoordinateType CoordinateType
        {
            get => _tiff.CoordinateType;

            set => _tiff.CoordinateType = value;
        }

        /// <summary>
        ///  Indicates if Skip Blank Pages.
        /// </summary>
        public bool SkipBlankPages
        {
            get => _tiff.SkipBlankPages;

            set => _tiff.SkipBlankPages = value;
        }

        /// <summary>
        /// Get or set shape type of output TIFF image. 
        /// </summary>
        public ShapeType Shape
        {
            get => _tiff.Shape;

            set => _tiff.Shape = value;
        }
    }
}
