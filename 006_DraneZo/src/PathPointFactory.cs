/// <summary>
/// Gives the base path-point factory an AbsolutePoint for absolute coordinates and a RelativePoint
/// for relative ones.
/// </summary>
internal sealed class PathPointFactory : PathPointFactoryBase
{
	protected override PathPoint CreatePoint(float x, float y)
	{
		return new AbsolutePoint(x, y);
	}

	protected override PathPoint CreateRelativePoint(float x, float y)
	{
		return new RelativePoint(x, y);
	}
}
