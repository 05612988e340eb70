/// <summary>
/// Fluent path and text operations on a document node: each method returns IPathOperations, so
/// calls chain through moves, lines, curves, closing, text placement and stroke and text settings.
/// </summary>
internal interface IPathOperations : IDocumentNode4
{
    IPathOperations Close();
    IPathOperations EndPath();
    IPathOperations AddLine(double x, double y);
    IPathOperations MoveTo(double x, double y);
    /// <summary>
    /// This AddLine overload takes no coordinates, unlike the one above.
    /// </summary>
    IPathOperations AddLine();
    IPathOperations CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);
    /// <summary>
    /// The AddText forms differ in what follows the position: an IndexKey, a library name with
    /// glyph scale, or a FontProgramRef, and some add horizontal scaling.
    /// </summary>
    IPathOperations AddText(string text, double x, double y, IndexKey state);
    IPathOperations AddText(string text, double x, double y);
    IPathOperations AddText(string text, double x, double y, IndexKey state, double hScalingFactor);
    /// <summary>
    /// Its parameter list matches the library-based AddText overload, so it needs a different name.
    /// </summary>
    IPathOperations AddTextWithFont(string text, double x, double y, string library, double glyphScale);
    IPathOperations AddText(string text, double x, double y, string library, double glyphScale);
    IPathOperations AddText(string text, double x, double y, FontProgramRef state, double hScalingFactor);
    IPathOperations SetLineWidth(double width);
    IPathOperations SetMiterLimit(double limit);
    IPathOperations SetFlatness(double flatness);
    IPathOperations SetDashOffset(double offset);
    IPathOperations SetFont(string name, double size);
    IPathOperations SetTextRendering(DraneZo.Text.TextRenderingMode mode);
    IPathOperations SetCharSpacing(double spacing);
}
