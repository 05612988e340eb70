/// <summary>
/// Fluent path-building contract: every method returns IPathBuilder3, so calls chain; moves and
/// lines take an EntryCursor, curves take point lists or coordinates, and there are absolute and
/// relative arcs, rotation and scaling.
/// </summary>
internal interface IPathBuilder3 : IServiceHub
{
    IPathBuilder3 MoveTo(EntryCursor point);
    IPathBuilder3 LineTo(EntryCursor point);
    IPathBuilder3 CurveTo(IListHolder points);
    IPathBuilder3 QuadTo(IListHolder points);
    IPathBuilder3 ArcTo(double x, double y, double radius);
    IPathBuilder3 ArcToRelative(double x, double y, double radius);
    IPathBuilder3 RotateBy(double angle);
    IPathBuilder3 ScaleBy(double factor);
    IPathBuilder3 CubicTo(double x1, double y1, double x2, double y2);
    IPathBuilder3 QuadraticTo(double x1, double y1, double x2, double y2);
}
