/// <summary>
/// Disposable accessor for graphics and text state, covering paint, line and dash parameters,
/// flatness, text spacing, scaling and matrices, the current transform, clip, alpha and smoothness
/// values, soft mask, blend and shading data, several rectangles, and resources. Only
/// ApplyTransform and ApplyClip take an argument, and each applies its part of the state to a
/// rendering session and returns the result. Every other member is a parameterless getter.
/// </summary>
internal interface IRenderContext4 : System.IDisposable
{
    DrawMode GetFillPaint();
    DrawMode GetStrokePaint();
    ITypedObject ApplyTransform(IRenderingSession session);
    ITypedObject ApplyClip(IRenderingSession session);
    IMatrix GetFont();
    CssCalcHelper GetLineWidth();
    CssCalcHelper GetMiterLimit();
    LineJoinType GetDashPattern();
    float GetDashPhase();
    LineCapType GetCompositeMode();
    CssCalcHelper GetFlatness();
    float[] GetDashArray();
    CssCalcHelper GetWordSpacing();
    CssCalcHelper GetHorizontalScaling();
    CssCalcHelper GetLeading();
    CssCalcHelper GetRise();
    CssCalcHelper GetTextRenderMode();
    CssCalcHelper GetCharSpacing();
    CssCalcHelper GetTextMatrix();
    CssCalcHelper GetTextLineMatrix();
    CssCalcHelper GetCtm();
    CssCalcHelper GetOrigin();
    CssCalcHelper GetEndPoint();
    CssValue GetClipRegion();
    CssCalcHelper GetCursor();
    float GetAlpha();
    float GetStrokeAlpha();
    float GetSmoothness();
    CssValue GetBounds();
    ElementKind47 GetFontInfo();
    ElementKind47 GetColorSpace();
    ElementKind47 GetPattern();
    CssValue GetSoftMask();
    ValueList GetBlendInfo();
    CssValue GetShading();
    CssValue GetImageRect();
    CssValue GetGroupRect();
    CssValue GetMaskRect();
    CssValue GetViewRect();
    aadz GetResources();
}
