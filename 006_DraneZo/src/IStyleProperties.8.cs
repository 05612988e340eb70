/*
 * Internal-only set of drawing style properties, nearly all as getter and setter pairs. It covers
 * opacity, line width, scale, fill color, font name and weight, alignment, spacing and visibility.
 * It also covers offset, label, radius, shadow, stroke, angle, gradient, border, height, dashes,
 * pattern, margin, padding, effect, clip and transform matrix.
 */
using System.Drawing;

[ComponentVersion(AttributeTarget.Internal)]
internal interface IStyleProperties
{
    float GetOpacity();
    void SetOpacity(float value);
    float GetLineWidth();
    void SetLineWidth(float value);
    float GetScale();
    void SetScale(float value);
    Color GetFillColor();
    void SetFillColor(Color value);
    string GetFontName();
    void SetFontName(string value);
    /// <summary>
    /// Font weight, alignment and vertical alignment are shorts rather than enums, so any short
    /// value fits the signature.
    /// </summary>
    short GetFontWeight();
    void SetFontWeight(short value);
    short GetAlignment();
    void SetAlignment(short value);
    float GetSpacing();
    void SetSpacing(float value);
    bool GetIsVisible();
    void SetIsVisible(bool value);
    short GetVerticalAlignment();
    void SetVerticalAlignment(short value);
    float GetOffset();
    void SetOffset(float value);
    string GetLabel();
    void SetLabel(string value);
    float GetRadius();
    void SetRadius(float value);
    /// <summary>
    /// Shadow and effect share the IColorBase type.
    /// </summary>
    IColorBase GetShadow();
    void SetShadow(IColorBase value);
    IMediaSource GetStroke();
    void SetStroke(IMediaSource value);
    float GetAngle();
    void SetAngle(float value);
    IGradient GetGradient();
    void SetGradient(IGradient value);
    IBorder GetBorder();
    void SetBorder(IBorder value);
    float GetHeight();
    void SetHeight(float value);
    float[] GetDashes();
    void SetDashes(float[] value);
    IPatternStyle GetPattern();
    void SetPattern(IPatternStyle value);
    float GetMarginValue();
    void SetMarginValue(float value);
    float GetPaddingValue();
    void SetPaddingValue(float value);
    IColorBase GetEffect();
    void SetEffect(IColorBase value);
    /// <summary>
    /// The clip can only be read; no setter is declared for it.
    /// </summary>
    IClip GetClip();
    IGraphicsState4 GetMatrix();
    void SetMatrix(IGraphicsState4 value);
    /// <summary>
    /// ApplyMatrix is a separate call from SetMatrix, though both take the same IGraphicsState4
    /// argument.
    /// </summary>
    void ApplyMatrix(IGraphicsState4 value);
}
