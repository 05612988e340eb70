/*
 * Non-fluent path sink: every method here returns void except Intersects. CurveTo takes two points
 * and CubicTo takes three, and Intersects tests against a System.Drawing GraphicsPath.
 */
using System.Drawing.Drawing2D;

internal interface IPathSink
{
    void LineTo(double x, double y);
    void MoveTo(double x, double y);
    void CurveTo(double x1, double y1, double x2, double y2);
    void CubicTo(double x1, double y1, double x2, double y2, double x3, double y3);
    void ClosePath();
    void Flush();
    bool Intersects(GraphicsPath path);
}
