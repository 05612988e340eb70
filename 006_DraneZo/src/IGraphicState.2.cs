/*
 * Contract for a graphics state that is cloneable, disposable and an event source. It has
 * read-only access to a foreground value plus get/set pairs for the clip path, blend mode,
 * opacity, dash array, line widths and limits, stroke style, text state, fonts, spacing, text
 * matrix and knockout. Reset takes no arguments. Because ICloneable.Clone returns object, callers
 * must cast a clone back to this type.
 */
using System;

internal interface IGraphicState : IClonableResource, IEventSource2, ICloneable, IDisposable
{
    /// <summary>
    /// GetForeColor has no setter, unlike most accessors here.
    /// </summary>
    IMatrix GetForeColor();
    ClipPathObject GetClipPath();
    void SetClipPath(ClipPathObject clipPath);
    BlendMode GetBlendMode();
    void SetBlendMode(BlendMode blendMode);
    /// <summary>
    /// Opacity is a double, while the line measures below are floats.
    /// </summary>
    double GetOpacity();
    void SetOpacity(double opacity);
    LineCapStyle GetSoftMask();
    void SetSoftMask(LineCapStyle softMask);
    LineJoinStyle GetTransferFunction();
    void SetTransferFunction(LineJoinStyle transferFunction);
    float[] GetDashArray();
    void SetDashArray(float[] dashArray);
    float GetLineWidth();
    void SetLineWidth(float lineWidth);
    float GetMiterLimit();
    void SetMiterLimit(float miterLimit);
    float GetFlatness();
    void SetFlatness(float flatness);
    float GetSmoothness();
    void SetSmoothness(float smoothness);
    IComposable GetStrokeStyle();
    void SetStrokeStyle(IComposable strokeStyle);
    IGraphicsContext2 GetTextState();
    void SetTextState(IGraphicsContext2 textState);
    /// <summary>
    /// Two separate accessor pairs share the FontResource type, so callers must pick the pair by
    /// name.
    /// </summary>
    FontResource GetFontRef();
    void SetFontRef(FontResource font);
    FontResource GetFontResource();
    void SetFontResource(FontResource font);
    IImageProcessor GetCharSpacing();
    void SetCharSpacing(IImageProcessor spacing);
    IImageProcessor GetWordSpacing();
    void SetWordSpacing(IImageProcessor spacing);
    IValidatable GetTextMatrix();
    void SetTextMatrix(IValidatable matrix);
    bool GetKnockout();
    void SetKnockout(bool knockout);
    void Reset();
}
