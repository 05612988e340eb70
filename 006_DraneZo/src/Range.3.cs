/*
 * Mutable span with an aafy owner and integer start and end.
 */
using System.Drawing.Drawing2D;

internal sealed class Range
{
	public aafy Owner;

	public int Start;

	public int End;
}
