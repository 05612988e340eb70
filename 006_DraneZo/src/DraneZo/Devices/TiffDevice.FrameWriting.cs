/*
 * Renders PDF pages to bitmaps and writes them as frames of one TIFF stream, using the
 * compression, color depth, margins, shape and brightness from TiffSettings. The page-range
 * Process turns the range into a list of indexes. WriteFrames then rasterizes each page through
 * BuildFlow and hands the bitmap to a TiffFrameWriter, optionally dropping blank pages. Both
 * Process paths call BuildTargetBitmapDataParams first. That call builds the writer options and,
 * for 24 bpp, also sets a flag on the shared RenderingOptions before BuildFlow passes them to the
 * rasterizer.
 */
using System.Drawing;
namespace DraneZo.Devices;

public sealed partial class TiffDevice : DocumentDevice
{
    private Resolution resolution;
    private TiffSettings settings;
    /// <summary>
    /// Stays null for the constructors that take no converter, and is handed to TiffFrameWriter as
    /// it is.
    /// </summary>
    private IIndexBitmapConverter converter;
    /// <summary>
    /// Width and height stay 0 unless a size or page-size constructor sets them, and BuildFlow
    /// passes them straight to the rasterizer.
    /// </summary>
    private int width;
    private int height;
    private FormPresentationMode form_presentation_mode;
    /// <summary>
    /// One options object per device, shared by every call: BuildTargetBitmapDataParams may set its
    /// extra flag and BuildFlow hands it to each rasterizer, so a flag once set stays set for later
    /// conversions.
    /// </summary>
    private RenderingOptions renderingOptions = new RenderingOptions();
    
    public TiffDevice(Resolution resolution)
    {
        this.resolution = resolution;
        this.settings = new TiffSettings();
    }

    public TiffDevice(Resolution resolution, TiffSettings settings)
    {
        this.resolution = resolution;
        this.settings = settings;
    }

    public TiffDevice(Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
    {
        this.resolution = resolution;
        this.settings = settings;
        this.converter = converter;
    }

    public TiffDevice(TiffSettings settings)
    {
        // The constructors that take no Resolution default to 150 for both axes.
        this.resolution = new Resolution(150);
        this.settings = settings;
    }

    public TiffDevice(TiffSettings settings, IIndexBitmapConverter converter)
    {
        this.resolution = new Resolution(150);
        this.settings = settings;
        this.converter = converter;
    }
    
    public TiffDevice()
    {
        this.resolution = new Resolution(150);
        this.settings = new TiffSettings();
    }
    
    public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings)
    {
        this.width = width;
        this.height = height;
        this.resolution = resolution;
        this.settings = settings;
    }

    public TiffDevice(int width, int height, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
    {
        this.width = width;
        this.height = height;
        this.resolution = resolution;
        this.settings = settings;
        this.converter = converter;
    }

    public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings)
    {
        var width = pageSize.Width;
        var height = pageSize.Height;
        
        // Page-size units are converted at 72 per inch and rounded to whole pixels; for example
        // 612 by 792 at 150 dpi gives 150 × 612 / 72 = 1275 by 150 × 792 / 72 = 1650.
        this.width = (int) System.Math.Round(resolution.X * width / 72);
        this.height = (int)System.Math.Round(resolution.Y * height / 72);
        this.resolution = resolution;
        this.settings = settings;
    }

    public TiffDevice(PageSize pageSize, Resolution resolution, TiffSettings settings, IIndexBitmapConverter converter)
    {
        var width = pageSize.Width;
        var height = pageSize.Height;

        this.width = (int)System.Math.Round(resolution.X * width / 72);
        this.height = (int)System.Math.Round(resolution.Y * height / 72);
        this.resolution = resolution;
        this.settings = settings;
        this.converter = converter;
    }

    /// <summary>
    /// Gets the rendering options.
    /// </summary>
    /// <value>The rendering options.</value>
    public RenderingOptions RenderingOptions
    {
        get { return renderingOptions; }
        set { renderingOptions = value; }
    }

