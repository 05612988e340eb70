/// <summary>
/// Tracks only the current point: moves, lines and cubics record their end point, and the last
/// override resets it to (0,0). A quadratic becomes a cubic whose controls lie two thirds of the
/// way from each end toward its control point. For example, (0,0), (3,3), (6,0) gives controls
/// (2,2) and (4,2).
/// </summary>
internal abstract class PathBuilderBase : PathFlattener
{
	public override void MoveTo(double x, double y)
	{
		this.CurrentX = x;
		this.CurrentY = y;
	}

	public override void LineTo(double x, double y)
	{
		this.CurrentX = x;
		this.CurrentY = y;
	}

	public override void QuadTo(double controlX, double controlY, double endX, double endY)
	{
		double control1X = controlX + (this.CurrentX - controlX) / 3.0;
		double control1Y = controlY + (this.CurrentY - controlY) / 3.0;
		double control2X = controlX + (endX - controlX) / 3.0;
		double control2Y = controlY + (endY - controlY) / 3.0;
		this.CubicTo(control1X, control1Y, control2X, control2Y, endX, endY);
		this.CurrentX = endX;
		this.CurrentY = endY;
	}

	public override void CubicTo(double control1X, double control1Y, double control2X, double control2Y, double endX, double endY)
	{
		this.CurrentX = endX;
		this.CurrentY = endY;
	}

	public override void __n503909506a0734acbabc1e86()
	{
		this.CurrentX = 0.0;
		this.CurrentY = 0.0;
	}
}
