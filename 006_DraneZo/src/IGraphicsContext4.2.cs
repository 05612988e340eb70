/*
 * Read-only view of 2D drawing state, exported to script member by member: paths, fill and stroke
 * styles, font, transform, and line, text and shadow settings. Most settings come back as
 * IStyleValue, while a few are plain floats or CSS operand types.
 */
using System;

[JSModuleExport(JSExportMode.Members)]
internal interface IGraphicsContext4 : IDisposable
{
    IPathState GetPath();

    IPathState GetClipPath();

    /// <summary>
    /// CreateEntry and LoadEntry both read from an IDataReader and both return an IDocumentEntry.
    /// </summary>
    IDocumentEntry CreateEntry(IDataReader reader);

    IDocumentEntry LoadEntry(IDataReader reader);

    IResettable GetStateStack();

    IStyleValue GetFillStyle();

    IStyleValue GetStrokeStyle();

    IFontDescriptor GetFont();

    /// <summary>
    /// Line width, shadow blur and the shadow offsets are plain floats, while the dash offset,
    /// global alpha and font size are CssValueOperand.
    /// </summary>
    float GetLineWidth();

    ITransformMatrix GetTransform();

    IStyleValue GetLineCap();

    /// <summary>
    /// Returns the dash pattern as a float array rather than a style value.
    /// </summary>
    float[] GetLineDash();

    IStyleValue GetLineJoin();

    IStyleValue GetTextAlign();

    IStyleValue GetTextBaseline();

    IStyleValue GetDirection();

    IStyleValue GetFontKerning();

    IStyleValue GetFontStretch();

    IStyleValue GetFontVariantCaps();

    IStyleValue GetTextRendering();

    IStyleValue GetImageSmoothingQuality();

    IStyleValue GetGlobalCompositeOperation();

    IStyleValue GetShadowColor();

    CssValueOperand GetLineDashOffset();

    IStyleValue GetFilter();

    float GetShadowBlur();

    float GetShadowOffsetX();

    float GetShadowOffsetY();

    CssValueOperand GetGlobalAlpha();

    VariableNode GetWordSpacing();

    VariableNode GetLetterSpacing();

    VariableNode GetMiterLimit();

    CssValueOperand GetFontSize();

    ISmoothingInfo GetImageSmoothing();

    CssValueOperand GetTextIndent();

    CssValueOperand GetLineHeight();

    CssValueOperand GetFontWeight();
}
