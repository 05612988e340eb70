/*
 * Builds a path from PointF moves, lines, quadratic and cubic curves, and a close.
 */
using System.Drawing;

internal interface IPathBuilder2
{
    void ClosePath();
    void MoveTo(PointF point);
    void LineTo(PointF point);
    void QuadraticTo(PointF control, PointF end);
    void CubicTo(PointF control1, PointF control2, PointF end);
}
