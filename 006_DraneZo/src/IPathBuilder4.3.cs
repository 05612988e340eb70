/*
 * Path builder with MoveTo, LineTo, QuadraticTo with two points, CurveTo with three points, and
 * Close.
 */
using System.Drawing;

internal interface IPathBuilder4
{
    void Close();

    void MoveTo(PointF p0);

    void LineTo(PointF p0);

    void QuadraticTo(PointF p0, PointF p1);

    void CurveTo(PointF p0, PointF p1, PointF p2);
}
