/*
 * Path-building callbacks in PointF coordinates: move, line, a quadratic curve with one control
 * point, a cubic curve with two, and close.
 */
using System.Drawing;

internal interface IPathBuilder6 {
    void ClosePath();
    void MoveTo(System.Drawing.PointF point);
    void LineTo(System.Drawing.PointF point);
    void QuadraticTo(System.Drawing.PointF control, System.Drawing.PointF end);
    void CurveTo(System.Drawing.PointF control1, System.Drawing.PointF control2, System.Drawing.PointF end);
}
