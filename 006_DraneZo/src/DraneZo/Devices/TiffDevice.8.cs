using System;

namespace DraneZo.Devices
{
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Allows conversion of PDF to Tiff. This class cannot be inherited.
    /// </summary>
    /// <example>
    /// <code>
    /// // Create sample document
    /// Document pdfDocument = new Document();
    /// // Add 5 page
    /// Page pdfPage = pdfDocument.Pages.Add(); 
    /// pdfPage = pdfDocument.Pages.Add(); 
    /// pdfPage = pdfDocument.Pages.Add(); 
    /// pdfPage = pdfDocument.Pages.Add(); 
    /// pdfPage = pdfDocument.Pages.Add(); 
    /// 
    /// // Create resolution object
    /// Resolution resolution = new Resolution(300);
    /// // Create Tiff Settings with specified attributes
    /// TiffSettings tiffSettings = new TiffSettings();
    /// tiffSettings.Depth = ColorDepth.Default;
    /// tiffSettings.Shape = ShapeType.DownDiagonal;
    /// tiffSettings.Compression = CompressionType.None;
    /// // Create TiffDevice object 
    /// TiffDevice tiffDevice = new TiffDevice(pdfPage.Width, pdfPage.Height, resolution, tiffSettings);
    /// // Process the page to save in Tiff format
    /// tiffDevice.Process(pdfPage, @"output.tiff");
    /// </code>
    /// </example>
    public sealed class TiffDevice : DocumentDevice
    {
        /// <summary>
        /// Width and Height stay 0 unless a dimension or page-size constructor runs. The converter
        /// stays null unless one is passed.
        /// </summary>
        private Resolution _resolution;
        private TiffSettings _tiffSettings;
        private IIndexBitmapConverter _indexBitmapConverter;

        private int _width;
        private int _height;
        /// <summary>
        /// These options can be changed by CreateCompressEncoder when the depth is 24bpp.
        /// </summary>
        private RenderingOptions _renderingOptions = new RenderingOptions();
        private FormPresentationMode _formPresentationMode;

        /// <summary>
        /// Initializes an instance of <see cref="TiffDevice"/> with the specified resolution.
        /// </summary>
        public TiffDevice(Resolution resolution)
        {
            _resolution = resolution;
            _tiffSettings = new TiffSettings();
        }
        /// <summary>
        /// Initializes an instance of <see cref="TiffDevice"/> with the specified resolution and settings.
        /// </summary>
        public TiffDevice(Resolution resolution, TiffSettings settings)
        {
            _resolution = resolution;
            // Settings are not null-checked. A null value fails when an encoder is built in
            // Process.
            _tiffSettings = settings;
        }

        /// <summary>
        /// Initializes an instance of <see cref="TiffDevice"/> with the specified resolution and settings.
        /// </summary>
        public TiffDevice(Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            _resolution = resolution;
            _tiffSettings = settings;
            _indexBitmapConverter = converter;
        }

        /// <summary>
        /// Initializes an instance of <see cref="TiffDevice"/> with the specified settings and default resolution.
        /// </summary>
        public TiffDevice(TiffSettings settings)
        {
            // Same 150 dpi default as ImageDevice.
            _resolution = new Resolution(150);
            _tiffSettings = settings;
        }

        /// <summary>
        /// Initializes an instance of <see cref="TiffDevice"/> with the specified settings and default resolution.
        /// </summary>
        public TiffDevice(TiffSettings settings, IIndexBitmapConverter converter)
        {
            _resolution = new Resolution(150);
            _tiffSettings = settings;
            _indexBitmapConverter = converter;
        }

        /// <summary>
        /// Initializes an instance of <see cref="TiffDevice"/> with default resolution and settings.
        /// </summary>
        public TiffDevice()
        {
            _resolution = new Resolution(150);
            _tiffSettings = new TiffSettings();
        }

        /// <summary>
        /// Initializes an instance of <see cref="TiffDevice"/> with the specified dimensions, resolution, and settings.
        /// </summary>
        public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings)
        {
            _width = width;
            _height = height;
            _resolution = resolution;
            _tiffSettings = settings;
        }

