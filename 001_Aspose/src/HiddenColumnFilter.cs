/*
 * Records which columns in an index range are hidden, so that IsInRange can answer in constant
 * time whether an index is visible (true) or hidden (false). The constructor finds the last hidden
 * column at or before end, then sets flags for each hidden column from the first hidden one in
 * range up to that column. The tail column is handled apart: at or above its index, an index past
 * the flags takes the tail column's hidden state.
 */
using Aspose.Cells;

internal sealed class HiddenColumnFilter : IRangeCheck
{
	private readonly int tailIndex;

	private readonly bool tailHidden;

	private readonly int firstHiddenIndex;

	private readonly FlagSet2 hiddenFlags;

	internal HiddenColumnFilter(ColumnCollection columns, int start, int end)
	{
		if (columns.TailColumn != null && (end < 0 || columns.TailColumn.Index <= end))
		{
			tailIndex = columns.TailColumn.Index;
			tailHidden = columns.TailColumn.IsHidden;
		}
		else
		{
			// With no tail column in range, 16384 sends every index through the flag check alone.
			tailIndex = 16384;
			tailHidden = false;
		}
		if (columns.Count < 1)
		{
			firstHiddenIndex = -1;
			hiddenFlags = null;
			return;
		}
		if (end < 0)
		{
			end = columns.Count - 1;
		}
		else
		{
			end = columns.SearchColumn(end);
			if (end == -1)
			{
				firstHiddenIndex = -1;
				hiddenFlags = null;
				return;
			}
			if (end < 0)
			{
				// A negative search result other than -1 is turned into -result - 2, so -4 becomes
				// position 2.
				end = -end - 2;
			}
		}
		Column columnByIndex = columns.GetColumnByIndex(end);
		if (columnByIndex.Index < start)
		{
			firstHiddenIndex = -1;
			hiddenFlags = null;
			return;
		}
		if (!columnByIndex.IsHidden)
		{
			if (start < 0)
			{
				start = 0;
			}
			while (end >= 0)
			{
				columnByIndex = columns.GetColumnByIndex(end);
				if (columnByIndex.Index < start)
				{
					firstHiddenIndex = -1;
					hiddenFlags = null;
					return;
				}
				if (columnByIndex.IsHidden)
				{
					break;
				}
				end--;
			}
			if (end < 0)
			{
				firstHiddenIndex = -1;
				hiddenFlags = null;
				return;
			}
		}
		if (start < 0)
		{
			start = 0;
		}
		else if (start > 0)
		{
			start = columns.SearchColumnInRange(start, 0, end);
			if (start < 0)
			{
				start = -start - 1;
			}
		}
		int firstHidden = -1;
		FlagSet2 flags = null;
		while (start <= end)
		{
			columnByIndex = columns.GetColumnByIndex(start);
			if (columnByIndex.IsHidden)
			{
				if (firstHidden < 0)
				{
					firstHidden = columnByIndex.Index;
					// The flags span from the first hidden column to the last hidden one found
					// earlier. For example, hidden columns 3 and 7 give length 5 with flags[0] and
					// flags[4] set.
					flags = FlagSet2.Create(columns.GetColumnByIndex(end).Index - firstHidden + 1);
					flags[0] = true;
					flags[flags.GetLength() - 1] = true;
				}
				else
				{
					flags[columnByIndex.Index - firstHidden] = true;
				}
			}
			start++;
		}
		firstHiddenIndex = firstHidden;
		hiddenFlags = flags;
	}

	public bool IsInRange(int ixfe)
	{
		if (ixfe < tailIndex)
		{
			if (firstHiddenIndex > -1 && ixfe >= firstHiddenIndex)
			{
				ixfe -= firstHiddenIndex;
				if (ixfe < hiddenFlags.GetLength())
				{
					return !hiddenFlags[ixfe];
				}
			}
			return true;
		}
		if (firstHiddenIndex < 0 || ixfe < firstHiddenIndex)
		{
			return true;
		}
		ixfe -= firstHiddenIndex;
		if (ixfe >= hiddenFlags.GetLength())
		{
			return !tailHidden;
		}
		return !hiddenFlags[ixfe];
	}
}
