using System;
using System.Collections.Generic;
using System.IO;
using SelneNo;
using BitDepth = DraneZo.Devices.ColorDepth;
using Compression = DraneZo.Devices.CompressionType;

namespace DraneZo.Devices;

/// <summary>
/// Represents instrument for PDF-document to Tiff-image conversion.
/// </summary>
public sealed partial class TiffDevice : DocumentDevice
{
    #region Fields

    private Resolution _resolution;
    private TiffSettings _settings;
    /// <summary>
    /// Stays null unless a converter constructor is used, and is passed to TiffBitmapWriter as it
    /// is.
    /// </summary>
    private IIndexBitmapConverter _converter;
    /// <summary>
    /// Width and height stay 0 unless a size or page-size constructor sets them; PageRenderer
    /// receives them unchanged.
    /// </summary>
    private int _width;
    private int _height;
    private FormPresentationMode _formPresentationMode;
    private RenderingOptions _renderingOptions = new RenderingOptions();
    #endregion
    #region Constructors

    /// <summary>
    /// Create instance of the <see cref="TiffDevice"/> class with specified <see cref="Resolution"/> and settings.
    /// </summary>
    /// <param name="resolution"><see cref="Resolution"/> for the output image.</param>
    public TiffDevice(Resolution resolution)
    {
        _resolution = resolution;
        _settings = new TiffSettings();
    }

    /// <summary>
    /// Creates instance of the <see cref="TiffDevice"/> class with specified <see cref="Resolution"/> and settings.
    /// </summary>
    /// <param name="resolution"><see cref="Resolution"/> for the output image.</param>
    /// <param name="settings">Settings for the output image.</param>
    public TiffDevice(Resolution resolution, TiffSettings settings)
    {
        _resolution = resolution;
        _settings = settings;
    }

    /// <summary>
    /// Creates instance of the <see cref="TiffDevice"/> class with specified <see cref="Resolution"/>, settings and image binarization converter.
    /// </summary>
    /// <param name="resolution"><see cref="Resolution"/> for the output image.</param>
    /// <param name="settings">Settings for the output image.</param>
    /// <param name="converter">Binarization converter.</param>
    public TiffDevice(Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
    {
        _resolution = resolution;
        _settings = settings;
        _converter = converter;
    }

    /// <summary>
    /// Create instance of the <see cref="TiffDevice"/> class with specified settings.
    /// </summary>
    /// <param name="settings">Settings for the output image.</param>
    public TiffDevice(TiffSettings settings)
    {
        // Default resolution is 150 dpi on both axes.
        _resolution = new Resolution(150);
        _settings = settings;
    }
    /// <summary>
    /// Creates instance of the <see cref="TiffDevice"/> class with specified settings and image binarization converter.
    /// </summary>
    /// <param name="settings">Settings for the output image.</param>
    /// <param name="converter">Binarization converter.</param>
    public TiffDevice(TiffSettings settings, IIndexBitmapConverter converter)
    {
        _resolution = new Resolution(150);
        _settings = settings;
        _converter = converter;
    }

    /// <summary>
    /// Create instance of the <see cref="TiffDevice"/> class with default <see cref="Resolution"/> and settings.
    /// </summary>
    public TiffDevice()
    {
        _resolution = new Resolution(150);
        _settings = new TiffSettings();
    }

    /// <summary>
    /// Create instance of the <see cref="TiffDevice"/> class with specified dimensions, settings and <see cref="Resolution"/>.
    /// </summary>
    /// <param name="width">Width of the output image.</param>
    /// <param name="height">Height of the output image.</param>
    /// <param name="resolution"><see cref="Resolution"/> for the output image.</param>
    /// <param name="settings">Settings for the output image.</param>
    public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings)
    {
        _width = width;
        _height = height;
        _resolution = resolution;
        _settings = settings;
    }

