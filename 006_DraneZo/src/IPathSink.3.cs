using System.Drawing;

internal interface IPathSink
{
    void MoveTo(float x, float y);
    void ClosePath();
    void AddCircle(float x, float y, float radius);
    void Fill();
    void Stroke();
    void SetLineWidth(float width);
    /// <summary>
    /// DrawText takes a width, while DrawTextSpan takes a link in its place.
    /// </summary>
    void DrawText(FontDescriptor font, string family, float size, FontStyle style, ElementRef color, float width, string text);
    void DrawTextSpan(FontDescriptor font, string family, float size, FontStyle style, ElementRef color, string link, string text);
    void DrawString(float x, float y, TextFormat format, string text);
}
