/*
 * Wraps a chart series with a settable sort position, and orders these wrappers by the integer
 * that the series' ccmm call returns.
 */
using System;

internal sealed class SeriesSortItem : System.IComparable
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int sortIndex;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Aspose.Cells.Charts.Series series;

	internal SeriesSortItem(Aspose.Cells.Charts.Series c)
	{
		series = c;
		// Starts at -1 until SetSortIndex assigns a position.
		sortIndex = -1;
	}

	internal int GetSortIndex()
	{
		return sortIndex;
	}

	internal void SetSortIndex(int c)
	{
		sortIndex = c;
	}

	internal Aspose.Cells.Charts.Series GetSeries()
	{
		return series;
	}

	internal int GetSortValue()
	{
		return series.ccmm();
	}

	public int CompareTo(object c)
	{
		if (c == null)
		{
			// Returning -1 places this item before a null argument.
			return -1;
		}
		// Throws InvalidCastException if given any other type.
		SeriesSortItem other = (SeriesSortItem)c;
		if (GetSortValue() == other.GetSortValue())
		{
			return 0;
		}
		if (GetSortValue() > other.GetSortValue())
		{
			return 1;
		}
		return -1;
	}
}
