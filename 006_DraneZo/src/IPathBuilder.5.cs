/// <summary>
/// Builds a path through chained calls: moves, lines, rectangles, ellipses, curves, arcs, rotation,
/// and quadratic and cubic segments each return an IPathBuilder, so the next step can follow.
/// </summary>
internal interface IPathBuilder : INodeFactory
{
    IPathBuilder MoveTo(IStateSet state);
    IPathBuilder LineTo(IStateSet state);
    IPathBuilder AddRect(INodeHost host);
    IPathBuilder AddEllipse(INodeHost host);
    IPathBuilder CurveTo(double x, double y, double z);
    IPathBuilder SmoothCurveTo(double x, double y, double z);
    IPathBuilder ArcTo(double value);
    IPathBuilder Rotate(double angle);
    IPathBuilder QuadTo(double x1, double y1, double x2, double y2);
    IPathBuilder CubicTo(double x1, double y1, double x2, double y2);
}
