/// <summary>
/// Adapts a paint style to ILayoutBox: the frame comes from the flags given at construction, two
/// paints are cached, and the remaining getters ask the style again on every call.
/// </summary>
internal sealed class BoundsProvider : ILayoutBox
{
    private IPaintStyle style;
    private DecorationFlags frame;
    private IPaint fillPaint,
        strokePaint;
    public BoundsProvider(DecorationFlags flags, IPaintStyle paintStyle, IResourceSession session)
    {
        frame = flags;
        style = paintStyle;
        // Both paints are resolved here, once, from the session; the session isn't kept, so
        // GetPaddingBox and GetContentBox always return these cached objects.
        fillPaint = style.SetFillPattern(session);
        strokePaint = style.SetStrokePattern(session);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public DecorationFlags GetFrame()
    {
        return frame;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public IPaint GetPaddingBox()
    {
        return fillPaint;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public IPaint GetContentBox()
    {
        return strokePaint;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public Quantity2 GetBorders()
    {
        // The getters from here on map to differently named style members: highlight color, fill
        // rule, stroke brush and opacity.
        return style.GetHighlightColor();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public FillRule3 GetFillRule()
    {
        return style.GetFillRule();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public FillRule3 GetPadding()
    {
        return style.GetStrokeBrush();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float GetZoom()
    {
        return style.GetOpacity();
    }
}
