/*
 * Path sink with move, line, quadratic and cubic segments given as PointF values, plus path
 * closing.
 */
using System.Drawing;

internal interface IPathWriter2
{
	void ClosePath();

	void MoveTo(PointF point);

	void LineTo(PointF point);

	void QuadraticTo(PointF control, PointF end);

	void CubicTo(PointF control1, PointF control2, PointF end);
}
