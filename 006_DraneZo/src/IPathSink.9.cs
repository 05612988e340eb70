/*
 * Receives path geometry as move, line, rectangle and six-value curve calls, then close and end;
 * AddPath takes a GDI+ GraphicsPath and returns a bool.
 */
using System.Drawing.Drawing2D;

internal interface IPathSink
{
    void MoveTo(
		double p0,
		double p1);

    void LineTo(
		double p0,
		double p1);

    void AddRectangle(
		double p0,
		double p1,
		double p2,
		double p3);

    void CurveTo(
		double p0,
		double p1,
		double p2,
		double p3,
		double p4,
		double p5);

    void ClosePath();

    void EndPath();

    bool AddPath(GraphicsPath p0);
}
