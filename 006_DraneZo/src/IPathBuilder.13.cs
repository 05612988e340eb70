/*
 * Path construction calls: move, line, a curve through two points, a cubic curve through three
 * points, figure start and close, and appending a whole GraphicsPath with a bool result.
 */
using System.Drawing.Drawing2D;

internal interface IPathBuilder
{
    void MoveTo(double x, double y);
    void LineTo(double x, double y);
    void CurveTo(double x1, double y1, double x2, double y2);
    void CubicTo(double x1, double y1, double x2, double y2, double x3, double y3);
    void CloseFigure();
    void StartFigure();
    bool AddPath(GraphicsPath path);
}
