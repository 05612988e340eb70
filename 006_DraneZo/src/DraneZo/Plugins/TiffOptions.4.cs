namespace DraneZo.Plugins
{
    using DraneZo.Devices;

    /// <summary>
    /// Tiff options.
    /// </summary>
    public sealed class TiffOptions : PdfToImageOptions
    {
        /// <summary>
        /// Defaults to false and is only reached through SaveAsMultiPageTiff.
        /// </summary>
        private bool _useAllPages;
        /// <summary>
        /// All TIFF properties below read and write this one object, which CreatePageDevice hands
        /// to the device.
        /// </summary>
        private TiffSettings settings = new TiffSettings();
        
        /// <summary>
        /// Tiff options.
        /// </summary>
        public TiffOptions()
        {
        }

        /// <summary>
        /// Returns opertation name.
        /// </summary>
        public override string OperationName { get { return "TiffOperationName"; } }

        internal override bool GetSaveAsMultiPage()
        {
            // Passes the SaveAsMultiPageTiff value on to the base class.
            return SaveAsMultiPageTiff;
        }

        internal override PageDevice CreatePageDevice()
        {
            // A resolution of zero or less falls back to the default output resolution.
            var resolution = new Resolution(OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution);
            // Settings made through the properties before this call are included, since the shared
            // object is passed.
            return new TiffDevice(resolution, settings);
        }

        /// <summary>
        /// True to save images to one multipage tiff.
        /// </summary>
        public bool SaveAsMultiPageTiff
        {
            get { return _useAllPages; }
            set { _useAllPages = value; }
        }

        /// <summary>
        /// Gets or sets the compression scheme used on the image.
        /// </summary>
        public CompressionType Compression
        {
            get { return settings.Compression; }
            set { settings.Compression = value; }
        }
        
        /// <summary>
        /// Gets or sets the depth for each pixel in the TIFF image.
        /// </summary>
        public ColorDepth Depth
        {
            get { return settings.Depth; }
            set { settings.Depth = value; }
        }
        
        /// <summary>
        /// Gets or sets the brightness of the TIFF image.
        /// </summary>    
        public float Brightness 
        {
            get { return settings.Brightness; }
            set { settings.Brightness = value; }            
        }
        
        /// <summary>
        /// Gets or sets the type of the coordinates for a page in the TIFF image.
        /// </summary>
        public PageCoordinateType CoordinateType 
        {
            get { return settings.CoordinateType; }
            set { settings.CoordinateType = value; }            
        }
        
        /// <summary>
        /// When rendering to Tiff we can skip blank pages, if true the image will not be included in output.
        /// </summary>
        public bool SkipBlankPages 
        {
            get { return settings.SkipBlankPages; }
            set { settings.SkipBlankPages = value; }            
        }
        
        /// <summary>
        /// Gets or sets the rendering shape mode of TIFF image.
        /// </summary>
        public ShapeType Shape 
        {
            get { return settings.Shape; }
            set { settings.Shape = value; }            
        }
    }
}
