/// <summary>
/// Path and text drawing contract: move, curve, close, stroke and fill paths, set the line width,
/// and draw font text or labels.
/// </summary>
internal interface IPathWriter
{
    void MoveTo(global::System.Single x, global::System.Single y);
    void ClosePath();
    /// <summary>
    /// CurveTo takes one point and a radius, not control points.
    /// </summary>
    void CurveTo(global::System.Single x, global::System.Single y, global::System.Single radius);
    void StrokePath();
    void FillPath();
    void SetLineWidth(global::System.Single width);
    /// <summary>
    /// The two font-text calls differ only in their sixth argument: a float spacing here, a string
    /// font name in the next.
    /// </summary>
    void DrawFontText(global::IFontDescriptor2 font, string text, float size, global::System.Drawing.FontStyle style, global::Color32 color, float spacing, string language);
    void DrawFontTextNamed(global::IFontDescriptor2 font, string text, float size, global::System.Drawing.FontStyle style, global::Color32 color, string fontName, string language);
    void DrawLabel(global::System.Single x, global::System.Single y, global::pfr format, string text);
}
