/*
 * Read-only view of an element's computed style for drawing: colors, brushes, transform, font,
 * opacity, text decoration, dashes, box size, offsets, margins, paddings, border styles and layout
 * keywords such as display, position, float, visibility and overflow. It is disposable, so whoever
 * obtains one is responsible for disposing it.
 */
using System;

internal interface IGraphicsContext : IDisposable
{
    ColorValue     GetColor();
    ColorValue     GetBackgroundColor();
    /// <summary>
    /// The two brush factories are the only members here that take an argument, an IParserSession,
    /// and they return IBrushBase.
    /// </summary>
    IBrushBase     CreateFillBrush(IParserSession session);
    IBrushBase     CreateStrokeBrush(IParserSession session);
    AffineMatrix     GetTransform();
    /// <summary>
    /// Box measurements come back as ComputedValue, while stroke width, miter limit, font size and
    /// opacity come back as plain floats.
    /// </summary>
    ComputedValue   GetWidth();
    ComputedValue   GetHeight();
    FontInfo     GetFont();
    float     GetOpacity();
    TextDecoration   GetTextDecoration();
    ComputedValue   GetLineHeight();
    float [] GetDashArray();
    ComputedValue   GetTop();
    ComputedValue   GetRight();
    ComputedValue   GetLeft();
    ComputedValue   GetBottom();
    ComputedValue   GetMarginTop();
    ComputedValue   GetMarginRight();
    ComputedValue   GetMarginBottom();
    ComputedValue   GetMarginLeft();
    ComputedValue   GetPaddingTop();
    ComputedValue   GetPaddingRight();
    ComputedValue   GetPaddingBottom();
    CssValue   GetTextAlign();
    ComputedValue   GetPaddingLeft();
    float     GetStrokeWidth();
    float     GetMiterLimit();
    float     GetFontSize();
    CssValue   GetVerticalAlign();
    BorderStyleValue     GetBorderTopStyle();
    BorderStyleValue     GetBorderRightStyle();
    BorderStyleValue     GetBorderBottomStyle();
    CssValue   GetWhiteSpace();
    DisplayValue     GetDisplay();
    CssValue   GetPosition();
    CssValue     GetFloat();
    CssValue     GetClear();
    CssValue     GetVisibility();
    CssValue     GetTextTransform();
    OverflowValue     GetOverflow();
}
