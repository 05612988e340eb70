/*
 * Builds a path from move, line, quadratic and cubic segments and close, then copies it into a
 * GDI+ GraphicsPath; CopyTo returns a bool.
 */
using System.Drawing.Drawing2D;

internal interface IGraphicsPathBuilder
{
    void MoveTo(double x, double y);
    void LineTo(double x, double y);
    void QuadTo(double controlX, double controlY, double x, double y);
    void CubicTo(double control1X, double control1Y, double control2X, double control2Y, double x, double y);
    void ClosePath();
    void Reset();
    bool CopyTo(GraphicsPath path);
}
