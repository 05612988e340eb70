using System;
using System.Drawing;

namespace DraneZo.Devices;

/// <summary>
/// Represents instruments for PDF-document to Raster-image files conversion.
/// </summary>
public abstract class ImageDevice : PageDevice
{
    #region Fields

    private readonly int _width;
    private readonly int _height;
    private bool _fitWidth;
    private readonly Resolution _resolution;
    private readonly int _bmpPixWidth;
    private readonly int _bmpPixHeight;
    private readonly int _rotate;
    private System.Drawing.Rectangle _cropBox;
    private bool _allowDistortions;
    private VerticalAlignment _valign;
    private HorizontalAlignment _halign;
    private FormPresentationMode _formPresentationMode;
    /// <summary>
    /// Origin and a zoom of 1 apply to every constructor except the internal one, which overrides
    /// both.
    /// </summary>
    private readonly Point _location = new Point(0d, 0d);
    private readonly float _startZoom = 1f;
    private RenderingOptions _renderingOptions = new RenderingOptions();
    /// <summary>
    /// CropBox is the default, the same as the default in TiffSettings.
    /// </summary>
    private PageCoordinateType _coordinateType = PageCoordinateType.CropBox;

    #endregion

    #region Constructors

    /// <summary>
    /// Create instance of the <see cref="ImageDevice"/> class with default <see cref="Resolution"/>.
    /// </summary>
    public ImageDevice()
    {
        // Default is 150 dpi on both axes. Width and Height stay 0 with this constructor.
        _resolution = new Resolution(150);
    }

    /// <summary>
    /// Create instance of the <see cref="ImageDevice"/> class with specified <see cref="Resolution"/> class.
    /// </summary>
    /// <param name="resolution"><see cref="Resolution"/> for the output image.</param>
    public ImageDevice(Resolution resolution)
    {
        _resolution = resolution;
    }

    /// <summary>
    /// Create instance of the <see cref="ImageDevice"/> class with specified dimensions and <see cref="Resolution"/>.
    /// </summary>
    /// <param name="width">Width of the output image.</param>
    /// <param name="height">Height of the output image.</param>
    /// <param name="resolution"><see cref="Resolution"/> for the output image.</param>
    public ImageDevice(int width, int height, Resolution resolution)
    {
        _width = width;
        _height = height;
        _resolution = resolution;
    }

    /// <summary>
    /// Calculates dimensions of the output image according to specified <see cref="PageSize"/> and <see cref="Resolution"/>.
    /// </summary>
    /// <param name="pageSize"><see cref="PageSize"/> of the page for conversion.</param>
    /// <param name="resolution"><see cref="Resolution"/> for the output image.</param>
    public ImageDevice(PageSize pageSize, Resolution resolution)
    {
        var width = pageSize.Width;
        var height = pageSize.Height;
        // Page size is in points, 72 per inch, so pixels = dpi × points / 72. For example, 612
        // points at 150 dpi gives 1275 pixels.
        _width = (int)Math.Round(resolution.X * width / 72);
        _height = (int)Math.Round(resolution.Y * height / 72);
        _resolution = resolution;
    }

    /// <summary>
    /// Create instance of the <see cref="ImageDevice"/> class with specified dimensions and <see cref="Resolution"/>.
    /// </summary>
    /// <param name="resolution"><see cref="Resolution"/> for the output image.</param>
    internal ImageDevice(Point baseLocation, int bmpPixWidth, int bmpPixHeight, System.Drawing.Rectangle cropBox, float startZoom,
        Resolution resolution, int rotate, bool fitWidth, VerticalAlignment valign,
        HorizontalAlignment halign, bool allowDistortions)
    {
        // This constructor leaves _width and _height at 0.
        _fitWidth = fitWidth;
        _location = baseLocation;
        _resolution = resolution;
        _startZoom = startZoom;
        _bmpPixWidth = bmpPixWidth;
        _bmpPixHeight = bmpPixHeight;
        _rotate = rotate;
        _cropBox = cropBox;
        _allowDistortions = allowDistortions;
        _valign = valign;
        _halign = halign;
    }

    #endregion

    #region Инкапсуляция полей

    /// <summary> Gets or sets type of the page coordinates. </summary>
    public PageCoordinateType CoordinateType { get => _coordinateType; set => _coordinateType = value; }

    /// <summary>
    /// Gets or sets configuratin of the conversion.
    /// </summary>
    public RenderingOptions RenderingOptions { get => _renderingOptions; set => _renderingOptions = value; }
    
    /// <summary>
    /// Gets or sets form presentation mode.
    /// </summary>
    public FormPresentationMode FormPresentationMode { get => _formPresentationMode; set => _formPresentationMode = value; }

    /// <summary>
    /// Gets <see cref="Resolution"/> of the image.
    /// </summary>
    public Resolution Resolution => _resolution;

    /// <summary>
    /// Gets width of the output image.
    /// </summary>
    public int Width => _width;

    /// <summary>
    /// Gets height of the output image.
    /// </summary>
    public int Height => _height;

    #endregion

    #region Методы

    /// <summary>
    /// Renders a page with the device's size, resolution, form mode, options and coordinate type. A
    /// null page throws NullReferenceException. The subclasses shown dispose the returned result
    /// with using.
    /// </summary>
    internal IGraphicsWriter CreateRenderResult(Page page)
    {
        if (page == null)
            throw new NullReferenceException(StringTable2.GetString2(-1500131856));
            
        var converter = new PageRenderer(page, _location, Width, Height, Resolution, FormPresentationMode, RenderingOptions,
            _coordinateType);
        return converter.Render();
    }

    /// <summary>
    /// Draws into the given Graphics and also passes the bitmap size, crop box, zoom, rotation,
    /// fit, alignment and distortion flags. Only the internal constructor sets these; with the
    /// other constructors they keep their zero or default values.
    /// </summary>
    internal IGraphicsWriter CreateRenderResult(Page page, Graphics graphics)
    {
        if (page == null)
            throw new NullReferenceException(StringTable2.GetString2(-1500131856));
            
        var converter = new PageRenderer(page, _location, Width, Height, _bmpPixWidth, _bmpPixHeight,
            _cropBox, _startZoom, Resolution, _rotate, graphics, _fitWidth, _valign, _halign, _allowDistortions,
            FormPresentationMode, RenderingOptions, _coordinateType);
        return converter.Render();
    }

    #endregion
    
}
