/// <summary>
/// Path builder with begin, move, line, quadratic curve, cubic curve and close steps, plus a
/// point-in-path test against a System.Drawing GraphicsPath.
/// </summary>
internal interface IPathBuilder2
{
    void MoveTo(double x, double y);
    void LineTo(double x, double y);
    void QuadraticCurveTo(double controlX, double controlY, double x, double y);
    void BezierCurveTo(double control1X, double control1Y, double control2X, double control2Y, double x, double y);
    void ClosePath();
    void BeginPath();
    bool IsPointInPath(System.Drawing.Drawing2D.GraphicsPath path);
}
