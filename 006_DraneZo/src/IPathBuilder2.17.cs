/// <summary>
/// Builds a path from move, line, quadratic and cubic segments. A quadratic takes two coordinate
/// pairs and a cubic takes three. The path can be closed or ended, and Intersects tests it against
/// a GraphicsPath.
/// </summary>
internal interface IPathBuilder2
{
    void MoveTo(double p0, double p1);
    void LineTo(double p0, double p1);
    void QuadTo(double p0, double p1, double p2, double p3);
    void CubicTo(double p0, double p1, double p2, double p3, double p4, double p5);
    void ClosePath();
    void EndPath();
    bool Intersects(System.Drawing.Drawing2D.GraphicsPath p0);
}
