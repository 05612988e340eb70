namespace DraneZo.Devices;

public abstract partial class ImageDevice : PageDevice
{
private bool cropPdf;
private readonly int left;
private readonly int top;
private readonly int rotation;
private System.Drawing.Rectangle rect;
private bool cropPage;
private VerticalAlignment verticalAlignment;
private HorizontalAlignment horizontalAlignment;
/// <summary>
/// These defaults apply to every public constructor; only the internal constructor sets leftTop and
/// scale.
/// </summary>
private readonly Point leftTop = new Point(0, 0);
private readonly float scale = 1f;
    /// <summary>
    /// Initializes a new instance of the <see cref="ImageDevice"/> class.
    /// </summary>
    public ImageDevice()
    {
        // The default is 150 dpi on both axes. Width and Height stay 0.
        Resolution = new Resolution(150);
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="ImageDevice"/> class.
    /// </summary>
    /// <param name="resolution">The resolution.</param>
    public ImageDevice(Resolution resolution)
    {
        Resolution = resolution;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="ImageDevice"/> class.
    /// </summary>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    /// <param name="resolution">The resolution.</param>
    public ImageDevice(int width, int height, Resolution resolution)
    {
        Width = width;
        Height = height;
        Resolution = resolution;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ImageDevice"/> class.
    /// </summary>
    /// <param name="pageSize">The page size.</param>
    /// <param name="resolution">The resolution.</param>
    public ImageDevice(PageSize pageSize, Resolution resolution)
    {
        var width = pageSize.Width;
        var height = pageSize.Height;
        
        // Page size is in points, 72 per inch, so pixels = dpi × points / 72. For example, 612
        // points at 150 dpi gives 1275 pixels.
        Width = (int)System.Math.Round(resolution.X * width / 72);
        Height = (int)System.Math.Round(resolution.Y * height / 72);
        Resolution = resolution;
    }

    /// <summary>
    /// Width and Height are not set here and stay 0. The left, top, rect, scale, rotation, crop and
    /// alignment values are read only by the Graphics overload of RenderPage.
    /// </summary>
    internal ImageDevice(Point leftTop, int left, int top, System.Drawing.Rectangle rect, float scale, Resolution res, int rotation, bool cropPDF, VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment, bool cropPage)
    {
        this.cropPdf = cropPDF;
        this.leftTop = leftTop;
        Resolution = res;
        this.scale = scale;
        this.left = left;
        this.top = top;
        this.rotation = rotation;
        this.rect = rect;
        this.cropPage = cropPage;
        this.verticalAlignment = verticalAlignment;
        this.horizontalAlignment = horizontalAlignment;
    }

    /// <summary>
    /// Gets or sets the coordinate type.
    /// </summary>
    /// <value>
    /// The coordinate type.
    /// </value>
    public PageCoordinateType CoordinateType { get; set; } = PageCoordinateType.CropBox;

    /// <summary>
    /// One instance per device, passed to every render, so changes apply to all later pages.
    /// </summary>
    public RenderingOptions RenderingOptions { get; set; } = new RenderingOptions();

    /// <summary>
    /// Gets or sets the form presentation mode.
    /// </summary>
    /// <value>
    /// The form presentation mode.
    /// </value>
    public FormPresentationMode FormPresentationMode { get; set; }

    /// <summary>
    /// Gets the resolution.
    /// </summary>
    /// <value>
    /// The resolution.
    /// </value>
    public Resolution Resolution { get; }

    /// <summary>
    /// Gets the width of the result bitmap.
    /// </summary>
    /// <value>
    /// The width of the result bitmap.
    /// </value>
    public int Width { get; }

    /// <summary>
    /// Gets the height of the result bitmap.
    /// </summary>
    /// <value></value>
    public int Height { get; }
    
    internal RenderedPage RenderPage(DraneZo.Page page)
    {
        // A null page throws NullReferenceException with the same message that TextDevice and
        // TiffDevice use.
        if (page == null)
            throw new System.NullReferenceException(ResourceStrings.GetString(1336324988));

        var encoding = new PageRasterizer(
                        page,
                        leftTop,
                        Width,
                        Height,
                        Resolution,
                        FormPresentationMode,
                        RenderingOptions,
                        CoordinateType);
        // Callers in these devices dispose the returned RenderedPage with using.
        return encoding.Flow();
    }

    internal RenderedPage RenderPage(DraneZo.Page page, System.Drawing.Graphics graphics)
    {
        if (page == null)
            throw new System.NullReferenceException(ResourceStrings.GetString(1336324988));

        var encoding = new PageRasterizer(
                        page,
                        leftTop,
                        Width,
                        Height,
                        left,
                        top,
                        rect,
                        scale,
                        Resolution,
                        rotation,
                        graphics,
                        cropPdf,
                        verticalAlignment,
                        horizontalAlignment,
                        cropPage,
                        FormPresentationMode,
                        RenderingOptions,
                        CoordinateType);
        return encoding.Flow();
    }

    /// <summary>
    /// The bitmap is taken inside the using block, before the rendered page is disposed. The caller
    /// owns the returned Bitmap.
    /// </summary>
    public System.Drawing.Bitmap GetBitmap(DraneZo.Page page)
    {
        using (var bitmapResult = RenderPage(page))
        {
            return bitmapResult.GetBitmap().ToBitmap();
        }
    }
} 
