/// <summary>
/// Text drawing surface with positioning, begin and end, font selection, shown and bounded text,
/// images, and a flush.
/// </summary>
internal interface ITextSurface
{
    void MoveTo(float x, float y);
    void Begin();
    void SetFont(FontHandle font, float size, System.Drawing.FontStyle fontStyle, string fontName);
    void End();
    void ShowText(string text);
    void Flush();
    void DrawText(System.Drawing.RectangleF bounds, ConvertedValue value, string text);
    void DrawImage(xgc image, string name);
}