    /// <summary>
    /// Gets or sets the form presentation mode.
    /// </summary>
    /// <value>The form presentation mode.</value>
    public FormPresentationMode FormPresentationMode
    {
        get { return form_presentation_mode; }
        set { form_presentation_mode = value; }
    }

    /// <summary>
    /// Gets the settings.
    /// </summary>
    /// <value>The settings.</value>
    public TiffSettings Settings
    {
        get { return settings; }
    }

    /// <summary>
    /// Gets the resolution.
    /// </summary>
    /// <value>The resolution.</value>
    public Resolution Resolution
    {
        get { return resolution; }
    }

    /// <summary>
    /// Converts Page of PDF file to TIFF.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <param name="fromPage">From page.</param>
    /// <param name="toPage">To page.</param>
    /// <param name="output">Output.</param>
    public override void Process(Document document, int fromPage, int toPage, System.IO.Stream output)
    {
        if (document == null)
            throw new System.NullReferenceException(ResourceStrings.GetString(1336324346));
        // Stores the document on the device before any page is rendered.
        this.Document = document;
        // The index list is built in full from the inclusive range before rendering starts, and
        // pages are looked up in that order.
        this.WriteFrames(document, this.RecalculatePageIndeces(fromPage, toPage), output);
    }

    internal void WriteFrames(Document doc, System.Collections.Generic.IList<int> indexes, System.IO.Stream output)
    {
        var targetParams = BuildTargetBitmapDataParams();
        // The writer keeps the first frame it gets until it is flushed and disposed, so that
        // bitmap is released after the writer; every other bitmap is released once handled.
        Bitmap firstFrame = null;
        try
        {
        using var tiff = new TiffFrameWriter(output, targetParams, resolution.X, resolution.Y, converter);
        try
        {
            foreach (var ci in indexes)
            {
                Bitmap image = null;
                var page = doc.Pages[ci];
                // A null page writes no frame and the loop goes on with the next index.
                if (page == null)
                    continue;
                // The statistics from Flow feed the blank-page test below; the rendered result is
                // disposed at the end of each loop pass, after ToBitmap has produced the image.
                using var bitmapResult = BuildFlow(page).Flow(out var pageStats);
                image = bitmapResult.GetBitmap().ToBitmap();
                // A page is dropped only when SkipBlankPages is on and IsOneValue, with tolerance
                // 1e-5, reports true for the rendered image; otherwise it becomes the next frame.
                if(!settings.SkipBlankPages || !pageStats.GetGraphicsState().IsOneValue(1e-5d, image))
                {
                    tiff.SaveAsNextPage(image);
                    if (firstFrame == null)
                        firstFrame = image;
                }
                // Dropped blank pages are disposed here as well, even before any frame has been
                // written.
                if (image != firstFrame)
                    image.Dispose();
            }
        }
        finally
        {
            // Flushing in finally pushes out the frames written so far even if a later page
            // throws, and it runs before the using disposes the writer and before the outer
            // finally releases the first frame.
            tiff.Flush();
        }
        }
        finally
        {
            firstFrame?.Dispose();
        }
    }

    /// <summary>
    /// Expands an inclusive range into consecutive indexes, for example 2 and 4 give 2, 3, 4; when
    /// fromPage is greater than toPage the list is empty, so no frame is written but the writer is
    /// still created and flushed.
    /// </summary>
    private System.Collections.Generic.List<int> RecalculatePageIndeces(int fromPage, int toPage)
    {
        var arr = new System.Collections.Generic.List<int>();
        for (int i = fromPage; i <= toPage; i++)
        {
            arr.Add(i);
        }
        return arr;
    }