    /// <summary>
    /// Create instance of the <see cref="TiffDevice"/> class with specified dimensions, settings, image binarization converter and <see cref="Resolution"/>.
    /// </summary>
    /// <param name="width">Width of the output image.</param>
    /// <param name="height">Height of the output image.</param>
    /// <param name="resolution"><see cref="Resolution"/> for the output image.</param>
    /// <param name="settings">Settings for the output image.</param>
    /// <param name="converter">Binarization converter.</param>
    public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
    {
        _width = width;
        _height = height;
        _resolution = resolution;
        _settings = settings;
        _converter = converter;
    }

    /// <summary>
    /// Create instance of the <see cref="TiffDevice"/> class with specified dimensions, settings and <see cref="Resolution"/>.
    /// </summary>
    /// <param name="pageSize"><see cref="PageSize"/> of the page for conversion.</param>
    /// <param name="resolution"><see cref="Resolution"/> for the output image.</param>
    /// <param name="settings">Settings for the output image.</param>
    public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings)
    {
        var width = pageSize.Width;
        var height = pageSize.Height;
        // Page size in points is converted to pixels at 72 points per inch. For example, 842
        // points at 300 dpi gives 3508.
        _width = (int)Math.Round(resolution.X * width / 72);
        _height = (int)Math.Round(resolution.Y * height / 72);
        _resolution = resolution;
        _settings = settings;
    }
    /// <summary>
    /// Create instance of the <see cref="TiffDevice"/> class with specified dimensions, settings, image binarization converter and <see cref="Resolution"/>.
    /// </summary>
    /// <param name="pageSize"><see cref="PageSize"/> of the page for conversion.</param>
    /// <param name="resolution"><see cref="Resolution"/> for the output image.</param>
    /// <param name="settings">Settings for the output image.</param>
    /// <param name="converter">Binarization converter.</param>
    public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
    {
        var width = pageSize.Width;
        var height = pageSize.Height;
        _width = (int)Math.Round(resolution.X * width / 72);
        _height = (int)Math.Round(resolution.Y * height / 72);
        _resolution = resolution;
        _settings = settings;
        _converter = converter;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets configuration of the conversion.
    /// </summary>
    public RenderingOptions RenderingOptions { get => _renderingOptions; set => _renderingOptions = value; }
    /// <summary>
    /// Gets or sets form presentation mode.
    /// </summary>
    public FormPresentationMode FormPresentationMode { get => _formPresentationMode; set => _formPresentationMode = value; }

    /// <summary>
    /// Gets settings of the Tiff-image.
    /// </summary>
    public TiffSettings Settings => _settings;

    /// <summary>
    /// Gets <see cref="Resolution"/> of the image.
    /// </summary>
    public Resolution Resolution => _resolution;

    #endregion

    #region Methods

    /// <summary>
    /// Binarizes the input grayscale image using one bit depth.
    /// </summary>
    /// <param name="inputImageStream">Input grayscale image data stream.</param>
    /// <param name="outputImageStream">Output binarized image data stream.</param>
    /// <param name="threshold">Binarization threshold ranging from 0 to 1.</param>
    public void BinarizeBradley(Stream inputImageStream, Stream outputImageStream, double threshold)
    {
        // All arguments are checked before anything is loaded. The threshold range is inclusive,
        // so 0 and 1 are accepted and 1.01 throws PdfException.
        if (inputImageStream == null)
            throw new ArgumentNullException(StringTable2.GetString2(-1500131911));
        if (outputImageStream == null)
            throw new ArgumentNullException(StringTable2.GetString2(-1500131918));
        if (threshold < 0 || threshold > 1)
            throw new PdfException(StringTable2.GetString2(-1500131921));

        using var loadedImage = SelneNo.Image.Load(inputImageStream);
        var rasterImage = loadedImage as RasterImage;
        if (rasterImage == null)
            throw new PdfException("Input image is not a raster image!");
        {
            // Prepare runs before binarization, so the threshold applies to the prepared pixels.
            ImageCleanup.Prepare(rasterImage);
            rasterImage.BinarizeBradley(threshold);
            rasterImage.Save(outputImageStream);
        }
    }

    /// <summary>
    /// Converts part of the PDF document to  Tiff-image.
    /// </summary>
    /// <param name="document">PDF-document for conversion.</param>
    /// <param name="fromPage">First page for conversion.</param>
    /// <param name="toPage">Last page for conversion.</param>
    /// <param name="output">Stream that receives Tiff-image.</param>
    public override void Process(Document document, int fromPage, int toPage, Stream output)
    {
        // The Document property is assigned only after the null check passes.
        if (document == null)
            throw new NullReferenceException(StringTable2.GetString2(-1500131982));
        Document = document;

        // The range is inclusive, so 2 to 4 gives [2, 3, 4]. The numbers are used directly as
        // indexes into document.Pages.
        WritePages(document, CreatePageRange(fromPage, toPage), output);
    }

    internal void WritePages(Document document, IList<int> pages, Stream output)
    {
        // Options must be built before any page is rendered, because a 24bpp depth turns on
        // annotations in RenderingOptions, which PageRenderer reads.
        var imageOptions = CreateTiffOptions();
        // The writer keeps the first frame it gets until it is disposed, so that bitmap and the
        // kept last page are released after the writer; every other bitmap is released once
        // handled.
        System.Drawing.Bitmap firstFrame = null;
        try
        {
        using (var writer = new TiffBitmapWriter(output, imageOptions, this._resolution.X, this._resolution.Y, _converter))
        {
            try
            {
                // An empty range makes this lookup throw ArgumentOutOfRangeException; Flush in
                // finally still runs first.
                var lastPageNumber = pages[pages.Count - 1];
                // Search last not blank page
                if (_settings.SkipBlankPages)
                {
                    // Renders pages from the end until one is not blank and keeps that bitmap in
                    // _blankImage, so the final frame is rendered only once.
                    lastPageNumber = GetLastNotBlankPage(document, pages);
                }

                // Iterate by pages
                foreach (var pageNumber in pages)
                {
                    var lastPage = pageNumber == lastPageNumber;

                    // The stored bitmap becomes the final frame, and the method returns, so blank
                    // pages after it are never visited. Flush still runs in finally.
                    if (_settings.SkipBlankPages && lastPage && _blankImage != null)
                    {
                        writer.WriteFrame(_blankImage, true);
                        return;
                    }
                    var page = document.Pages[pageNumber];
                    // A null page is skipped and produces no frame.
                    if (page != null)
                    {
                        using (var pageImage = GetConverter(page).Render(out var contentState))
                        {
                            var bitmap = pageImage.GetPathState().GetBitmap();
                            // Uses the same 1e-05 tolerance as GetLastNotBlankPage, so both steps
                            // agree on which pages count as blank.
                            if (!_settings.SkipBlankPages || !contentState.GetBlankChecker().IsBlank(1e-05, bitmap))
                            {
                                writer.WriteFrame(bitmap, lastPage);
                                if (firstFrame == null)
                                    firstFrame = bitmap;
                            }
                            if (bitmap != firstFrame)
                                bitmap.Dispose();
                        }
                    }
                }
            }
            finally
            {
                // Runs even when rendering throws, so frames already written reach the output.
                writer.Flush();
            }
        }
        }
        finally
        {
            firstFrame?.Dispose();
            _blankImage?.Dispose();
            _blankImage = null;
        }
    }

    /// <summary>
    /// Builds an inclusive list of page numbers; it is empty when fromPage is greater than toPage.
    /// </summary>
    private List<int> CreatePageRange(int fromPage, int toPage)
    {
        var pages = new List<int>();

        for (var i = fromPage; i <= toPage; ++i)
        {
            pages.Add(i);
        }

        return pages;
    }

    // Create tiff options
    private ConverterOptions CreateTiffOptions()
    {
        // Each CompressionType value maps to exactly one writer compression. Any other value
        // throws ArgumentOutOfRangeException.
        CompressionType2 compression;
        switch (_settings.Compression)
        {
            case Compression.LZW:
                compression = CompressionType2.Lzw;
                break;
            case Compression.CCITT4:
                compression = CompressionType2.Ccitt4;
                break;
            case Compression.CCITT3:
                compression = CompressionType2.Ccitt3;
                break;
            case Compression.RLE:
                compression = CompressionType2.Rle;
                break;
            case Compression.None:
                compression = CompressionType2.None;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        var margins = new Margins2(_settings.Margins.Left, _settings.Margins.Right, _settings.Margins.Top, _settings.Margins.Bottom);
        // Undefined covers Default and also any depth value not listed below, since the switch has
        // no default branch.
        PixelFormatCode bitDepth = PixelFormatCode.Undefined;
        
        switch (_settings.Depth)
        {
            case BitDepth.Default:
                bitDepth = PixelFormatCode.Undefined;
                break;
            case BitDepth.Format24bpp:
                bitDepth = PixelFormatCode.Format24bppRgb;
                // This also changes the device's RenderingOptions object, and the change remains
                // for later calls and for anyone sharing that object.
                this.RenderingOptions.SetApplyAnnotations(true);
                break;
            case BitDepth.Format1bpp:
                bitDepth = PixelFormatCode.Format1bppIndexed;
                break;
            case BitDepth.Format4bpp:
                bitDepth = PixelFormatCode.Format4bppIndexed;
                break;
            case BitDepth.Format8bpp:
                bitDepth = PixelFormatCode.Format8bppIndexed;
                break;
        }
        // The cast is by numeric value, so ShapeType and RotationMode must keep matching
        // underlying values.
        var shape = (RotationMode)_settings.Shape;
        var opt = new ConverterOptions(compression, bitDepth, margins, _settings.SkipBlankPages, shape);

        // Brightness defaults to 0.33 in TiffSettings.
        opt.SetBrightness(_settings.Brightness);
        
        return opt;
    }

    // Create page renderer from PDF page
    private PageRenderer GetConverter(Page page)
    {
        // A new Resolution copy is made for each page. The origin is always (0, 0), and the
        // coordinate type comes from TiffSettings, not from a device property.
        return new PageRenderer(page, new Point(0, 0), Width, Height,
            new Resolution(_resolution.X, _resolution.Y), this.FormPresentationMode, this.RenderingOptions, _settings.CoordinateType);
    }

    /// <summary>
    /// Converts page to Tiff-image.
    /// </summary>
    /// <param name="page">PDF-document page for conversion.</param>
    /// <param name="output">Stream that receives Tiff-image.</param>
    public override void Process(Page page, Stream output)
    {
        // Writes one frame marked as last. No blank check is made here, so the page is always
        // written.
        if (page == null)
            throw new NullReferenceException(StringTable2.GetString2(-1500131856));
        var imageOptions = CreateTiffOptions();
        // The writer keeps the frame until it is disposed, so the bitmap is released after the
        // writer.
        System.Drawing.Bitmap bitmap = null;
        try
        {
        using (var writer = new TiffBitmapWriter(output, imageOptions, this._resolution.X, this._resolution.Y, _converter))
        {
            try
            {
                using (var image = GetConverter(page).Render(out _))
                {
                    bitmap = image.GetPathState().GetBitmap();
                    writer.WriteFrame(bitmap, true);
                }
            }
            finally
            {
                writer.Flush();
            }
        }
        }
        finally
        {
            bitmap?.Dispose();
        }
    }
    
    /// <summary>
    /// Scans backwards and renders pages until one is not blank, so up to pages.Count renders
    /// happen before writing starts.
    /// </summary>
    private int GetLastNotBlankPage(Document document, IList<int> pages)
    {
        for (int i = pages.Count - 1; i >= 0; --i)
        {
            var pageIndex = pages[i];
            using (var image = GetConverter(document.Pages[pageIndex]).Render(out var contentState))
            {
                var bitmap = image.GetPathState().GetBitmap();
                {
                    if (!contentState.GetBlankChecker().IsBlank(1e-05, bitmap))
                    {
                        _blankImage = bitmap;
                        return pageIndex;
                    }
                    bitmap.Dispose();
                }
            }
        }

        // Reached only when every listed page renders blank; _blankImage is not assigned in that
        // case.
        return 1;
    }

    /// <summary>
    /// Gets width of the output image.
    /// </summary>
    public int Width => _width;

    /// <summary>
    /// Gets height of the output image.
    /// </summary>
    public int Height => _height;

    #endregion
}
