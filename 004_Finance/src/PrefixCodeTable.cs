/*
 * Builds a per-column integer table from a worksheet's cell entries, defaulting to 15; GetLength
 * falls back to 15 before Build runs or past the table end.
 */
using System;

internal sealed class PrefixCodeTable
{
	internal readonly int MaxRows = 65535;

	internal readonly short MaxColumns = 255;

	internal readonly int MaxValue = 32767;

	internal DocumentSession Owner;

	private int[] lengths = null;

	internal PrefixCodeTable(DocumentSession session)
	{
		Owner = session;
	}

	public void Build(Worksheet2 worksheet)
	{
		lengths = null;
		SortedEntryList entries = worksheet.CellTable().noj();
		int count = entries.Count;
		if (count > 0)
		{
			// The last entry's column is taken as the largest, so entries must be ascending by
			// column; with the cap of 255, a last column of 300 yields 256 slots.
			count = Math.Min(entries.GetByIndex(count - 1).GetColumnIndex(), (int)MaxColumns) + 1;
			lengths = new int[count];
			for (int i = 0; i < lengths.Length; i++)
			{
				lengths[i] = 15;
			}
			// Counts the leading entries whose column fits, so entries in columns past the cap are
			// never written.
			int last = entries.Count - 1;
			for (; last > -1; last--)
			{
				TableCell cell = entries.GetByIndex(last);
				if (cell.GetColumnIndex() < count)
				{
					break;
				}
			}
			last++;
			for (int j = 0; j < last; j++)
			{
				TableCell cell = entries.GetByIndex(j);
				if (cell.HasCell())
				{
					lengths[cell.GetColumnIndex()] = cell.GetCellIndex();
				}
			}
		}
	}

	public int GetLength(int index)
	{
		if (lengths != null && index < lengths.Length)
		{
			return lengths[index];
		}
		return 15;
	}
}
