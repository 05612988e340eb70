/// <summary>
/// Bundle of rendering state passed around as one object. Canvas, palette, scene and cache are
/// fixed by the constructor and have no setters. Layout, paint, bounds and scale are set later
/// through setters.
/// </summary>
internal sealed class RenderContext6
{
    private IChainable2 layout;
    private GraphicsPath2 paint;
    private IFontCatalog scene;
    private IProviderSource canvas;
    private System.Drawing.RectangleF bounds;
    private double scale;
    private ServiceLocator7 cache;
    private DataSource palette;

    /// <summary>
    /// Argument order differs from field order: a is the canvas, b the palette, c the scene and d
    /// the cache.
    /// </summary>
    public RenderContext6(IProviderSource a, DataSource b, IFontCatalog c, ServiceLocator7 d)
    {
        scene = c;
        cache = d;
        canvas = a;
        palette = b;
    }

    public IFontCatalog GetScene()
    {
        return scene;
    }

    public IProviderSource GetCanvas()
    {
        return canvas;
    }

    public DataSource GetPalette()
    {
        return palette;
    }

    public IChainable2 GetLayout()
    {
        return layout;
    }

    public void SetLayout(IChainable2 a)
    {
        layout = a;
    }

    /// <summary>
    /// Until their setters run, bounds is an empty RectangleF, scale is 0, and layout and paint are
    /// null.
    /// </summary>
    public System.Drawing.RectangleF GetBounds()
    {
        return bounds;
    }

    public void SetBounds(System.Drawing.RectangleF a)
    {
        bounds = a;
    }

    public double GetScale()
    {
        return scale;
    }

    public void SetScale(double a)
    {
        scale = a;
    }

    public GraphicsPath2 GetPaint()
    {
        return paint;
    }

    public void SetPaint(GraphicsPath2 a)
    {
        paint = a;
    }

    public ServiceLocator7 GetCache()
    {
        return cache;
    }
}
