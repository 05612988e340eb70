/*
 * Path sink taking Begin plus move, line, quadratic and cubic curve commands, given as PointF
 * values.
 */
using System.Drawing;

internal interface IPathBuilder
{
    void Begin();
    void MoveTo(PointF point);
    void LineTo(PointF point);
    void QuadraticTo(PointF control, PointF end);
    void CurveTo(PointF control1, PointF control2, PointF end);
}
