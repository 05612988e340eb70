/*
 * Point-based path building: begin, then move, line, quadratic curve and cubic curve to PointF
 * targets.
 */
using System.Drawing;

internal interface IPathBuilder7
{
    void BeginPath();
    void LineTo(PointF point);
    void MoveTo(PointF point);
    void QuadTo(PointF control, PointF end);
    void CurveTo(PointF control1, PointF control2, PointF end);
}
