/// <summary>
/// Text renderer with a pen position, reset, font settings, line start and end calls, and drawing
/// into bounds or with a format.
/// </summary>
internal interface ITextRenderer2 {
    void MoveTo(float x, float y);
    void Reset();
    void SetFont(bow font, float size, System.Drawing.FontStyle style, string name);
    void BeginLine();
    void SetText(string text);
    void EndLine();
    void DrawText(System.Drawing.RectangleF bounds, Vertex origin, string text);
    void DrawString(aanz format, string text);
}
