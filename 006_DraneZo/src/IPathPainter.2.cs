/// <summary>
/// Painter with float-coordinate move, radius curve and close, stroke, fill and line width. Text is
/// drawn with an fnj font, name, size, style and ggo color, either within a width or by an
/// alignment string, and aaeb items are placed at a point.
/// </summary>
internal interface IPathPainter {
    void MoveTo(float x, float y);
    void ClosePath();
    void CurveTo(float x, float y, float radius);
    void Stroke();
    void Fill();
    void SetLineWidth(float width);
    void DrawText(fnj font, string fontName, float size, System.Drawing.FontStyle style, ggo color, float width, string text);
    void DrawTextAligned(fnj font, string fontName, float size, System.Drawing.FontStyle style, ggo color, string alignment, string text);
    void DrawItem(float x, float y, aaeb item, string name);
}
