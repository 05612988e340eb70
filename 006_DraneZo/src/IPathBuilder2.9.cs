/*
 * Path builder using PointF for MoveTo, LineTo, two- and three-point curves, and ClosePath.
 */
using System.Drawing;

internal interface IPathBuilder2
{
	void ClosePath();

	void MoveTo(PointF p0);

	void LineTo(PointF p0);

	void CurveTo2(PointF p0, PointF p1);

	void CurveTo3(PointF p0, PointF p1, PointF p2);
}
