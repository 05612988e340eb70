/// <summary>
/// Fluent path builder: every method returns an IGraphicsPathBuilder, so moves, lines, quadratic
/// and cubic curves, rectangles and closes chain into one expression before Fill or Stroke. CubicTo
/// takes four coordinates while BezierTo takes six, so the two are not interchangeable. Reverse,
/// Flatten, Clear, Copy, Bounds and the Translate, Scale, Rotate and Transform calls take no
/// arguments at all. The builder also extends INodeTree.
/// </summary>
internal interface IGraphicsPathBuilder : INodeTree
{
    IGraphicsPathBuilder CubicTo(double cx, double cy, double x, double y);

    IGraphicsPathBuilder LineTo(double x, double y);

    IGraphicsPathBuilder MoveTo(double x, double y);

    IGraphicsPathBuilder BezierTo(double x1, double y1, double x2, double y2, double x3, double y3);

    IGraphicsPathBuilder QuadTo(double cx, double cy, double x, double y);

    IGraphicsPathBuilder AddRect(double x, double y, double width, double height);

    IGraphicsPathBuilder ClosePath();

    IGraphicsPathBuilder Fill();

    IGraphicsPathBuilder Stroke();

    IGraphicsPathBuilder Reverse();

    IGraphicsPathBuilder Flatten();

    IGraphicsPathBuilder Clear();

    IGraphicsPathBuilder Copy();

    IGraphicsPathBuilder Translate();

    IGraphicsPathBuilder Scale();

    IGraphicsPathBuilder Rotate();

    IGraphicsPathBuilder Transform();

    IGraphicsPathBuilder Bounds();
}
