/*
 * Disposable graphics state. It covers brushes, transform, clip and path, line width, join, cap,
 * dash pattern and offset, miter limit and flatness, and a set of colors. It also holds CSS sizing
 * values such as width, opacity, minimum and maximum, with GetState returning the render state.
 */
using System;

internal interface IGraphicsContext5 : IDisposable
{
    cqs GetFillBrush();
    cqs GetStrokeBrush();
    /// <summary>
    /// CreatePen and CreateBrush return ITypedResource, which extends IDisposable, so each pen or
    /// brush created here needs its own disposal.
    /// </summary>
    ITypedResource CreatePen(IParserContext context);
    ITypedResource CreateBrush(IParserContext context);
    IMatrix2 GetTransform();
    wkc GetClip();
    wkc GetRegion();
    xie GetPath();
    float GetLineWidth();
    qdn GetLineJoin();
    wkc GetOrigin();
    float[] GetDashPattern();
    wkc GetFillColor();
    wkc GetStrokeColor();
    wkc GetShadowColor();
    wkc GetTextColor();
    wkc GetBackColor();
    wkc GetBorderColor();
    wkc GetHighlightColor();
    wkc GetGradientStart();
    wkc GetGradientEnd();
    wkc GetOverlayColor();
    wkc GetMaskColor();
    CssValue GetOpacity();
    wkc GetAnchor();
    float GetDashOffset();
    float GetMiterLimit();
    float GetFlatness();
    CssValue GetWidth();
    ema GetMinSize();
    ema GetMaxSize();
    ema GetSize();
    CssValue GetEnd();
    ResultList2 GetCap();
    CssValue GetMin();
    CssValue GetMax();
    CssValue GetStart();
    CssValue GetScale();
    CssValue GetSkew();
    IRenderState2 GetState();
}
