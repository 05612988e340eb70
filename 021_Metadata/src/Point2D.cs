/// <summary>
/// Mutable double pair; the constructor zeroes itself first so calling the setters is legal, then
/// assigns both.
/// </summary>
internal struct Point2D
{
	private double y;

	private double x;

	internal Point2D(double x, double y)
	{
		this = default(Point2D);
		SetX(x);
		SetY(y);
	}

	internal double GetY()
	{
		return y;
	}

	internal void SetY(double value)
	{
		this.y = value;
	}

	internal double GetX()
	{
		return x;
	}

	internal void SetX(double value)
	{
		x = value;
	}
}
