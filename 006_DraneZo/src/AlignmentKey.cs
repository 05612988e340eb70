/*
 * Compares horizontal alignment keys by value: two keys are equal when they are the same instance
 * or both are non-null and hold the same Alignment.
 */
using DraneZo;

internal sealed class AlignmentKey : FloatBoxBase
{
	public HorizontalAlignment Alignment;

	public AlignmentKey(HorizontalAlignment alignment)
	{
		Alignment = alignment;
	}

	public static bool operator ==(AlignmentKey left, AlignmentKey right)
	{
		// The reference check first makes two nulls equal; a single null is never equal to a key.
		return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && !ReferenceEquals(right, null) && left.Alignment == right.Alignment);
	}

	public static bool operator !=(AlignmentKey left, AlignmentKey right)
	{
		return !(left == right);
	}
}
