/// <summary>
/// A fluent path builder: each step returns IPathBuilder8, so calls can be chained. Move and line
/// steps accept either point type. Curves and quads come in plain and Relative forms, while ArcTo
/// and HorizontalTo each take a single value.
/// </summary>
internal interface IPathBuilder8 : IMatrixBase2
{
    IPathBuilder8 MoveTo(IImageProcessor point);
    IPathBuilder8 LineTo(IImageProcessor point);
    IPathBuilder8 MoveToPoint(IEntityList point);
    IPathBuilder8 LineToPoint(IEntityList point);
    IPathBuilder8 CurveTo(double x, double y, double radius);
    IPathBuilder8 CurveToRelative(double x, double y, double radius);
    IPathBuilder8 ArcTo(double angle);
    IPathBuilder8 HorizontalTo(double x);
    IPathBuilder8 QuadTo(double x1, double y1, double x2, double y2);
    IPathBuilder8 QuadToRelative(double x1, double y1, double x2, double y2);
}
