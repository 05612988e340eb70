/*
 * Wraps a VerticalAlignment; the == and != operators compare two options by their Alignment fields
 * only.
 */
using DraneZo;

internal sealed class VerticalAlignOption : AlignmentBase
{
	public VerticalAlignment Alignment;

	public VerticalAlignOption(VerticalAlignment fontVAlign)
	{
		Alignment = fontVAlign;
	}

	public static bool operator ==(VerticalAlignOption a, VerticalAlignOption b)
	{
		return a.Alignment == b.Alignment;
	}

	public static bool operator !=(VerticalAlignOption a, VerticalAlignOption b)
	{
		return !(a == b);
	}
}
