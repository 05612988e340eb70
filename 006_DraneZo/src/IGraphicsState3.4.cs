/*
 * Offers a disposable view of graphics state. It covers fill and stroke colours, the transform,
 * line and dash settings, flatness, rendering intent, text values such as spacing, scaling,
 * leading, rise and font, text and line matrices, clip path, soft mask, alpha values, blend mode,
 * three fonts and a resource map. Only the two pattern setters take input; each takes an
 * IStreamContext and returns an ISessionScope.
 */
using System;

internal interface IGraphicsState3 : System.IDisposable
{
    ColorRef GetFillColor();

    ColorRef GetStrokeColor();

    ISessionScope SetFillPattern(IStreamContext context);

    ISessionScope SetStrokePattern(IStreamContext context);

    IMatrix2 GetTransformMatrix();

    GraphicsValue GetLineWidth();

    GraphicsValue GetLineCap();

    /// <summary>
    /// Dash data is available both as a DashPattern here and as a plain float array through
    /// GetDashArray.
    /// </summary>
    DashPattern GetDashPattern();

    float GetFlatness();

    RenderingIntentValue GetRenderingIntent();

    GraphicsValue GetLineJoin();

    float[] GetDashArray();

    GraphicsValue GetMiterLimit();

    GraphicsValue GetCharSpacing();

    GraphicsValue GetWordSpacing();

    GraphicsValue GetHorizontalScaling();

    GraphicsValue GetLeading();

    GraphicsValue GetTextRise();

    GraphicsValue GetFontSize();

    GraphicsValue GetFontRef();

    GraphicsValue GetTextMatrix();

    GraphicsValue GetLineMatrix();

    GraphicsValue GetClipPath();

    ResultCode GetSoftMask();

    GraphicsValue GetTextKnockout();

    /// <summary>
    /// Three alpha values exist: a general one plus separate stroke and fill values, each a float.
    /// </summary>
    float GetAlpha();

    float GetStrokeAlpha();

    float GetFillAlpha();

    ResultCode GetBlendMode();

    /// <summary>
    /// The primary, secondary and symbol fonts all share the ElementKindFrw type.
    /// </summary>
    ElementKindFrw GetPrimaryFont();

    ElementKindFrw GetSecondaryFont();

    ElementKindFrw GetSymbolFont();

    ResultCode GetRenderHint();

    TextStateValue GetTextState();

    ResultCode GetOpacity();

    ResultCode GetBackdrop();

    ResultCode GetGroup();

    ResultCode GetShading();

    ResultCode GetExtent();

    ResourceMap GetResourceMap();
}
