/// <summary>
/// Float-coordinate surface with move and close, font setup, Save, named group begin and end, and
/// drawing of text boxes and aaeb items.
/// </summary>
internal interface IPathCanvas {
    void MoveTo(float x, float y);
    void ClosePath();
    void SetFont(fnj font, float size, System.Drawing.FontStyle style, string fontName);
    void Save();
    void BeginGroup(string name);
    void EndGroup();
    void DrawTextBox(System.Drawing.RectangleF bounds, ggo color, string text);
    void DrawItem(aaeb item, string name);
}
