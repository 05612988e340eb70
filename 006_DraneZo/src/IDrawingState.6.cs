/// <summary>
/// Current graphics settings kept as overload pairs. The parameterless method reads a value, and
/// the void method of the same name that takes one argument replaces it. Stroke, fill, text, dash,
/// transform and clip settings all follow this pattern. Metrics has no setter, and IntersectClip
/// takes a path next to the plain ClipPath setter.
/// </summary>
[ExtensionKind((ElementKind)2)]
internal interface IDrawingState
{
    global::System.Single LineWidth();

    void LineWidth(global::System.Single p0);

    global::System.Single MiterLimit();

    void MiterLimit(global::System.Single p0);

    global::System.Single FillOpacity();

    void FillOpacity(global::System.Single p0);

    /// <summary>
    /// Colour goes through System.Drawing.Color, while opacity, width and spacing values are
    /// Single.
    /// </summary>
    global::System.Drawing.Color StrokeColor();

    void StrokeColor(global::System.Drawing.Color p0);

    global::System.String FontName();

    void FontName(global::System.String p0);

    /// <summary>
    /// Cap style, join style and text mode are passed as raw Int16 values, not as an enum.
    /// </summary>
    global::System.Int16 CapStyle();

    void CapStyle(global::System.Int16 p0);

    global::System.Int16 JoinStyle();

    void JoinStyle(global::System.Int16 p0);

    global::System.Single FontSize();

    void FontSize(global::System.Single p0);

    global::System.Boolean Antialias();

    void Antialias(global::System.Boolean p0);

    global::System.Int16 TextMode();

    void TextMode(global::System.Int16 p0);

    global::System.Single CharSpacing();

    void CharSpacing(global::System.Single p0);

    global::System.String StyleName();

    void StyleName(global::System.String p0);

    global::System.Single WordSpacing();

    void WordSpacing(global::System.Single p0);

    global::IUsageHandle FillHandle();

    void FillHandle(global::IUsageHandle p0);

    global::IResourceStream ResourceStream();

    void ResourceStream(global::IResourceStream p0);

    global::System.Single HorizontalScale();

    void HorizontalScale(global::System.Single p0);

    global::qyk Transform();

    void Transform(global::qyk p0);

    global::box Box();

    void Box(global::box p0);

    global::System.Single TextRise();

    void TextRise(global::System.Single p0);

    /// <summary>
    /// The dash pattern is a float array, and DashPhase holds its Single offset separately.
    /// </summary>
    global::System.Single[] DashArray();

    void DashArray(global::System.Single[] p0);

    global::aet Pattern();

    void Pattern(global::aet p0);

    global::System.Single DashPhase();

    void DashPhase(global::System.Single p0);

    global::System.Single Flatness();

    void Flatness(global::System.Single p0);

    global::IUsageHandle StrokeHandle();

    void StrokeHandle(global::IUsageHandle p0);

    global::jho Metrics();

    /// <summary>
    /// The clip is an IGraphicsPath2; ClipPath replaces it outright, and IntersectClip takes a
    /// second path.
    /// </summary>
    global::IGraphicsPath2 ClipPath();

    void ClipPath(global::IGraphicsPath2 p0);

    void IntersectClip(global::IGraphicsPath2 p0);
}
