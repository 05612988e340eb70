/// <summary>
/// Output sink with positioning, font selection, a BeginText, ShowText and EndText trio, direct
/// DrawText and DrawImage calls, and Finish.
/// </summary>
internal interface IGraphicsWriter
{
    void MoveTo(float x, float y);
    void Finish();
    void SetFont(FontDescriptor font, float size, System.Drawing.FontStyle style, string name);
    void BeginText();
    void ShowText(string text);
    void EndText();
    void DrawText(System.Drawing.RectangleF bounds, ElementRef element, string text);
    void DrawImage(ImageData image, string name);
}
