/*
 * Key over a FloatPair3 location: == holds only when X and Y are exactly equal, with no tolerance,
 * and != is its negation.
 */
using System;

internal sealed class VectorKey : AlignmentBase
{
	public FloatPair3 location;

	public VectorKey(FloatPair3 location)
	{
		this.location = location;
	}

	public static Boolean operator ==(VectorKey left, VectorKey right)
	{
		if (left.location.X == right.location.X)
		{
			return left.location.Y == right.location.Y;
		}
		return false;
	}

	public static Boolean operator !=(VectorKey left, VectorKey right)
	{
		return !(left == right);
	}
}
