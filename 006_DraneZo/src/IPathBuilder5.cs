/*
 * Builds paths in double coordinates through move, line, quadratic and cubic curve, close and
 * stroke calls, plus hit testing against a GDI+ path.
 */
#pragma warning disable 1591
internal interface IPathBuilder5
{
	void MoveTo(double x, double y);
	void LineTo(double x, double y);
	void AddQuadraticCurve(double x1, double y1, double x2, double y2);
	void AddCubicCurve(double x1, double y1, double x2, double y2, double x3, double y3);
	void ClosePath();
	void StrokePath();
	bool HitTest(System.Drawing.Drawing2D.GraphicsPath path);
}
