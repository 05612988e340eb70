/*
 * Holds one VerticalAlignment and makes == and != compare instances by that value.
 */
using DraneZo;

internal sealed class VerticalAlignmentValue : FloatBoxBase
{
	public VerticalAlignment Alignment;

	public VerticalAlignmentValue(VerticalAlignment alignment)
	{
		Alignment = alignment;
	}

	/// <summary>
	/// Two distinct instances with equal Alignment compare equal.
	/// </summary>
	public static bool operator ==(VerticalAlignmentValue left, VerticalAlignmentValue right)
	{
		return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && !ReferenceEquals(right, null) && left.Alignment == right.Alignment);
	}

	public static bool operator !=(VerticalAlignmentValue left, VerticalAlignmentValue right)
	{
		return !(left == right);
	}
}
