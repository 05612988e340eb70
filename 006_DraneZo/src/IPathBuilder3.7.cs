/*
 * Path construction contract with move, line, quadratic and cubic curve segments given as PointF,
 * plus close.
 */
using System.Drawing;

internal interface IPathBuilder3
{
    void ClosePath();
    void MoveTo(PointF point);
    void LineTo(PointF point);
    void QuadTo(PointF control, PointF end);
    void CubicTo(PointF control1, PointF control2, PointF end);
}
