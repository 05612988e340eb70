/*
 * Path construction in PointF: move, line, quadratic and cubic curve, and close.
 */
using System.Drawing;

namespace DraneZo.Internal.Html.Dom
{
	internal interface IPathBuilder4
	{
        void Close();
        void LineTo(PointF point);
		void MoveTo(PointF point);
		void QuadTo(PointF control, PointF end);
		void CurveTo(PointF control1, PointF control2, PointF end);
	}
}
