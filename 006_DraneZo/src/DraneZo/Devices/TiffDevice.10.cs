using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using SelneNo;
using SelneNo.FileFormats.Tiff;
using DraneZo.Optimization;

namespace DraneZo.Devices
{
    /// <summary>
    /// Device used to convert Pages to TIFF image.
    /// </summary>
    public sealed class TiffDevice : DocumentDevice
    {
        /// <summary>
        /// Width and height stay 0 unless a size or page-size constructor sets them; every page
        /// renderer receives them as they are.
        /// </summary>
        private Resolution _resolution;
        private TiffSettings _outputSettings;
        /// <summary>
        /// Null unless a converter constructor supplies it; it is handed to TiffWriter as is.
        /// </summary>
        private IIndexBitmapConverter _indexBitmapConverter;
        private int _actualWidth;
        private int _actualHeight;
        private FormPresentationMode _formPresentationMode;
        /// <summary>
        /// Shared across calls. A 24 bpp depth sets a pending flag on these options, and nothing in
        /// this class clears it, so it stays set for later conversions.
        /// </summary>
        private RenderingOptions _renderingOptions = new RenderingOptions();

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice" /> class with specified resolution and default settings.
        /// </summary>
        /// <param name="resolution">Resolution to be used.</param>
        public TiffDevice(Resolution resolution)
        {
            _resolution = resolution;
            _outputSettings = new TiffSettings();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice" /> class with specified resolution and TIFF-related settings.
        /// </summary>
        /// <param name="resolution">Resolution to be used.</param>
        /// <param name="settings"><see cref="TiffSettings" />Tiff related settings.</param>
        public TiffDevice(Resolution resolution, TiffSettings settings)
        {
            _resolution = resolution;
            _outputSettings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice" /> class with specified resolution and TIFF-related settings and
        /// custom bitmap converter.
        /// </summary>
        /// <param name="resolution">Resolution to be used.</param>
        /// <param name="settings"><see cref="TiffSettings" />Tiff related settings.</param>
        /// <param name="converter"><see cref="IIndexBitmapConverter" /> custom converter that can be specified by the user.</param>
        public TiffDevice(Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            _resolution = resolution;
            _outputSettings = settings;
            _indexBitmapConverter = converter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice" /> class with default resolution and specified TIFF settings.
        /// </summary>
        /// <param name="settings"><see cref="TiffSettings" />Tiff related settings.</param>
        public TiffDevice(TiffSettings settings)
        {
            // Same 150 DPI default as ImageDevice.
            _resolution = new Resolution(150); // default resolution
            _outputSettings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice" /> class with custom converter to specified the TIFF settings
        /// with default resolution .
        /// </summary>
        /// <param name="settings"><see cref="TiffSettings" />Tiff related settings.</param>
        /// <param name="converter"><see cref="IIndexBitmapConverter" /> custom converter that can be specified by the user.</param>
        public TiffDevice(TiffSettings settings, IIndexBitmapConverter converter)
        {
            _resolution = new Resolution(150); // default resolution
            _outputSettings = settings;
            _indexBitmapConverter = converter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice" /> class with default resolution and default settings.
        /// </summary>
        public TiffDevice()
        {
            _resolution = new Resolution(150); // default resolution
            _outputSettings = new TiffSettings();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice" /> class.
        /// </summary>
        /// <param name="width">Width of output image.</param>
        /// <param name="height">Height of output image.</param>
        /// <param name="resolution">Resolution.</param>
        /// <param name="settings"><see cref="TiffSettings" />Tiff related settings.</param>
        public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings)
        {
            _actualWidth = width;
            _actualHeight = height;
            _resolution = resolution;
            _outputSettings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice" /> class.
        /// </summary>
        /// <param name="width">Width of output image.</param>
        /// <param name="height">Height of output image.</param>
        /// <param name="resolution">Resolution.</param>
        /// <param name="settings"><see cref="TiffSettings" />Tiff related settings.</param>
        /// <param name="converter"><see cref="IIndexBitmapConverter" /> custom converter that can be specified by the user.</param>
        public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            _actualWidth = width;
            _actualHeight = height;
            _resolution = resolution;
            _outputSettings = settings;
            _indexBitmapConverter = converter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice" /> class.
        /// </summary>
        /// <param name="pageSize">Size of page to create image.</param>
        /// <param name="resolution">Image resolution.</param>
        /// <param name="settings"><see cref="TiffSettings" />Tiff related settings.</param>
        public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings)
        {
            // calculate width and height using resolution
            float width = pageSize.Width;
            float height = pageSize.Height;
            // Points to pixels at 72 per inch, per axis: 612 x 792 pt at 150 DPI gives 1275 x
            // 1650.
            _actualWidth = (int)Math.Round((resolution.X * width) / 72.0f);
            _actualHeight = (int)Math.Round((resolution.Y * height) / 72.0f);
            _resolution = resolution;
            _outputSettings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice" /> class.
        /// </summary>
        /// <param name="pageSize">Size of page to create image.</param>
        /// <param name="resolution">Image resolution.</param>
        /// <param name="settings"><see cref="TiffSettings" />Tiff related settings.</param>
        /// <param name="converter"><see cref="IIndexBitmapConverter" /> custom converter that can be specified by the user.</param>
        public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            // calculate width and height using resolution
            float width = pageSize.Width;
            float height = pageSize.Height;
            _actualWidth = (int)Math.Round((resolution.X * width) / 72.0f);
            _actualHeight = (int)Math.Round((resolution.Y * height) / 72.0f);
            _resolution = resolution;
            _outputSettings = settings;
            _indexBitmapConverter = converter;
        }
        /// <summary>
        /// Gets or sets <see cref="RenderingOptions" /> that sets the color and size of a pdf's "background" 
        /// and the colors of its "foreground" items.
        /// </summary>
        /// <seealso cref="RenderingOptions" />
        public RenderingOptions RenderingOptions
        {
            get => _renderingOptions;

            set => _renderingOptions = value;
        }

        /// <summary>
        /// Gets or sets <see cref="FormPresentationMode" /> that is used for form field output.
        /// </summary>
        /// <seealso cref="FormPresentationMode" />
        public FormPresentationMode FormPresentationMode
        {
            get => _formPresentationMode;

            set => _formPresentationMode = value;
        }

        /// <summary>
        /// Gets <see cref="TiffSettings" /> that is used for output TiffDevice.
        /// </summary>
        public TiffSettings Settings
        {
            get { return _outputSettings; }
        }

        /// <summary>
        /// Gets <see cref="Resolution" /> that is used for output TiffDevice.
        /// </summary>
        public Resolution Resolution
        {
            get { return _resolution; }
        }

        /// <summary>
        /// Applies Bradley adaptive thresholding to any image stream. It uses none of this device's
        /// settings and no document.
        /// </summary>
        public void BinarizeBradley(Stream inputImageStream, Stream outputImageStream, double threshold)
        {
            if (inputImageStream == null)
                throw new ArgumentNullException("inputImageStream");
            if (outputImageStream == null)
                throw new ArgumentNullException("outputImageStream");
            // Both ends are allowed. Anything outside 0 to 1 is rejected before the input is read.
            if (threshold < 0 || threshold > 1)
                throw new PdfException("Threshold must be between 0 and 1");
            using (SelneNo.Image loadedImage = SelneNo.Image.Load(inputImageStream))
            {
                SelneNo.RasterImage rasterImage = loadedImage as SelneNo.RasterImage;
                if (rasterImage == null)
                    throw new PdfException("Input image is not a raster image!");
                ImagingUtil.Prepare(rasterImage);
                rasterImage.BinarizeBradley(threshold);
                rasterImage.Save(outputImageStream);
            }
        }

        /// <summary>
        /// Extracts specified pages from <see cref="Document" />  and converts them to image, which is then saved into the given
        /// stream.
        /// </summary>
        /// <param name="document"><see cref="Document" />To be converted.</param>
        /// <param name="fromPage">Start page ordinal.</param>
        /// <param name="toPage">End page ordinal.</param>
        /// <param name="output">The stream to save the image to.</param>
        public override void Process(Document document, int fromPage, int toPage, Stream output)
        {
            if (document == null)
                throw new System.NullReferenceException(XComment.kErrNullReferenceDocument);
            // Kept on the device even if writing then fails.
            this.Document = document;
            // The page range is inclusive; if fromPage is above toPage the list is empty and no
            // page is written.
            WritePages(document, CreatePagesList(fromPage, toPage), output);
        }

        internal void WritePages(Document doc, IList<int> pages, Stream str)
        {
            // Built first because, for 24 bpp, it sets the pending flag on RenderingOptions, which
            // CreateRenderer then passes to each page renderer. An unmapped compression also
            // throws here, before the writer touches the stream.
            TiffSaveOptions options = CreatePageHandler();
            // The writer keeps the first bitmap it gets until it is closed and disposed, so that
            // bitmap is released after the writer; every other bitmap is released once handled.
            Bitmap firstBitmap = null;
            try
            {
            using (var tiffImage = new TiffWriter(str, options, _resolution.X,
                _resolution.Y, _indexBitmapConverter))
            {
                // save the image
                try
                {
                    foreach (int pageNumber in pages)
                    {
                        // Missing pages are skipped rather than stopping the run.
                        Page page = doc.Pages[pageNumber];
                        if (page == null)
                            continue;
                        // Rendering fills the visitor, and its content analyzer performs the blank
                        // test.
                        OperatorVisitor visitor;
                        using (IContentRenderer renderer = CreateRenderer(page).CreateRenderer(out visitor))
                        {
                            // The cast requires a RasterImageAdapter; any other renderer type
                            // throws InvalidCastException. With SkipBlankPages on, a page is
                            // written only if the analyzer finds it not blank at tolerance 1E-05.
                            // The analyzer is consulted only when skipping is on.
                            Bitmap bitmap = ((RasterImageAdapter) renderer).GetStrokePaint().ToBitmap();

                            // Start saving the bitmap.
                            if (!_outputSettings.SkipBlankPages || !visitor.GetContentAnalyzer().IsBlank(1E-05, bitmap))
                            {
                                tiffImage.Save(bitmap);
                                if (firstBitmap == null)
                                    firstBitmap = bitmap;
                            }
                            if (bitmap != firstBitmap)
                                bitmap.Dispose();
                        }
                    }
                }
                finally
                {
                    // Make sure to run any clean-up.
                    tiffImage.Close();
                }
            }
            }
            finally
            {
                if (firstBitmap != null)
                    firstBitmap.Dispose();
            }
        }

        /// <summary>
        /// Inclusive range: 3 to 5 yields 3, 4, 5. The range is not checked against the document's
        /// page count.
        /// </summary>
        private List<int> CreatePagesList(int fromPage, int toPage)
        {
            List<int> pagesList = new List<int>();
            for (int i = fromPage; i <= toPage; i++)
            {
                pagesList.Add(i);
            }

            return pagesList;
        }

        /// <summary>
        /// Creates <see cref="TiffSaveOptions" /> that are required to write the image.
        /// </summary>
        /// <returns><see cref="TiffSaveOptions" /> instance built from the current settings.</returns>
        private TiffSaveOptions CreatePageHandler()
        {
            // Every CompressionType must be mapped here; an unmapped value throws
            // ArgumentOutOfRangeException.
            CompressionType compression = _outputSettings.Compression;
            TiffCompressionCode compressionType;
            switch (compression)
            {
                case CompressionType.LZW:
                    compressionType = TiffCompressionCode.Lzw;
                    break;                        
                case CompressionType.CCITT4:      
                    compressionType = TiffCompressionCode.Ccitt4; 
                    break;                        
                case CompressionType.CCITT3:      
                    compressionType = TiffCompressionCode.Ccitt3; 
                    break;                        
                case CompressionType.RLE:         
                    compressionType = TiffCompressionCode.Rle;    
                    break;                        
                case CompressionType.None:        
                    compressionType = TiffCompressionCode.Uncompressed;
                    break;
                default:                          
                    throw new ArgumentOutOfRangeException();
            }

            // Margins are copied now, so later changes to Settings.Margins only affect the next
            // call. Settings.Margins must not be null.
            var margins = new ImagingMargins(_outputSettings.Margins.Left, _outputSettings.Margins.Right,
                _outputSettings.Margins.Top, _outputSettings.Margins.Bottom);

            // 0 means no explicit depth. Unlike compression, an unmapped depth value is not
            // rejected and also stays 0.
            ColorDepthCode bitsPerPixel = 0;
            ColorDepth cdepth = _outputSettings.Depth;
            switch (cdepth)
            {
                case ColorDepth.Default:
                    bitsPerPixel = 0;
                    break;
                case ColorDepth.Format24bpp:
                    bitsPerPixel = ColorDepthCode.Format24bppRgb;
                    // Side effect on the device's RenderingOptions. It persists for later calls,
                    // even after switching to another depth.
                    this.RenderingOptions.SetPendingFlag(true);
                    break;                                     
                case ColorDepth.Format1bpp:                   
                    bitsPerPixel = ColorDepthCode.Format1bppIndexed;
                    break;                                     
                case ColorDepth.Format4bpp:                   
                    bitsPerPixel = ColorDepthCode.Format4bppIndexed;
                    break;                                     
                case ColorDepth.Format8bpp:                   
                    bitsPerPixel = ColorDepthCode.Format8bppIndexed;
                    break;
            }

            // Numeric cast, so ShapeType and ShapeCode must keep matching values.
            ShapeCode shapeType = (ShapeCode) _outputSettings.Shape;

            // SkipBlankPages reaches the writer options here, in addition to the check in
            // WritePages.
            var tiffPage = new TiffSaveOptions(compressionType, bitsPerPixel, margins,
                _outputSettings.SkipBlankPages, shapeType);

            // Brightness is applied as stored (default 0.33), with no range check.
            tiffPage.SetBrightness(_outputSettings.Brightness);
            return tiffPage;
        }

        private PageRenderer CreateRenderer(Page pdfPage)
        {
            // A fresh Resolution is passed, so the renderer cannot change the device's own
            // instance. The offset is always the origin.
            var renderer = new PageRenderer(pdfPage, new Point(0, 0),
                Width, Height, new Resolution(_resolution.X, _resolution.Y),
                this.FormPresentationMode, this.RenderingOptions, _outputSettings.CoordinateType);

            return renderer;
        }

        /// <summary>
        /// Converts a PDF page and saves it into a stream.
        /// </summary>
        /// <param name="page">Page, which has to be converted.</param>
        /// <param name="output">A stream to save the image to.</param>
        public override void Process(Page page, Stream output)
        {
            // Single-page output: this method does not run the blank-page test that WritePages
            // does.
            if (page == null)
                throw new System.NullReferenceException(XComment.kErrNullReferencePage);
            TiffSaveOptions options = CreatePageHandler();
            // The writer keeps the bitmap until it is closed and disposed, so the bitmap is
            // released after the writer.
            Bitmap bitmap = null;
            try
            {
            using (var tiffImage = new TiffWriter(output, options, _resolution.X,
                _resolution.Y, _indexBitmapConverter))
            {
                // save the image
                try
                {
                    OperatorVisitor visitor;
                    using (IContentRenderer renderer = CreateRenderer(page).CreateRenderer(out visitor))
                    {
                        bitmap = ((RasterImageAdapter) renderer).GetStrokePaint().ToBitmap();

                        // Start saving the bitmap.
                        tiffImage.Save(bitmap);
                    }
                }
                finally
                {
                    // Make sure to run any clean-up.
                    tiffImage.Close();
                }
            }
            }
            finally
            {
                if (bitmap != null)
                    bitmap.Dispose();
            }
        }

        /// <summary>
        /// Gets width of image.
        /// </summary>
        /// <value>Image width.</value>
        public int Width
        {
            get { return _actualWidth; }
        }

        /// <summary>
        /// Gets height of image.
        /// </summary>
        /// <value>Image height.</value>
        public int Height
        {
            get { return _actualHeight; }
        }
    }
}
