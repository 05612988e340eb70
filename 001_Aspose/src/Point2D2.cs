/// <summary>
/// Mutable pair of double coordinates X and Y, set together.
/// </summary>
internal sealed class Point2D2
{
	internal double X;

	internal double Y;

	internal Point2D2(double x, double y)
	{
		X = x;
		Y = y;
	}
}
