/*
 * Builds a path from move, line, quadratic and cubic Bézier steps, and closes the current figure
 * on request.
 */
using System.Drawing;

interface IPathBuilder
{
    void CloseFigure();
    void MoveTo(PointF point);
    void LineTo(PointF point);
    void QuadraticTo(PointF control, PointF end);
    void CubicTo(PointF control1, PointF control2, PointF end);
}