        /// <summary>
        /// Initializes an instance of <see cref="TiffDevice"/> with the specified dimensions, resolution, and settings.
        /// </summary>
        public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            _width = width;
            _height = height;
            _resolution = resolution;
            _tiffSettings = settings;
            _indexBitmapConverter = converter;
        }

        /// <summary>
        /// Initializes an instance of <see cref="TiffDevice"/> with the specified page size, resolution, and settings.
        /// </summary>
        public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings)
        {
            var width = pageSize.Width;
            var height = pageSize.Height;

            // Same conversion as ImageDevice: 72 points per inch. For example, 612 points at 300
            // dpi gives 2550 pixels.
            _width = (int)Math.Round(resolution.X * width / 72f);
            _height = (int)Math.Round(resolution.Y * height / 72f);
            _resolution = resolution;
            _tiffSettings = settings;
        }

        /// <summary>
        /// Initializes an instance of <see cref="TiffDevice"/> with the specified page size, resolution, and settings.
        /// </summary>
        public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            var width = pageSize.Width;
            var height = pageSize.Height;

            _width = (int)Math.Round(resolution.X * width / 72f);
            _height = (int)Math.Round(resolution.Y * height / 72f);
            _resolution = resolution;
            _tiffSettings = settings;
            _indexBitmapConverter = converter;
        }

        /// <summary>
        /// Gets or sets a value that allows: passing a custom rendering options and setting a noncrop mode.
        /// </summary>
        /// <value>
        /// Represents rendering options
        /// </value>
        public RenderingOptions RenderingOptions
        {
            get { return _renderingOptions; }
            set { _renderingOptions = value; }
        }


        /// <summary>
        /// Gets or sets a value that allows to render form fields and annotations
        /// </summary>
        /// <value>
        /// Represents formPresentationMode options
        /// </value>
        public FormPresentationMode FormPresentationMode
        {
            get { return _formPresentationMode; }
            set { _formPresentationMode = value; }
        }
        /// <summary>
        /// Gets tiff settings information.
        /// </summary>
        public TiffSettings Settings
        {
            get { return _tiffSettings; }
        }
        /// <summary>
        /// Gets resolution information.
        /// </summary>
        public Resolution Resolution
        {
            get { return _resolution; }
        }

        /// <summary> 
        /// Converts an image to the tiff format using the threshold-based method
        /// that computes different thresholds for different image regions using Bradley Algorithm.
        /// This method yields good results for document images that contain a lot of noise or blur.</summary>
        /// <param name="inputImageStream">The input image stream.</param>
        /// <param name="outputImageStream">The output image stream.</param>
        /// <param name="threshold">The grayscale threshold, 0 .. 1.</param>
        public void BinarizeBradley(Stream inputImageStream, Stream outputImageStream, double threshold)
        {
            if (inputImageStream == null)
            {
                throw new ArgumentNullException(StringTable2.GetString2(2121741627));
            }

            if (outputImageStream == null)
            {
                throw new ArgumentNullException(StringTable2.GetString2(2121741606));
            }

            // The threshold range 0 to 1 is inclusive. Values outside it raise PdfException, not
            // ArgumentOutOfRangeException.
            if (threshold < 0 || threshold > 1)
            {
                throw new PdfException(StringTable2.GetString2(2121741585));
            }

            using (var loadedImage = SelneNo.Image.Load(inputImageStream))
            {
                var imageToProcess = loadedImage as SelneNo.RasterImage;
                if (imageToProcess == null)
                {
                    throw new PdfException("Input image is not a raster image!");
                }

                RasterHelper.CacheData(imageToProcess);
                imageToProcess.BinarizeBradley(threshold);
                imageToProcess.Save(outputImageStream);
            }
        }
        /// <summary>
        /// Converts pages in PDF document to Tiff file.
        /// </summary>
        /// <param name="document">Document for conversion.</param>
        /// <param name="fromPage">The first page to process.</param>
        /// <param name="toPage">The last page to process.</param>
        /// <param name="output">The output stream to save the result.</param>
        /// <example>
        /// <code>
        /// // Open document
        /// Document document = new Document(@"input.pdf");
        /// 
        /// // Create TiffSettings with certain properties
        /// TiffSettings tiffSettings = new TiffSettings();
        /// 
        /// // Set shape type
        /// tiffSettings.Shape = ShapeType.Vertical;
        /// 
        /// // Set color depth value for result image
        /// tiffSettings.Depth = ColorDepth.Format8bpp;
        /// 
        /// // Set skip blank pages as true for skiping blank pages while processing
        /// tiffSettings.SkipBlankPages = true;
        /// 
        /// // Create Tiff device with specified attributes
        /// // Horizontal resolution
        /// // Vertical resolution
        /// TiffDevice tiffDevice = new TiffDevice(1000, 800, new Resolution(150), tiffSettings);
        /// 
        /// // Convert a particular page and save the image to stream
        /// tiffDevice.Process(document, @"out_concatenated.tiff");
        /// </code>
        /// </example>
        public override void Process(Document document, int fromPage, int toPage, Stream output)
        {
            // A null document raises NullReferenceException before Document is assigned.
            if (document == null)
            {
                throw new NullReferenceException(StringTable2.GetString2(2121741670));
            }
            // The document is stored on the device before any page is written.
            this.Document = document;
            // The range is inclusive at both ends. If fromPage is greater than toPage, no pages
            // are rendered, but an empty TIFF writer is still created and finished.
            WritePages(document, CreatePageList(fromPage, toPage), output);
        }

        internal void WritePages(Document document, IList<int> pageList, Stream output)
        {
            // The encoder is built at every call from the current settings, so edits to settings
            // between calls take effect. It must run before rendering, because for 24bpp it
            // switches RenderingOptions to true colour.
            var encoder = CreateCompressEncoder();
            IContentWriter3 renderedPage = null;
            // The writer keeps the first image it gets until it is finished and disposed, so that
            // bitmap is released after the writer; every other bitmap is released once handled.
            System.Drawing.Bitmap firstImage = null;
            try
            {
            // The resolution written by the TIFF writer is read at this call. The converter may be
            // null.
            using (var tiffCreator = new TiffWriter(output, encoder, _resolution.X, _resolution.Y, _indexBitmapConverter))
            {
                try
                {
                    foreach (var pageNo in pageList)
                    {
                        System.Drawing.Bitmap destImage = null;
                        // Page numbers go straight to document.Pages, so they follow that
                        // indexer's numbering.
                        var page = document.Pages[pageNo];
                        // A null page is skipped without writing anything.
                        if (page != null)
                        {
                            RenderContext renderContext;
                            // The render context is needed below for blank detection. Each page's
                            // render result is disposed at the end of its iteration.
                            using (renderedPage = GetRenderingProperties(page).GetRenderedPage(out renderContext))
                            {
                                destImage = renderedPage.CurrentFont().ToBitmap();

                                // Because of short-circuiting, the blank detector runs only when
                                // SkipBlankPages is set. If every page is blank, no image is
                                // saved, but Finish still runs.
                                if (!(_tiffSettings.SkipBlankPages && renderContext.GetBlankPageDetector().IsBlank(1E-05, destImage)))
                                {
                                    tiffCreator.Save(destImage);
                                    if (firstImage == null)
                                    {
                                        firstImage = destImage;
                                    }
                                }
                                if (destImage != firstImage)
                                {
                                    destImage.Dispose();
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Finish runs in finally, so the writer completes even when a page fails to
                    // render. Pages saved before the failure stay in the output.
                    tiffCreator.Finish();
                }
            }
            }
            finally
            {
                if (firstImage != null)
                {
                    firstImage.Dispose();
                }
            }
        }
        /// <summary>
        /// Builds the consecutive numbers fromPage..toPage inclusive. The list is empty when
        /// fromPage is greater than toPage.
        /// </summary>
        private List<int> CreatePageList(int fromPage, int toPage)
        {
            var pages = new List<int>();
            for (var i = fromPage; i <= toPage; ++i)
            {
                pages.Add(i);
            }
            return pages;
        }
        /// <summary>
        /// Maps the public settings onto encoder options. Margins and SkipBlankPages are read from
        /// TiffSettings each time this runs.
        /// </summary>
        private TiffOptions2 CreateCompressEncoder()
        {
            var compressionType = _tiffSettings.Compression;

            TiffCompressionFormat type;
            switch (compressionType)
            {
                case CompressionType.None:
                    type = TiffCompressionFormat.None;
                    break;
                case CompressionType.LZW:
                    type = TiffCompressionFormat.Lzw;
                    break;
                case CompressionType.CCITT3:
                    type = TiffCompressionFormat.Ccitt3;
                    break;
                case CompressionType.CCITT4:
                    type = TiffCompressionFormat.Ccitt4;
                    break;
                case CompressionType.RLE:
                    type = TiffCompressionFormat.Rle;
                    break;
                default:
                    // Any compression value not listed here raises ArgumentOutOfRangeException
                    // with no message. It fires before rendering starts.
                    throw new ArgumentOutOfRangeException();
            }
            // Margin values are copied at this moment, so later edits to Margins affect only the
            // next encoder.
            var margins = new TiffMargins(_tiffSettings.Margins.Left, _tiffSettings.Margins.Right, _tiffSettings.Margins.Top, _tiffSettings.Margins.Bottom);

            var depth = TiffPixelFormat.Default;
            // Unlike compression, a depth value not listed here leaves Default in place and does
            // not throw.
            switch (_tiffSettings.Depth)
            {
                case ColorDepth.Default:
                    depth = TiffPixelFormat.Default;
                    break;
                case ColorDepth.Format24bpp:
                    depth = TiffPixelFormat.Format24bppRgb;
                    // This mutates the shared RenderingOptions object. Choosing another depth
                    // later does not revert it here.
                    RenderingOptions.SetTrueColorOutput(true);
                    break;
                case ColorDepth.Format1bpp:
                    depth = TiffPixelFormat.Format1bppIndexed;
                    break;
                case ColorDepth.Format4bpp:
                    depth = TiffPixelFormat.Format4bppIndexed;
                    break;
                case ColorDepth.Format8bpp:
                    depth = TiffPixelFormat.Format8bppIndexed;
                    break;
            }
            // The direct cast relies on ShapeType and TiffShapeMode sharing numeric values.
            var shape = (TiffShapeMode)_tiffSettings.Shape;
            // SkipBlankPages goes to the encoder as well as being checked in WritePages.
            var encoder = new TiffOptions2(type, depth, margins, _tiffSettings.SkipBlankPages, shape);
            // Brightness is passed through unchecked. The settings default is 0.33.
            encoder.SetBrightness(_tiffSettings.Brightness);
            return encoder;
        }
        private PageRenderer GetRenderingProperties(Page page)
        {
            // The renderer gets a new Resolution copied from the device's X and Y. The coordinate
            // type comes from TiffSettings, not from a device property. Width and Height are 0
            // when no size was given.
            var imgRenderer = new PageRenderer(
                     page,
                     new Point(0, 0),
                     _width,
                     _height,
                     new Resolution(_resolution.X, _resolution.Y),
                     this.FormPresentationMode,
                     this.RenderingOptions,
                     _tiffSettings.CoordinateType
                    );
            return imgRenderer;
        }
        /// <summary>
        /// Converts a page in PDF document to Tiff.
        /// </summary>
        /// <param name="page">Page for conversion.</param>
        /// <param name="output">The output stream to save the result.</param>
        /// <example>
        /// <code>
        /// // Open document
        /// Document document = new Document(@"input.pdf");
        /// // Create TiffSettings with certain properties
        /// TiffSettings tiffSettings = new TiffSettings();
        /// // Set shape type
        /// tiffSettings.Shape = ShapeType.Vertical;
        /// // Set color depth value for result image
        /// tiffSettings.Depth = ColorDepth.Format8bpp;
        /// // Set skip blank pages as true for skiping blank pages while processing
        /// tiffSettings.SkipBlankPages = true;
        /// // Create Tiff device with specified attributes
        /// // Horizontal resolution
        /// // Vertical resolution
        /// TiffDevice tiffDevice = new TiffDevice(700, 850,  new Resolution(300), tiffSettings);
        /// // Convert a particular page and save the image to stream
        /// tiffDevice.Process(document.Pages[1], @"output.tiff");
        /// 
        /// </code>
        /// </example>      
        public override void Process(Page page, System.IO.Stream output)
        {
            // A null page raises NullReferenceException before the encoder or writer is created.
            if (page == null)
                throw new NullReferenceException(StringTable2.GetString2(2121741028));

            // The encoder is created before rendering so the 24bpp true-colour switch applies to
            // this page. SkipBlankPages is not checked on this path, so the page is always saved.
            var encoder = CreateCompressEncoder();
            IContentWriter3 renderedPage = null;
            // The writer keeps the image until it is finished and disposed, so the bitmap is
            // released after the writer.
            System.Drawing.Bitmap destImage = null;
            try
            {
            using (var tiffCreator = new TiffWriter(output, encoder, _resolution.X, _resolution.Y, _indexBitmapConverter))
            {
                try
                {
                    RenderContext renderContext;

                    using (renderedPage = GetRenderingProperties(page).GetRenderedPage(out renderContext))
                    {
                        destImage = renderedPage.CurrentFont().ToBitmap();

                        tiffCreator.Save(destImage);
                    }
                }
                finally
                {
                    // Finish runs in finally, so the writer completes even if rendering throws.
                    tiffCreator.Finish();
                }
            }
            }
            finally
            {
                if (destImage != null)
                {
                    destImage.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets width of a destination image.
        /// </summary>
        public int Width 
        {
            get { return _width; }
        }

        /// <summary>
        /// Gets height of a destination image.
        /// </summary>
        public int Height 
        {
            get { return _height; }
        }
    }
}
