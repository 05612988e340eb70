/*
 * Path-building contract with move, line, rectangle and three-point curve commands in double
 * coordinates, plus closing, clearing and an intersection test against a GraphicsPath.
 */
using System.Drawing.Drawing2D;

internal interface IPathBuilder5
{
	void MoveTo(double x, double y);

	void LineTo(double x, double y);

	void AddRectangle(double x, double y, double width, double height);

	void CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);

	void ClosePath();

	void Clear();

	bool IntersectsWith(GraphicsPath path);
}
