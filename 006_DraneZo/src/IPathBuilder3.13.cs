/// <summary>
/// Builds a named path from moves, text, colored rectangles and images, bracketed by BeginPath,
/// ClosePath and EndPath calls.
/// </summary>
internal interface IPathBuilder3
{
    void MoveTo(float x, float y);
    void BeginPath();
    void AddText(IFontDescriptor2 font, float size, System.Drawing.FontStyle style, string text);
    void ClosePath();
    void SetName(string name);
    void EndPath();
    void AddRectangle(System.Drawing.RectangleF bounds, Color32 color, string name);
    void AddImage(ImageSource image, string name);
}
