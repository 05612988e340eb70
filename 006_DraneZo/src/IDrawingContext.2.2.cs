/// <summary>
/// Path and drawing commands: move, curve with a radius, close, stroke and fill with a settable
/// line width. It also draws text with spacing given as a float or a string, and places a named
/// image at a point.
/// </summary>
internal interface IDrawingContext {
    void MoveTo(float x, float y);
    void ClosePath();
    void CurveTo(float x, float y, float radius);
    void Stroke();
    void Fill();
    void SetLineWidth(float width);
    void DrawText(FontHandle font, string text, float size, System.Drawing.FontStyle style, FillBrush brush, float spacing, string language);
    void DrawText(FontHandle font, string text, float size, System.Drawing.FontStyle style, FillBrush brush, string spacing, string language);
    void DrawImage(float x, float y, ImageData image, string name);
}
