/*
 * Receives path-building calls that begin a path, then add move, line, quadratic and cubic Bézier
 * segments given as PointF points.
 */
using DraneZo.Operators;
using System.Drawing;

/// <summary>Provides methods for building a path.</summary>
internal interface IPathSink
{
void BeginPath();
void LineTo(System.Drawing.PointF p);
void MoveTo(System.Drawing.PointF p);
void QuadraticTo(System.Drawing.PointF p1, System.Drawing.PointF p2);
void BezierTo(System.Drawing.PointF p1, System.Drawing.PointF p2, System.Drawing.PointF p3);
}
