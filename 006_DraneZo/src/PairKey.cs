/*
 * Integer pair key: == holds only when both Major and Minor match, and != is its negation.
 */
using System;

internal sealed class PairKey : AlignmentBase
{
	public Int32 Major;

	public Int32 Minor;

	public PairKey(Int32 major, Int32 minor)
	{
		this.Major = major;
		this.Minor = minor;
	}

	public static Boolean operator ==(PairKey left, PairKey right)
	{
		if (left.Major == right.Major)
		{
			return left.Minor == right.Minor;
		}
		return false;
	}

	public static Boolean operator !=(PairKey left, PairKey right)
	{
		return !(left == right);
	}
}
