/// <summary>
/// Fluent path builder in which every method returns IPathBuilder6 for chaining: move, line,
/// quadratic and cubic curves with smooth forms, then parameterless close, fill, stroke, clip,
/// widen, simplify, transform, offset, reset, commit and finish; SmoothCubicTo takes one control
/// point where CubicTo takes two.
/// </summary>
internal interface IPathBuilder6 : IOptionsBuilder
{
    IPathBuilder6 QuadTo(double controlX, double controlY, double x, double y);

    IPathBuilder6 LineTo(double x, double y);

    IPathBuilder6 MoveTo(double x, double y);

    IPathBuilder6 CubicTo(double control1X, double control1Y, double control2X, double control2Y, double x, double y);

    IPathBuilder6 SmoothQuadTo(double controlX, double controlY, double x, double y);

    IPathBuilder6 SmoothCubicTo(double controlX, double controlY, double x, double y);

    IPathBuilder6 ClosePath();

    IPathBuilder6 FillPath();

    IPathBuilder6 FillAndStrokePath();

    IPathBuilder6 WidenPath();

    IPathBuilder6 SimplifyPath();

    IPathBuilder6 ResetPath();

    IPathBuilder6 CommitPath();

    IPathBuilder6 FinishPath();

    IPathBuilder6 TransformPath();

    IPathBuilder6 OffsetPath();

    IPathBuilder6 ClipPath();

    IPathBuilder6 StrokePath();
}
