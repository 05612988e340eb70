using DraneZo.Devices;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents type of options for TIFF converter plugin.
    /// </summary>
    public sealed class TiffOptions : PdfToImageOptions
    {
        /// <summary>
        /// False by default. It is reported to the base through IsMultiPageOutput.
        /// </summary>
        private bool save_as_multi_page_tiff;
        /// <summary>
        /// Every rendering property below reads and writes this one instance, and that instance is
        /// what CreateDevice hands to the device.
        /// </summary>
        private TiffSettings tiffSettings = new TiffSettings();

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffOptions"/> class.
        /// </summary>
        public TiffOptions()
        {
        }

        /// <inheritdoc />
        public override string OperationName => ResourceStrings.TIFF_OperationName;

        internal override bool IsMultiPageOutput()
        {
            return SaveAsMultiPageTiff;
        }

        internal override PageDevice CreateDevice()
        {
            // Zero or negative values fall back to defaultOutputImageResolution. For example, 0 or
            // -1 gives the default, and 150 stays 150.
            int resolution = OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution;

            TiffDevice device = new TiffDevice(new Resolution(resolution), tiffSettings);
            return device;
        }

        /// <summary>
        /// Gets or sets a value indicating whether document will be convert into multipage Tiff image.
        /// </summary>
        public bool SaveAsMultiPageTiff
        {
            get => save_as_multi_page_tiff;
            set => save_as_multi_page_tiff = value;
        }

        /// <summary>
        /// Gets or sets the value specifying the compression algorithm used when saving the TIFF file.
        /// </summary>
        /// <value>The type of the compression.</value>
        public CompressionType Compression
        {
            get => tiffSettings.Compression;
            set => tiffSettings.Compression = value;
        }

        /// <summary>
        /// Gets or sets a value indicating the number of bits per pixel desired in the output image.
        /// </summary>
        public ColorDepth Depth
        {
            get => tiffSettings.Depth;
            set => this.tiffSettings.Depth = value;
        }

        /// <summary>
        /// Gets or sets the factor by which the rendering shall lighten or darken the image.
        /// </summary>
        public float Brightness
        {
            get => tiffSettings.Brightness;
            set => this.tiffSettings.Brightness = value;
        }

        /// <summary>
        /// Gets or sets the coordinate system to based on.
        /// </summary>
        public PageCoordinateType CoordinateType
        {
            get => tiffSettings.CoordinateType;
            set => this.tiffSettings.CoordinateType = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether empty pages will be skipped during rendering or not.
        /// </summary>
        public bool SkipBlankPages
        {
            get => tiffSettings.SkipBlankPages;
            set => this.tiffSettings.SkipBlankPages = value;
        }

        /// <summary>
        /// Gets or sets specifies the shape of rendered page.
        /// </summary>
        public ShapeType Shape
        {
            get => tiffSettings.Shape;
            set => this.tiffSettings.Shape = value;
        }
    }
}
