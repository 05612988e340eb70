/*
 * Orders horizontal page breaks by Row and then by StartColumn, for non-generic sorting.
 */
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells;

internal sealed class PageBreakComparer : IComparer
{
	/// <summary>
	/// Both arguments are cast to HorizontalPageBreak, so other types throw InvalidCastException.
	/// The result is only ever 1 or -1, so two equal breaks give -1 in either order.
	/// </summary>
	public int Compare(object first, object second)
	{
		HorizontalPageBreak horizontalPageBreak = (HorizontalPageBreak)first;
		HorizontalPageBreak horizontalPageBreak2 = (HorizontalPageBreak)second;
		int result;
		if (horizontalPageBreak.Row > horizontalPageBreak2.Row)
		{
			result = 1;
		}
		else if (horizontalPageBreak.Row == horizontalPageBreak2.Row)
		{
			if (horizontalPageBreak.StartColumn > horizontalPageBreak2.StartColumn)
			{
				result = 1;
			}
			else
			{
				result = -1;
			}
		}
		else
		{
			result = -1;
		}
		return result;
	}
}
