/// <summary>
/// Output target that moves a float position, draws text with a dya font, size and style, brackets
/// groups, sets links, and records hot spots and annotations.
/// </summary>
internal interface IPlotter
{
    void MoveTo(float x, float y);
    void PopLayer();
    void DrawText(dya font, float size, System.Drawing.FontStyle style, string text);
    void BeginGroup();
    void SetLink(string url);
    void EndGroup();
    void AddHotSpot(System.Drawing.RectangleF rect, xbh hotSpot, string alt);
    void AddAnnotation(hxs annotation, string text);
}
