using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using SelneNo;
using DraneZo.DocumentTiling;
using DraneZo.Utility;

namespace DraneZo.Devices
{
    /// <summary>
    /// Class for converting pages to TIFF format
    /// </summary>
    public sealed class TiffDevice : DocumentDevice
    {
        /// <summary>
        /// Contains tiff-file resolution
        /// </summary>
        private Resolution _resolution;

        /// <summary>
        /// Contains TIFF-file image settings
        /// </summary>
        private TiffSettings _settings;

        /// <summary>
        /// Converts image with one-color palette to black and whithe image
        /// </summary>
        private IIndexBitmapConverter _converter;

        /// <summary>
        /// The width of result page
        /// </summary>
        private readonly int _width;

        /// <summary>
        /// The height of result page
        /// </summary>
        private readonly int _height;

        /// <summary>
        /// Rendering options
        /// </summary>
        private RenderingOptions _renderingOptions = new RenderingOptions();

        private FormPresentationMode _formPresentationMode;

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        /// <param name="resolution">TIFF-file resolution</param>
        public TiffDevice(Resolution resolution)
        {
            _resolution = resolution;
            _settings = new TiffSettings();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        /// <param name="resolution">TIFF-file resolution</param>
        /// <param name="settings">TIFF-file settings</param>
        public TiffDevice(Resolution resolution, TiffSettings settings)
        {
            _resolution = resolution;
            _settings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        /// <param name="resolution">TIFF-file resolution</param>
        /// <param name="settings">TIFF-file settings</param>
        /// <param name="converter">Converter of one-color, two- and four-bit images</param>
        public TiffDevice(Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            _resolution = resolution;
            _settings = settings;
            _converter = converter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        /// <param name="settings">TIFF-file settings</param>
        public TiffDevice(TiffSettings settings)
        {
            // The 150 dpi default. Width and height stay 0 and are passed to the renderer
            // unchanged.
            _resolution = new Resolution(150);
            _settings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        /// <param name="settings">TIFF-file settings</param>
        /// <param name="converter">Converter of one-color, two- and four-bit images</param>
        public TiffDevice(TiffSettings settings, IIndexBitmapConverter converter)
        {
            _resolution = new Resolution(150);
            _settings = settings;
            _converter = converter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        public TiffDevice()
        {
            _resolution = new Resolution(150);
            _settings = new TiffSettings();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        /// <param name="width">The width of result page</param>
        /// <param name="height">The height of result page</param>
        /// <param name="resolution">TIFF-file resolution</param>
        /// <param name="settings">TIFF-file settings</param>
        public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings)
        {
            _width = width;
            _height = height;
            _resolution = resolution;
            _settings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        /// <param name="width">The width of result page</param>
        /// <param name="height">The height of result page</param>
        /// <param name="resolution">TIFF-file resolution</param>
        /// <param name="settings">TIFF-file settings</param>
        /// <param name="converter">Converter of one-color, two- and four-bit images</param>
        public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            _width = width;
            _height = height;
            _resolution = resolution;
            _settings = settings;
            _converter = converter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        /// <param name="pageSize">Page size</param>
        /// <param name="resolution">TIFF-file resolution</param>
        /// <param name="settings">TIFF-file settings</param>
        public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings)
        {
            float pageWidth = pageSize.Width;
            float pageHeight = pageSize.Height;
            // Pixels = dpi * points / 72. For example, 842 pt at 300 dpi gives 842 * 300 / 72 ≈
            // 3508.3, rounded to 3508 px.
            _width = (int) Math.Round((resolution.X * pageWidth) / 72);
            _height = (int) Math.Round((resolution.Y * pageHeight) / 72);
            _resolution = resolution;
            _settings = settings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiffDevice"/> class.
        /// </summary>
        /// <param name="pageSize">Page size</param>
        /// <param name="resolution">TIFF-file resolution</param>
        /// <param name="settings">TIFF-file settings</param>
        /// <param name="converter">Converter of one-color, two- and four-bit images</param>
        public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
        {
            float pageWidth = pageSize.Width;
            float pageHeight = pageSize.Height;
            _width = (int) Math.Round((resolution.X * pageWidth) / 72);
            _height = (int) Math.Round((resolution.Y * pageHeight) / 72);
            _resolution = resolution;
            _settings = settings;
            _converter = converter;
        }

        /// <summary>
        /// Gets or sets rendering options
        /// </summary>
        public RenderingOptions RenderingOptions { get { return _renderingOptions; } set { _renderingOptions = value; } }

        /// <summary>
        /// Gets or sets form rendering options
        /// </summary>
        public FormPresentationMode FormPresentationMode { get { return _formPresentationMode; } set { _formPresentationMode = value; } }

        /// <summary>
        /// Gets the tiff-file settings
        /// </summary>
        public TiffSettings Settings => _settings;

        /// <summary>
        /// Gets the tiff-file resolution
        /// </summary>
        public Resolution Resolution => _resolution;

        /// <summary>
        /// Binarizes an image using the Bradley adaptive threshold.
        /// </summary>
        /// <param name="inputImageStream">Source image</param>
        /// <param name="outputImageStream">Target for the binarized image</param>
        /// <param name="threshold">threshold can take value between 0.0-1.0</param>
        public void BinarizeBradley(Stream inputImageStream, Stream outputImageStream, double threshold)
        {
            if (inputImageStream == null)
                throw new ArgumentNullException(MessageLookup.GetString(1581157761));

            if (outputImageStream == null)
                throw new ArgumentNullException(MessageLookup.GetString(1581157786));

            // Both ends are inclusive, so 0.0 and 1.0 are accepted.
            if (threshold < 0.0 || threshold > 1.00)
                throw new PdfException(MessageLookup.GetString(1581157807));

            // The image is read from the input stream's current position. The result is saved at
            // the output stream's current position, and neither stream is closed.
            using (SelneNo.Image loaded = SelneNo.Image.Load(inputImageStream))
            {
                RasterImage img = loaded as RasterImage;
                if (img == null)
                    throw new PdfException("Input image is not a raster image!");

                img.BinarizeBradley(threshold);
                img.Save(outputImageStream);
            }
        }

        /// <summary>
        /// Page processing function
        /// </summary>
        /// <param name="document">Document to convert</param>
        /// <param name="fromPage">Page number from</param>
        /// <param name="toPage">Page number to</param>
        /// <param name="output">Target for document conversion</param>
        public override void Process(Document document, int fromPage, int toPage, Stream output)
        {
            if (document == null)
                throw new NullReferenceException(MessageLookup.GetString(1581157466));

            // The document is stored on the device before writing, so it remains set after this
            // call.
            Document = document;

            // fromPage and toPage are both inclusive.
            this.WritePages(document, this.ConvertToPageNumberList(fromPage, toPage), output);

            return;
        }

        internal void WritePages(Document doc, IList<int> pages, Stream output)
        {
            // Settings are built before the writer opens. An unsupported compression therefore
            // throws ArgumentOutOfRangeException before anything is written.
            var tiffImageExport = new TiffPageWriter(output, this.CreateSkSettings(), _resolution.X, _resolution.Y, _converter);
            // The writer keeps the first page it gets until it is disposed, so that bitmap is
            // released after the writer; every other bitmap is released once handled.
            Bitmap firstPage = null;
            try
            {
                // Finish runs even if rendering throws. The outer finally disposes the writer even
                // if Finish throws.
                try
                {
                    foreach (int pageNo in pages)
                    {
                        Bitmap bitmap = null;
                        // Page numbers go to the Pages indexer as they are. A page that comes back
                        // null is skipped without an error.
                        Page page = doc.Pages[pageNo];

                        if (page != null)
                        {
                            PageRenderer2 pageRenderer;
                            using (IPageContext2 context = this.CreateSkCanvasRenderer(page).Render(out pageRenderer))
                            {
                                bitmap = ((GraphicsRenderer2)context).CurrentImage().GetBitmap();
                                // The blank check runs only when SkipBlankPages is set, with a
                                // tolerance of 1e-05. Skipped pages leave no frame in the output.
                                if (!_settings.SkipBlankPages || !pageRenderer.GetResourceCache().IsBlank(1e-05, bitmap))
                                {
                                    tiffImageExport.AddPage(bitmap);
                                    if (firstPage == null)
                                        firstPage = bitmap;
                                }
                                if (bitmap != firstPage)
                                    bitmap.Dispose();
                            }
                        }
                    }
                }
                finally
                {
                    tiffImageExport.Finish();
                }
            }
            finally
            {
                ((IDisposable)tiffImageExport).Dispose();
                if (firstPage != null)
                    firstPage.Dispose();
            }
        }

        private List<int> ConvertToPageNumberList(int from, int to)
        {
            List<int> items = new List<int>();

            // Builds from..to inclusive: 2..4 gives [2, 3, 4]. When from > to the list is empty,
            // and Finish still runs with no pages added.
            for (int x = from; x <= to; x++)
            {
                items.Add(x);
                continue;
            }
            return items;
        }

        private ConversionOptions2 CreateSkSettings()
        {
            CompressionType compressionType = _settings.Compression;

            CompressionType2 skTiffImageExportCompression = default;

            // Any value not listed below reaches default and throws.
            switch (compressionType)
            {
                default:
                    {
                        throw new ArgumentOutOfRangeException();
                    }
                case CompressionType.LZW:
                    {
                        skTiffImageExportCompression = CompressionType2.LZW;
                        break;
                    }
                case CompressionType.CCITT4:
                    {
                        skTiffImageExportCompression = CompressionType2.CCITT4;
                        break;
                    }
                case CompressionType.CCITT3:
                    {
                        skTiffImageExportCompression = CompressionType2.CCITT3;
                        break;
                    }
                case CompressionType.RLE:
                    {
                        skTiffImageExportCompression = CompressionType2.RLE;
                        break;
                    }
                case CompressionType.None:
                    {
                        skTiffImageExportCompression = CompressionType2.None;
                        break;
                    }
            }

            // Reads Margins.Left and the other sides, so settings built with null margins throw a
            // NullReferenceException here.
            Margins7 margins = new Margins7(_settings.Margins.Left, _settings.Margins.Right, _settings.Margins.Top, _settings.Margins.Bottom);
            // With no default case in the switch below, any unlisted depth keeps CurrentForDevice.
            ColorMode skTiffImageExportSettingsDepth = ColorMode.CurrentForDevice;

            switch (_settings.Depth)
            {
                case ColorDepth.Default:
                    {
                        skTiffImageExportSettingsDepth = ColorMode.CurrentForDevice;
                        break;
                    }
                case ColorDepth.Format24bpp:
                    {
                        skTiffImageExportSettingsDepth = ColorMode.ProcColor;
                        // This sets a flag on the device's RenderingOptions, which stays set for
                        // every later render by this device.
                        this.RenderingOptions.ForceTwoColorImage = true;
                        break;
                    }
                case ColorDepth.Format1bpp:
                    {
                        skTiffImageExportSettingsDepth = ColorMode.Monochrome;
                        break;
                    }
                case ColorDepth.Format4bpp:
                    {
                        skTiffImageExportSettingsDepth = ColorMode.IndexedColor4bpp;
                        break;
                    }
                case ColorDepth.Format8bpp:
                    {
                        skTiffImageExportSettingsDepth = ColorMode.IndexedColor8bpp;
                        break;
                    }
            }

            // A plain numeric cast, so ShapeType and Orientation must keep matching underlying
            // values.
            var shape = (Orientation)_settings.Shape;

            // SkipBlankPages goes into the export options and is also checked page by page in
            // WritePages.
            var result = new ConversionOptions2(skTiffImageExportCompression, skTiffImageExportSettingsDepth, margins, _settings.SkipBlankPages, shape);

            result.SetZoom(_settings.Brightness);

            return result;
        }

        private PageRenderer11 CreateSkCanvasRenderer(Page page)
        {
            // The renderer gets its own copy of the resolution. The coordinate type comes from the
            // TIFF settings, not from a device property.
            PageRenderer11 renderer = new PageRenderer11(page, new Point(0, 0), this.Width, this.Height, new Resolution(this._resolution.X, this._resolution.Y), this.FormPresentationMode, this.RenderingOptions, _settings.CoordinateType);
            return renderer;
        }

        /// <summary>
        /// Page processing function
        /// </summary>
        /// <param name="page">Page to convert</param>
        /// <param name="output">Target for converting pages</param>
        public override void Process(Page page, Stream output)
        {
            // A null page throws before the writer opens, so nothing is written to output.
            if (page == null)
                throw new NullReferenceException(MessageLookup.GetString(1581157848));

            // Unlike WritePages, this path always adds the page, even when SkipBlankPages is set.
            var tiffImageExport = new TiffPageWriter(output, this.CreateSkSettings(), _resolution.X, _resolution.Y, _converter);
            // The writer keeps the page until it is disposed, so the bitmap is released after the
            // writer.
            Bitmap bitmap = null;
            try
            {
                try
                {
                    PageRenderer2 pageRenderer;
                    using (IPageContext2 context = this.CreateSkCanvasRenderer(page).Render(out pageRenderer))
                    {
                        bitmap = ((GraphicsRenderer2)context).CurrentImage().GetBitmap();
                        tiffImageExport.AddPage(bitmap);
                    }
                }
                finally
                {
                    tiffImageExport.Finish();
                }
            }
            finally
            {
                ((IDisposable)tiffImageExport).Dispose();
                if (bitmap != null)
                    bitmap.Dispose();
            }
        }

        /// <summary>
        /// Width in pixels
        /// </summary>
        public int Width => _width;

        /// <summary>
        /// Height in pixels
        /// </summary>
        public int Height => _height;
    }
}
