/*
 * Receives path commands as PointF values: move, line, quadratic and cubic curves, and close.
 */
using System.Drawing;

internal interface IPathSink
{
    void ClosePath();
    void LineTo(PointF point);
    void MoveTo(PointF point);
    void QuadTo(PointF control, PointF end);
    void CubicTo(PointF control1, PointF control2, PointF end);
}
