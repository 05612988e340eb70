/*
 * Settings for TIFF conversion. Most properties read and write straight through to one
 * TiffSettings object, and CreatePageDevice passes that object with a resolution to a new
 * TiffDevice. The multi-page flag is kept separately and given to the base class through
 * SaveAsMultiPage.
 */
using DraneZo.Devices;

namespace DraneZo.LowCode
{
    public sealed class TiffOptions : PdfToImageOptions
    {
        /// <summary>
        /// Created once per options object, and every device made by CreatePageDevice receives this
        /// same instance.
        /// </summary>
        private TiffSettings _settings = new TiffSettings();
        private bool _saveAsMultiPageTiff;

        public TiffOptions()
        {
        }

        public override string OperationName
        {
            get { return "ToTIFF"; }
        }

        /// <summary>
        /// Reports the multi-page choice to base-class code that decides how pages are saved.
        /// </summary>
        internal override bool SaveAsMultiPage()
        {
            return SaveAsMultiPageTiff;
        }

        internal override PageDevice CreatePageDevice()
        {
            // Zero or a negative value falls back to the default. For example, 0 uses
            // defaultOutputImageResolution, while 150 is used as given.
            int resolution = OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution;
            var devResolution = new Resolution(resolution);
            return new TiffDevice(devResolution, _settings);
        }

        public bool SaveAsMultiPageTiff
        {
            get { return _saveAsMultiPageTiff; }
            set
            {
                _saveAsMultiPageTiff = value;
            }
        }

        /// <summary>
        /// From here on the properties hold no state of their own; each one reads and writes the
        /// matching TiffSettings member.
        /// </summary>
        public CompressionType Compression
        {
            get { return _settings.Compression; }
            set
            {
                _settings.Compression = value;
            }
        }

        public ColorDepth Depth
        {
            get { return _settings.Depth; }
            set
            {
                _settings.Depth = value;
            }
        }

        public float Brightness
        {
            get { return _settings.Brightness; }
            set
            {
                _settings.Brightness = value;
            }
        }

        public PageCoordinateType CoordinateType
        {
            get { return _settings.CoordinateType; }
            set
            {
                _settings.CoordinateType = value;
            }
        }

        public bool SkipBlankPages
        {
            get { return _settings.SkipBlankPages; }
            set
            {
                _settings.SkipBlankPages = value;
            }
        }

        public ShapeType Shape
        {
            get { return _settings.Shape; }
            set
            {
                _settings.Shape = value;
            }
        }
    }
}
