/*
 * Declares text and style contracts without bodies: font metrics and measurement, value setters,
 * font lookup, PDF string values, stream conversion, annotation writing and a style property set.
 * The metrics interface offers many getters but a single setter, so most of its values can only be
 * read through it. Behaviour and state belong to the implementers.
 */
using System.Collections.Generic;

internal interface ITextMetrics
{
    ITextStyleSource GetFontSettings();

    EffectStyle GetTextStyle();

    bool IsBold();

    bool IsItalic();

    TextAlignmentKind GetAlignment();

    float GetFontSize();

    string GetFontName();

    float GetLineSpacing();

    /// <summary>
    /// SetLineSpacing is the only setter in ITextMetrics; every other metric is read-only through
    /// this interface.
    /// </summary>
    void SetLineSpacing(float lineSpacing);

    float GetAscent();

    float GetDescent();

    float GetLeading();

    float GetCapHeight();

    float GetXHeight();

    float GetBaseline();

    float GetUnderlinePosition();

    float GetUnderlineThickness();

    float MeasureChar(char character);

    float MeasureString(string text);

    /// <summary>
    /// This overload measures a slice given by a start index and a length instead of the whole
    /// string.
    /// </summary>
    float MeasureString(string text, int start, int length);

    System.Drawing.SizeF MeasureSize(string text);

    /// <summary>
    /// Kerning takes two ushort codes rather than chars, unlike MeasureChar.
    /// </summary>
    float MeasureKerning(ushort left, ushort right);

    float MeasureAdvance(int index, char character);

    List<IStyleNode> LayoutRuns(List<IStyleNode> runs);
}

internal interface IValueSetter3
{
    void SetValue(string name, string value, IFormattedText text);

    void AppendValue(string name, string value, IFormattedText text);
}

internal interface IFontLookup
{
    FontEntry FindFont(string name);
}

internal interface IStringValue : IPdfObject
{
    string GetText();

    string GetRawValue();

    void SetText(string text);

    /// <summary>
    /// Redeclaring ToString makes it an interface member, yet the public object.ToString that every
    /// class inherits already satisfies it.
    /// </summary>
    string ToString();
}

internal interface IStreamConverter2
{
    ConversionResult Convert(ITextNode node, bool flag);

    ConversionResult Convert(ITextNode node, bool flag, ConversionOptions options);
}

internal interface IAnnotationWriter
{
    void WriteAnnotation(ShapeItem shape, char character, int index, DraneZo.Page page, AnnotationOptions options);

    IPdfDocumentState GetState();
}

/// <summary>
/// Each style property is a same-named method pair, a getter with no arguments and a setter that
/// takes the value, rather than a C# property.
/// </summary>
[JsAccess(JsExposureKind.Partial)]
internal interface IStyleProperties
{
    float Opacity();

    void Opacity(float opacity);

    float StrokeWidth();

    void StrokeWidth(float strokeWidth);

    float MiterLimit();

    void MiterLimit(float miterLimit);

    System.Drawing.Color FillColor();

    void FillColor(System.Drawing.Color fillColor);

    string FontFamily();

    void FontFamily(string fontFamily);

    short FontWeight();

    void FontWeight(short fontWeight);

    short FontStyle();

    void FontStyle(short fontStyle);

    float FontSize();

    void FontSize(float fontSize);

    bool IsVisible();

    void IsVisible(bool visible);

    short TextAlign();

    void TextAlign(short textAlign);

    float Spacing();

    void Spacing(float spacing);

    string Display();

    void Display(string display);

    float Padding();

    void Padding(float padding);

    IDisposableHandle Border();

    void Border(IDisposableHandle border);

    IFontInfo4 Background();

    void Background(IFontInfo4 background);

    float Margin();

    void Margin(float margin);

    EffectStyle Shadow();

    void Shadow(EffectStyle shadow);

    OutlineStyle Outline();

    void Outline(OutlineStyle outline);

    float LineHeight();

    void LineHeight(float lineHeight);

    float[] DashPattern();

    void DashPattern(float[] dashPattern);

    TransformMatrix Transform();

    void Transform(TransformMatrix transform);

    float Rotation();

    void Rotation(float rotation);

    float Scale();

    void Scale(float scale);

    IDisposableHandle Clip();

    void Clip(IDisposableHandle clip);

    /// <summary>
    /// Filter, stroke and fill break the pair pattern: GetFilter has no setter, stroke uses Get and
    /// Set names, and fill has only SetFill.
    /// </summary>
    FilterEffect GetFilter();

    IGraphicsMatrix GetStroke();

    void SetStroke(IGraphicsMatrix stroke);

    void SetFill(IGraphicsMatrix fill);
}
