/// <summary>
/// Contract for building figures from move, line, quadratic and cubic segments, with DrawPath
/// taking a System.Drawing GraphicsPath and returning a bool.
/// </summary>
internal interface IPathWriter2 {
    void MoveTo(double x, double y);
    void LineTo(double x, double y);
    void QuadraticTo(double controlX, double controlY, double x, double y);
    void CubicTo(double control1X, double control1Y, double control2X, double control2Y, double x, double y);
    void BeginFigure();
    void CloseFigure();
    bool DrawPath(System.Drawing.Drawing2D.GraphicsPath path);
}
