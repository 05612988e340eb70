/// <summary>
/// A mutable 2D point whose Add, Subtract and Scale leave both operands unchanged and return new
/// points; for example, (1,2).Scale(3) gives (3,6).
/// </summary>
internal sealed class Point2D2
{
	public double X;

	public double Y;

	public Point2D2(double x, double y)
	{
		X = x;
		Y = y;
	}

	public Point2D2 Add(Point2D2 other)
	{
		return new Point2D2(X + other.X, Y + other.Y);
	}

	public Point2D2 Subtract(Point2D2 other)
	{
		return new Point2D2(X - other.X, Y - other.Y);
	}

	public Point2D2 Scale(double factor)
	{
		return new Point2D2(X * factor, Y * factor);
	}
}
