/*
 * Orders colours so that a highlight colour goes to the front, or to the end when placeLast is
 * set, while all other colours tie. A colour counts as the highlight when it equals it or shares
 * its RGB bits regardless of alpha.
 */
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class HighlightComparer : SortedSlotBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Color highlightColor;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly int highlightRgb;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly bool highlightLast;

	internal HighlightComparer(CellItem2[] items, bool placeLast, Color color)
		: base(items)
	{
		highlightColor = color;
		// Masking with 0xFFFFFF drops the alpha byte, so 0x80FF0000 and 0xFFFF0000 both give
		// 0xFF0000 and match.
		highlightRgb = color.ToArgb() & 0xFFFFFF;
		highlightLast = placeLast;
	}

	[SpecialName]
	internal override bool HasPendingChanges()
	{
		return highlightLast;
	}

	internal override void OnItemMoved(object item, int index)
	{
		arrd[index].bjsr = item;
	}

	public override int Compare(object x, object y)
	{
		Color color = (Color)x;
		Color color2 = (Color)y;
		// Equal colours, or two colours that both count as the highlight, tie first, so they compare
		// as 0 rather than contradicting each other.
		if (color == color2 || ((color == highlightColor || (color.ToArgb() & 0xFFFFFF) == highlightRgb) && (color2 == highlightColor || (color2.ToArgb() & 0xFFFFFF) == highlightRgb)))
		{
			return 0;
		}
		if (color == highlightColor || (color.ToArgb() & 0xFFFFFF) == highlightRgb)
		{
			// Returning -1 puts a highlighted x first; with highlightLast set, 1 sends it to the
			// end.
			if (!highlightLast)
			{
				return -1;
			}
			return 1;
		}
		if (color2 == highlightColor || (color2.ToArgb() & 0xFFFFFF) == highlightRgb)
		{
			if (!highlightLast)
			{
				return 1;
			}
			return -1;
		}
		return 0;
	}
}
