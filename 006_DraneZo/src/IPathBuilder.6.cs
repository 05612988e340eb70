/// <summary>
/// Fluent path builder in which every method returns IPathBuilder, so calls can be chained. It
/// covers moves, lines, Bezier, quadratic and cubic curves, arcs, closing, fill, stroke, clip, save
/// and restore. Rotate, Translate, ScaleBy and Transform take no arguments here.
/// </summary>
internal interface IPathBuilder : IServiceHub
{
    IPathBuilder AddBezier(double p0, double p1, double p2, double p3);
    IPathBuilder LineTo(double p0, double p1);
    IPathBuilder MoveTo(double p0, double p1);
    IPathBuilder AddCubicCurve(double p0, double p1, double p2, double p3, double p4, double p5);
    IPathBuilder AddQuadraticCurve(double p0, double p1, double p2, double p3);
    IPathBuilder AddArcTo(double p0, double p1, double p2, double p3);
    IPathBuilder ClosePath();
    IPathBuilder BeginPath();
    IPathBuilder Fill();
    IPathBuilder Stroke();
    IPathBuilder Clip();
    IPathBuilder Save();
    IPathBuilder Restore();
    IPathBuilder Rotate();
    IPathBuilder Translate();
    IPathBuilder ScaleBy();
    IPathBuilder Transform();
    IPathBuilder ResetTransform();
}
