/// <summary>
/// Text drawing contract covering page size, beginning a page, and choosing a font by aaob font,
/// size, style and name. It draws lines through BeginText, ShowLine and EndText, and also draws
/// boxed text and text runs.
/// </summary>
internal interface IPdfGraphics
{
    void SetSize(float width, float height);
    void BeginPage();
    void SetFont(aaob font, float size, System.Drawing.FontStyle style, string name);
    void BeginText();
    void ShowLine(string text);
    void EndText();
    void DrawTextBox(System.Drawing.RectangleF bounds, qho format, string text);
    void DrawTextRun(twk run, string text);
}
