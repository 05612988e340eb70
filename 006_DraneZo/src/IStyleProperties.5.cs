/*
 * Text and stroke style state as getter and setter pairs, covering font, spacing, color,
 * decoration, opacity, fill and stroke, dashes, alignment and transform, plus CreateSnapshot. Each
 * Set call replaces one property, while ApplyTransform is declared as a separate operation next to
 * SetTransform.
 */
using System.Drawing;

#pragma warning disable 1591

internal interface IStyleProperties
{
    float GetFontSize();

    void SetFontSize(float value);

    float GetLineHeight();

    void SetLineHeight(float value);

    float GetLetterSpacing();

    void SetLetterSpacing(float value);

    Color GetColor();

    void SetColor(Color value);

    string GetFontFamily();

    void SetFontFamily(string value);

    FontWeightValue GetFontWeight();

    void SetFontWeight(FontWeightValue value);

    FontStyleValue GetFontStyle();

    void SetFontStyle(FontStyleValue value);

    float GetWordSpacing();

    void SetWordSpacing(float value);

    bool IsUnderline();

    void SetUnderline(bool value);

    TextDecorationValue GetTextDecoration();

    void SetTextDecoration(TextDecorationValue value);

    float GetOpacity();

    void SetOpacity(float value);

    string GetLanguage();

    void SetLanguage(string value);

    float GetTextIndent();

    void SetTextIndent(float value);

    IHasType GetFill();

    void SetFill(IHasType value);

    IFontMetrics3 GetFontMetrics();

    void SetFontMetrics(IFontMetrics3 value);

    float GetScale();

    void SetScale(float value);

    TextAlignValue GetTextAlign();

    void SetTextAlign(TextAlignValue value);

    VerticalAlignValue GetVerticalAlign();

    void SetVerticalAlign(VerticalAlignValue value);

    float GetStrokeWidth();

    void SetStrokeWidth(float value);

    /// <summary>
    /// Dash pattern is an array, so a getter and a setter can share one array instance unless the
    /// implementation copies it.
    /// </summary>
    float[] GetDashPattern();

    void SetDashPattern(float[] value);

    DashStyleValue GetDashStyle();

    void SetDashStyle(DashStyleValue value);

    float GetDashOffset();

    void SetDashOffset(float value);

    float GetMiterLimit();

    void SetMiterLimit(float value);

    IHasType GetStroke();

    void SetStroke(IHasType value);

    /// <summary>
    /// Returns a StyleSnapshot, a separate type from this interface.
    /// </summary>
    StyleSnapshot CreateSnapshot();

    ITransformState GetTransform();

    void SetTransform(ITransformState value);

    /// <summary>
    /// Takes the same ITransformState type as SetTransform but is declared as a separate member.
    /// </summary>
    void ApplyTransform(ITransformState value);
}
