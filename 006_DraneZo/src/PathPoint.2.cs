/// <summary>
/// Value type that pairs an mpe point with a float X and int flags, so assignment copies all three.
/// </summary>
internal struct PathPoint
{
	internal mpe Point;

	internal float X;

	internal int Flags;
}
