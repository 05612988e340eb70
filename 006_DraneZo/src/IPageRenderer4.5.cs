/// <summary>
/// Rendering state contract that answers feature-support queries. It exposes font and image caches,
/// text, paint and graphics state, matrix and clip bounds, color space and line style, and stroke,
/// fill, soft mask, blend and transparency values. It also provides shading, pattern and XObject
/// tables and a style chain. It attaches to a render target and resolves services by runtime type.
/// </summary>
internal interface IPageRenderer4
{
    bool Supports(RenderFeature p0);
    FontCache GetFontCache();
    ImageCache GetImageCache();
    TextState GetTextState();
    GraphicsValue GetMatrix();
    GraphicsValue GetClipBounds();
    PaintState GetPaintState();
    ColorSpaceInfo GetColorSpace();
    LineStyle GetLineStyle();
    GraphicsState GetGraphicsState();
    GraphicsValue GetStrokeStyle();
    GraphicsValue GetFillStyle();
    ShadingTable GetShadingTable();
    PatternTable GetPatternTable();
    GraphicsValue GetSoftMask();
    GraphicsValue GetBlendMode();
    GraphicsValue GetTransparency();
    XObjectTable GetXObjectTable();
    IStyleChain GetStyleChain();
    void Attach(RenderTarget p0);
    ServiceEntry ResolveService(System.Type p0);
}
