/// <summary>
/// Value type holding four doubles. The four-argument constructor stores its third argument in Z
/// and its fourth in W, and the two-argument constructor sets both to zero. == compares all four
/// fields exactly, so a NaN field makes a value unequal to itself. The hash mixes X, Y, Z, W in
/// that order with multiplier 23.
/// </summary>
internal struct CoordinatePair2
{
	public double X;

	public double Y;

	public double Z;

	public double W;

	public CoordinatePair2(double x, double y)
	{
		X = x;
		Y = y;
		W = 0.0;
		Z = 0.0;
	}

	public CoordinatePair2(double x, double y, double x1, double y1)
	{
		X = x;
		Y = y;
		W = y1;
		Z = x1;
	}

	public static CoordinatePair2 Origin = new CoordinatePair2(0.0, 0.0);

	public static bool operator ==(CoordinatePair2 left, CoordinatePair2 rest)
	{
		if (left.X == rest.X && left.Y == rest.Y && left.Z == rest.Z && left.W == rest.W)
		{
			return true;
		}
		return false;
	}

	public static bool operator !=(CoordinatePair2 left, CoordinatePair2 rest)
	{
		if (left.X == rest.X && left.Y == rest.Y && left.Z == rest.Z && left.W == rest.W)
		{
			return false;
		}
		return true;
	}

	public override int GetHashCode()
	{
		return (((391 + X.GetHashCode()) * 23 + Y.GetHashCode()) * 23 + Z.GetHashCode()) * 23 + W.GetHashCode();
	}
}
