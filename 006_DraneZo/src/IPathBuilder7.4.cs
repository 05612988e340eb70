/*
 * Path-building contract with move, line, quadratic, cubic and close operations, all using PointF
 * coordinates.
 */
using System.Drawing;

internal interface IPathBuilder7
{
    void ClosePath();
    void LineTo(PointF point);
    void MoveTo(PointF point);
    void QuadraticTo(PointF control, PointF end);
    void CubicTo(PointF control1, PointF control2, PointF end);
}
