/// <summary>
/// Keeps only the current pen point: moves, lines and curves set it to their end point, CloseFigure
/// resets it to (0, 0), and quadratics are passed to DrawCurve as cubics.
/// </summary>
internal abstract class BezierPath : GeometrySink
{
	public override void DrawLine(double x, double y)
	{
		this.CurrentX = x;
		this.CurrentY = y;
	}

	public override void DrawMove(double x, double y)
	{
		this.CurrentX = x;
		this.CurrentY = y;
	}

	public override void DrawQuad(double controlX, double controlY, double endX, double endY)
	{
		// Each cubic control point lies two thirds of the way from an end point toward the
		// quadratic control; current (0,0), control (3,3) and end (6,0) give (2,2) and (4,2).
		double x = controlX + (this.CurrentX - controlX) / 3.0;
		double y = controlY + (this.CurrentY - controlY) / 3.0;
		double x2 = controlX + (endX - controlX) / 3.0;
		double y2 = controlY + (endY - controlY) / 3.0;
		this.DrawCurve(x, y, x2, y2, endX, endY);
		// Set again after DrawCurve, so an override of DrawCurve that does not move the point
		// still leaves it at the end.
		this.CurrentX = endX;
		this.CurrentY = endY;
	}

	public override void DrawCurve(double x1, double y1, double x2, double y2, double x3, double y3)
	{
		this.CurrentX = x3;
		this.CurrentY = y3;
	}

	public override void CloseFigure()
	{
		this.CurrentX = 0.0;
		this.CurrentY = 0.0;
	}
}
