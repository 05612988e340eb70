/// <summary>
/// Fluent path builder where every call returns an IPathBuilder, so calls chain. Geometry calls
/// take double coordinates: two for a point, four for a rectangle, ellipse or quadratic curve, and
/// six for a cubic curve. The color, width, dash and state calls take no arguments.
/// </summary>
internal interface IPathBuilder : IStyleFactory2
{
  IPathBuilder AddRectangle(double p0, double p1, double p2, double p3);

  IPathBuilder LineTo(double p0, double p1);

  IPathBuilder MoveTo(double p0, double p1);

  IPathBuilder AddCurve(
    double p0,
    double p1,
    double p2,
    double p3,
    double p4,
    double p5);

  IPathBuilder AddQuadCurve(double p0, double p1, double p2, double p3);

  IPathBuilder AddEllipse(double p0, double p1, double p2, double p3);

  IPathBuilder ClosePath();

  IPathBuilder StrokePath();

  IPathBuilder FillPath();

  IPathBuilder Clip();

  IPathBuilder BeginPath();

  IPathBuilder EndPath();

  IPathBuilder SetStrokeColor();

  IPathBuilder SetFillColor();

  IPathBuilder SetLineWidth();

  IPathBuilder SetDashPattern();

  IPathBuilder SaveState();

  IPathBuilder RestoreState();
}
