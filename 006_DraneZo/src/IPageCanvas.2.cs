/// <summary>
/// Draws text in a box, paths and images, and exposes bounds and a drawing surface.
/// </summary>
internal interface IPageCanvas
{
    pyv GetBounds();
    void DrawText(ValueKind kind, double x, double y, string text, double width, double height);
    void DrawPath(IValueWriter path);
    void DrawImage(IShapeDrawer image);
    yml GetSurface();
}
