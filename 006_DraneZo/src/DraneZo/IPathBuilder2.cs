/*
 * Path builder with a begin call, followed by move, line, quadratic (one control point) and cubic
 * (two control points) segments in PointF.
 */
using System.Drawing;

namespace DraneZo
{
    internal interface IPathBuilder2
    {
        void BeginPath();
        void LineTo(PointF point);
        void MoveTo(PointF point);
        void QuadTo(PointF control, PointF end);
        void CurveTo(PointF control1, PointF control2, PointF end);
    }
}
