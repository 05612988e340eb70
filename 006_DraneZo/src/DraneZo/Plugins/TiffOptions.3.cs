/*
 * Options for TIFF output. The image properties forward to one TiffSettings instance, which
 * CreatePageDevice hands to a new TiffDevice together with the resolution. SaveAsMultiPageTiff
 * reaches the base class through IsMultiPageOutput.
 */
namespace DraneZo.Plugins
{
    using DraneZo.Devices;

    public sealed class TiffOptions : PdfToImageOptions
    {
        private readonly TiffSettings _tiffSettings = new TiffSettings();

        private bool _saveAsMultiPageTiff;

        public TiffOptions() : base()
        {
            
        }

        public override string OperationName { get { return "tiff"; } }

        internal override bool IsMultiPageOutput()
        {
            return SaveAsMultiPageTiff;
        }

        internal override PageDevice CreatePageDevice()
        {
            // A resolution of zero or below falls back to defaultOutputImageResolution, so an
            // unset OutputResolution still produces a device.
            var resolution = new Resolution((OutputResolution > 0)? OutputResolution : defaultOutputImageResolution);
            // The device is given this object's own settings instance, so values set before this
            // call are present when the device is built.
            var tiffDevice = new TiffDevice(resolution, _tiffSettings);
            return tiffDevice;
        }

        public bool SaveAsMultiPageTiff { get { return _saveAsMultiPageTiff; } set { _saveAsMultiPageTiff = value; } }

        /// <summary>
        /// These properties read and write the shared settings instance directly; the options
        /// object stores no copy of the values.
        /// </summary>
        public CompressionType Compression
        {
            get { return _tiffSettings.Compression; }
            set { _tiffSettings.Compression = value; }
        }

        public ColorDepth Depth
        {
            get { return _tiffSettings.Depth; }
            set { _tiffSettings.Depth = value; }
        }

        public float Brightness
        {
            get { return _tiffSettings.Brightness; }
            set { _tiffSettings.Brightness = value; }
        }

        public PageCoordinateType CoordinateType
        {
            get { return _tiffSettings.CoordinateType; }
            set { _tiffSettings.CoordinateType = value; }
        }

        public bool SkipBlankPages
        {
            get { return _tiffSettings.SkipBlankPages; }
            set { _tiffSettings.SkipBlankPages = value; }
        }

        public ShapeType Shape
        {
            get { return _tiffSettings.Shape; }
            set { _tiffSettings.Shape = value; }
        }

    }
}
