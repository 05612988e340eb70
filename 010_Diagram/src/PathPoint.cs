/// <summary>
/// Mutable pair of double coordinates, read and written through the X and Y overloads.
/// </summary>
internal sealed class PathPoint
{
	double x, y;
	public PathPoint(double A_0, double A_1)
	{
		this.X(A_0);
		this.Y(A_1);
	}
	public double X()
	{
		return this.x;
	}
	public void X(double val)
	{
		this.x = val;
	}
	public double Y()
	{
		return this.y;
	}
	public void Y(double val)
	{
		this.y = val;
	}
}