    private TiffWriterOptions BuildTargetBitmapDataParams()
    {
        CompressionType comprType = settings.Compression;
        TiffCompressionCode compression;
        switch (comprType)
        {
            case CompressionType.LZW:
                compression = TiffCompressionCode.Lzw;
                break;
            case CompressionType.CCITT4:
                compression = TiffCompressionCode.Ccitt4;
                break;
            case CompressionType.CCITT3:
                compression = TiffCompressionCode.Ccitt3;
                break;
            case CompressionType.RLE:
                compression = TiffCompressionCode.Rle;
                break;
            case CompressionType.None:
                compression = TiffCompressionCode.None;
                break;
            default:
                // A CompressionType outside these five cases stops the conversion before any
                // writer or stream output is created.
                throw new System.ArgumentOutOfRangeException();
        }
        var margins = new MarginValues(
            settings.Margins.Left,
            settings.Margins.Right,
            settings.Margins.Top,
            settings.Margins.Bottom);
        // Undefined also remains for any ColorDepth value not listed below, since that switch has
        // no default case.
        var depth = PixelFormatFlags.Undefined;

        switch (settings.Depth)
        {
            case ColorDepth.Default:
                depth = PixelFormatFlags.Undefined;
                break;
            case ColorDepth.Format24bpp:
                depth = PixelFormatFlags.Format24bppRgb;
                // This changes the device's shared RenderingOptions, which BuildFlow later passes
                // to the rasterizer; the flag reaches rendering because this method runs before
                // any page is rendered.
                RenderingOptions.SetExtraFlag(true);
                break;
            case ColorDepth.Format1bpp:
                depth = PixelFormatFlags.Format1bppIndexed;
                break;
            case ColorDepth.Format4bpp:
                depth = PixelFormatFlags.Format4bppIndexed;
                break;
            case ColorDepth.Format8bpp:
                depth = PixelFormatFlags.Format8bppIndexed;
                break;
        }
        // The ShapeType value is cast by its number, so the two enums have to keep matching
        // underlying values.
        ShapeFlags output_shape = (ShapeFlags)settings.Shape;
        var targetParams = new TiffWriterOptions(
            compression,
            depth,
            margins,
            settings.SkipBlankPages,
            output_shape);
        // Brightness comes from TiffSettings, 0.33 unless it was changed.
        targetParams.SetBrightness(settings.Brightness);
        return targetParams;
    }

    private PageRasterizer BuildFlow(DraneZo.Page page)
    {
        // A new Resolution with the same X and Y is built so the rasterizer gets its own object
        // rather than the device's settable one; the origin is fixed at 0, 0 and the coordinate
        // type comes from the settings.
        var encoding = new PageRasterizer(
            page,
            new Point(0, 0),
            Width,
            Height,
            new Resolution(resolution.X, resolution.Y),
            FormPresentationMode,
            RenderingOptions,
            settings.CoordinateType);
        return encoding;
    }

    /// <summary>
    /// Converts Page of PDF file to TIFF.
    /// </summary>
    /// <param name="page">The page.</param>
    /// <param name="output">Output.</param>
    public override void Process(DraneZo.Page page, System.IO.Stream output)
    {
        if (page == null)
            throw new System.NullReferenceException(ResourceStrings.GetString(1336324988));

        var targetParams = BuildTargetBitmapDataParams();
        // The writer keeps the frame until it is flushed and disposed, so the bitmap is released
        // after the writer.
        Bitmap image = null;
        try
        {
        using var tiff = new TiffFrameWriter(output, targetParams, resolution.X, resolution.Y, converter);
        try
        {
            // This path writes the page without the blank-page test, so SkipBlankPages has no
            // effect on a single page.
            using var bitmapResult = BuildFlow(page).Flow(out var pageStats);
            image = bitmapResult.GetBitmap().ToBitmap();
            tiff.SaveAsNextPage(image);
        }
        finally
        {
            // The frame is flushed even when saving throws, before the writer is disposed and the
            // bitmap released.
            tiff.Flush();
        }
        }
        finally
        {
            image?.Dispose();
        }
    }

    /// <summary>
    /// Gets the width of the result bitmap.
    /// </summary>
    /// <value>The width of the result bitmap.</value>
    public int Width
    {
        get { return width; }
    }

    /// <summary>
    /// Gets the height of the result bitmap.
    /// </summary>
    /// <value>The height of the result bitmap.</value>
    public int Height
    {
        get { return height; }
    }
} 
