/// <summary>
/// Fluent path builder in which every call returns the builder, so calls can be chained. Move,
/// line, curve, quadratic, cubic and arc calls add path segments, close and reset finish or clear
/// the path, and stroke and fill paint it. Transform, translate, scale and rotate take no arguments
/// here.
/// </summary>
internal interface IGeometryBuilder : IDocumentBuilder
{
    IGeometryBuilder AddCurve(double x1, double y1, double x2, double y2);
    IGeometryBuilder LineTo(double x, double y);
    IGeometryBuilder MoveTo(double x, double y);
    IGeometryBuilder CubicTo(double x1, double y1, double x2, double y2, double x3, double y3);
    IGeometryBuilder QuadTo(double x1, double y1, double x2, double y2);
    IGeometryBuilder AddArc(double x, double y, double width, double height);
    IGeometryBuilder ClosePath();
    IGeometryBuilder Stroke();
    IGeometryBuilder Fill();
    IGeometryBuilder Transform();
    IGeometryBuilder Translate();
    IGeometryBuilder Scale();
    IGeometryBuilder Rotate();
    IGeometryBuilder ResetPath();
    IGeometryBuilder Save();
    IGeometryBuilder Restore();
    IGeometryBuilder BeginGroup();
    IGeometryBuilder EndGroup();
}
