/// <summary>
/// Cloneable shaper that produces a ShapeResult within bounds, optionally wrapping, and reports
/// whether it is empty.
/// </summary>
interface IShaper
{
    IShaper Clone();
    ShapeResult Shape(System.Drawing.RectangleF bounds, RequestInfo request, bool wrap);
    bool IsEmpty();
}
