/*
 * Builds figures from move, line, quadratic and cubic commands in double coordinates, starts and
 * closes figures, and tests whether the result intersects a GraphicsPath.
 */
using System.Drawing.Drawing2D;

internal interface IPathBuilder3
{
	void MoveTo(double x, double y);

	void LineTo(double x, double y);

	void QuadTo(double controlX, double controlY, double x, double y);

	/// <summary>
	/// Arguments come in this order: first control point, second control point, then the end point.
	/// </summary>
	void CubicTo(double control1X, double control1Y, double control2X, double control2Y, double x, double y);

	void CloseFigure();

	void StartFigure();

	bool Intersects(GraphicsPath path);
}
