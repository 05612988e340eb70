/// <summary>
/// Draws onto an ihl target either with a float width or with a GraphicsPath2.
/// </summary>
internal interface IDrawer {
    void DrawWithWidth(ihl target, float width);
    void DrawWithStyle(ihl target, GraphicsPath2 path);
}
