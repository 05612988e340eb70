/*
 * Builds a path from move, line, quadratic curve, cubic curve and close commands in double
 * coordinates. It also supports Flush and a Contains test against a GraphicsPath.
 */
using System.Drawing.Drawing2D;
internal interface IPathBuilder2
{
    void MoveTo(double x, double y);
    void LineTo(double x, double y);
    void QuadTo(double controlX, double controlY, double x, double y);
    void CurveTo(double control1X, double control1Y, double control2X, double control2Y, double x, double y);
    void ClosePath();
    void Flush();
    bool Contains(GraphicsPath path);
}
