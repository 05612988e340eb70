using DraneZo.Devices;

namespace DraneZo.Plugins
{
    /// <summary>
    /// An options of the <see cref="Tiff"/> plug-in.
    /// </summary>
    public sealed class TiffOptions : PdfToImageOptions
    {
        /// <summary>
        /// Compression, Depth, Brightness, CoordinateType, SkipBlankPages and Shape only store into
        /// this object. They reach the output through the device built from it, so set them before
        /// CreateDevice runs.
        /// </summary>
        private readonly TiffSettings tiffSettings = new TiffSettings();
        /// <summary>
        /// Read through ShouldSaveAsMultiPage to decide whether all selected pages go into one
        /// image.
        /// </summary>
        private bool saveAsMultiPageTiff;

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffOptions"/> class.
        /// </summary>
        public TiffOptions()
        {
        }

        /// <summary>
        /// Gets a names of operations supported by this plug-in.
        /// </summary>
        public override string OperationName => "tiff";

        internal override bool ShouldSaveAsMultiPage()
        {
            return this.SaveAsMultiPageTiff;
        }

        internal override PageDevice CreateDevice()
        {
            // A zero or negative OutputResolution falls back to defaultOutputImageResolution.
            int frameResolution = this.OutputResolution > 0 ? this.OutputResolution : defaultOutputImageResolution;
            var resolution = new DraneZo.Devices.Resolution(frameResolution);
            return new TiffDevice(resolution, this.tiffSettings);
        }

        /// <summary>
        /// Gets or sets value indicating whether result image should contains all specified pages of the PDF document.
        /// </summary>
        public bool SaveAsMultiPageTiff
        {
            get => this.saveAsMultiPageTiff;
            set => this.saveAsMultiPageTiff = value;
        }

        /// <summary>
        /// Gets or sets color compression type.
        /// </summary>
        public CompressionType Compression
        {
            get => this.tiffSettings.Compression;
            set => this.tiffSettings.Compression = value;
        }

        /// <summary>
        /// Gets or sets image color depth.
        /// </summary>
        public ColorDepth Depth
        {
            get => this.tiffSettings.Depth;
            set => this.tiffSettings.Depth = value;
        }

        /// <summary>
        /// Gets or sets image brightness.
        /// </summary>
        public float Brightness
        {
            get => this.tiffSettings.Brightness;
            // No range check is made here; the value goes to TiffSettings as given.
            set => this.tiffSettings.Brightness = value;
        }

        /// <summary>
        /// Gets or sets PDF page coordinate type.
        /// </summary>
        public PageCoordinateType CoordinateType
        {
            get => this.tiffSettings.CoordinateType;
            set => this.tiffSettings.CoordinateType = value;
        }

        /// <summary>
        /// Gets or sets skip blank pages.
        /// </summary>
        public bool SkipBlankPages
        {
            get => this.tiffSettings.SkipBlankPages;
            set => this.tiffSettings.SkipBlankPages = value;
        }

        /// <summary>
        /// Gets or sets shape type of annotation.
        /// </summary>
        public ShapeType Shape
        {
            get => this.tiffSettings.Shape;
            set => this.tiffSettings.Shape = value;
        }
    }
}
