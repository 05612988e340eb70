using DraneZo.Devices;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Options for rendering pages to TIFF; most settings pass straight through to a shared
    /// settings object handed to the device.
    /// </summary>
    public sealed class TiffOptions : PdfToImageOptions
    {
        private bool saveAsMultiPageTiff;

        /// <summary>
        /// Compression, Depth, Brightness, CoordinateType, SkipBlankPages and Shape all read and
        /// write this one instance, which is created eagerly so those properties never see null.
        /// </summary>
        private TiffSettings tiffSettings = new TiffSettings();

        public TiffOptions()
        {

        }

        public override string OperationName
        {
            get
            {
                return bfc.anux(515626030);
            }
        }

        /// <summary>
        /// The TIFF check reports only the multi-page flag, so single-page output per file is
        /// treated as not TIFF here.
        /// </summary>
        internal override bool GetIsTiff()
        {
            return SaveAsMultiPageTiff;
        }

        internal override PageDevice GetPageDevice()
        {
            // A zero or negative resolution falls back to the default, so an unset
            // OutputResolution still yields a valid device.
            int dpi = OutputResolution <= 0 ? defaultOutputImageResolution : OutputResolution;
            var resolution = new Resolution(dpi);
            // The device receives the same settings instance that the properties below write to,
            // so values set before this call are carried into the device.
            return new TiffDevice(resolution, tiffSettings);
        }

        /// <summary>
        /// Gets or sets a value indicating whether aggregates all pages in a single multi-page TIFF image or saves
        /// each page to separate TIFF file.
        /// </summary>
        public bool SaveAsMultiPageTiff
        {
            get
            {
                return saveAsMultiPageTiff;
            }
            set
            {
                saveAsMultiPageTiff = value;
            }
        }

        /// <summary>
        /// Gets or sets how <strong>TIFF</strong> file compresses images.
        /// Default is <see cref="CompressionType.CCITT3"/>
        /// </summary>
        /// <value>The compression type.</value>
        public CompressionType Compression
        {
            // Stored on the shared settings rather than a field, so the value lives with the
            // device settings.
            get { return tiffSettings.Compression; }
            set { tiffSettings.Compression = value; }
        }

        /// <summary>
        /// Gets or sets the pixel format of <strong>TIFF</strong>.
        /// Default is <see cref="ColorDepth.Default"/>.
        /// <remarks>
        /// Note: not all compression types suppot all pixel formats.
        /// If <see cref="Depth"/> is incompatible with <see cref="Compression"/>
        /// then <see cref="Depth"/> is ignored.
        /// <list type="bullet">
        /// <item>
        /// If a compression type is <see cref="CompressionType.None"/>, then
        /// <see cref="Depth"/> can be <see cref="ColorDepth.Format1bpp"/>, <see cref="ColorDepth.Format8bpp"/>, or <see cref="ColorDepth.Default"/>.
        /// </item>
        /// <item>
        /// If a compression type is <see cref="CompressionType.CCITT3"/>, then <see cref="Depth"/>
        /// can only be <see cref="ColorDepth.Format1bpp"/> or <see cref="ColorDepth.Default"/>.
        /// </item>
        /// <item>
        /// If a compression type is <see cref="CompressionType.CCITT4"/>, then <see cref="Depth"/>
        /// can be <see cref="ColorDepth.Format1bpp"/>, <see cref="ColorDepth.Format24bpp"/>, or <see cref="ColorDepth.Default"/>.
        /// </item>
        /// <item>
        /// If a compression type is <see cref="CompressionType.LZW"/>, then <see cref="Depth"/>
        /// can be <see cref="ColorDepth.Format1bpp"/>, <see cref="ColorDepth.Format4bpp"/>, <see cref="ColorDepth.Format8bpp"/>, <see cref="ColorDepth.Format32bpp"/>, or <see cref="ColorDepth.Default"/>.
        /// </item>
        /// <item>
        /// If a compression type is <see cref="CompressionType.Rle"/>, then <see cref="Depth"/>
        /// can only be <see cref="ColorDepth.Default"/>.
        /// </item>
        /// </list>
        /// </remarks>
        /// </summary>
        /// <value>The pixel depth.</value>
        public ColorDepth Depth
        {
            // No check against Compression happens here; an incompatible pair is stored as given.
            get { return tiffSettings.Depth; }
            set { tiffSettings.Depth = value; }
        }

        /// <summary>
        /// Gets or sets the the brightness applied to the <strong>TIFF</strong> 
        /// output image.
        /// Values between 0.5f and 1.5f is valid.
        /// </summary>
        /// <value>The brightness.</value>
        public float Brightness
        {
            // The value is passed through without range checking.
            get { return tiffSettings.Brightness; }
            set { tiffSettings.Brightness = value; }
        }

        /// <summary>
        /// Gets or sets the coordinate type used to calculate the crop area.
        /// Default is <see cref="PageCoordinateType.TopLeft"/>
        /// </summary>
        /// <value>The type of the page coordinate.</value>
        public PageCoordinateType CoordinateType
        {
            get { return tiffSettings.CoordinateType; }
            set { tiffSettings.CoordinateType = value; }
        }

        /// <summary>
        /// Gets or sets whether to skip a blank page; default is <see langword="false"/>.
        /// </summary>
        /// <value><see langword="true"/> to skip blank pages; otherwise <see langword="false"/>.</value>
        /// <remarks>
        /// Use this setting to export the whole documents when you do not need
        /// blank pages.
        /// </remarks>
        public bool SkipBlankPages
        {
            get { return tiffSettings.SkipBlankPages; }
            set { tiffSettings.SkipBlankPages = value; }
        }

        /// <summary>
        /// Gets or sets the clipping shape.
        /// Default is <see cref="ShapeType.Default"/>
        /// </summary>
        /// <value>The clipping shape of the <strong>TIFF</strong> file.</value>
        public ShapeType Shape
        {
            get { return tiffSettings.Shape; }
            set { tiffSettings.Shape = value; }
        }
    }
}
