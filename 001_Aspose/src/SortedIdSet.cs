/*
 * Keeps a sorted set of long ids with no duplicates, tagged with a row, column and span. Add and
 * Remove keep Values ascending in its first Count slots, handle the zero- and one-element cases
 * directly, and use binary search otherwise; Add doubles the array when it is full. ForEachPresent
 * walks the ids from largest to smallest into a SortedLongList and flags some of them. ResetMarked
 * looks each id up as a formula cell and resets the ones in state 2.
 */
using System;
using System.Text;
using SolvoRixells = Aspose.Cells;

internal sealed class SortedIdSet
{
	internal int Row;

	internal short Column;

	internal short Span;

	internal int Count;

	/// <summary>
	/// Starts with capacity 2; only the first Count slots are meaningful and kept ascending, and
	/// later slots may hold stale ids.
	/// </summary>
	internal long[] Values;

	public SortedIdSet(int row, short column, short span)
	{
		Row = row;
		Column = column;
		Span = span;
		Count = 0;
		Values = new long[2];
	}

	public SortedIdSet(SortedIdSet other)
	{
		Row = other.Row;
		Column = other.Column;
		Span = other.Span;
		Count = other.Count;
		// The array is copied, so the copy and the original never share storage.
		Values = new long[other.Values.Length];
		Array.Copy(other.Values, 0, Values, 0, Values.Length);
	}

	public bool Add(long id)
	{
		if (Count == 0)
		{
			Count = 1;
			Values[0] = id;
			return true;
		}
		if (Count == 1)
		{
			long existing = Values[0];
			if (existing == id)
			{
				return false;
			}
			Count = 2;
			if (existing < id)
			{
				Values[1] = id;
			}
			else
			{
				Values[0] = id;
				Values[1] = existing;
			}
			return true;
		}
		// Binary search depends on the ascending order; a miss returns the complement of the
		// insertion point, e.g. [3,7,9] with id 8 gives -3, so index 2.
		int index = Array.BinarySearch(Values, 0, Count, id);
		if (index > -1)
		{
			return false;
		}
		index = -index - 1;
		// When full, ids are copied into a doubled array around a one-slot gap at index, e.g.
		// capacity 4 grows to 8.
		if (Count == Values.Length)
		{
			long[] grown = new long[Count << 1];
			if (index > 0)
			{
				Array.Copy(Values, 0, grown, 0, index);
			}
			if (index < Count)
			{
				Array.Copy(Values, index, grown, index + 1, Count - index);
			}
			Values = grown;
		}
		else if (index < Count)
		{
			Array.Copy(Values, index, Values, index + 1, Count - index);
		}
		Count++;
		Values[index] = id;
		return true;
	}

	public bool Remove(long id)
	{
		int count = Count;
		switch (count)
		{
		case 0:
			return true;
		case 1:
			if (Values[0] != id)
			{
				return false;
			}
			Count = 0;
			return true;
		default:
		{
			int index = Array.BinarySearch(Values, 0, Count, id);
			if (index < 0)
			{
				return false;
			}
			Count--;
			// Later ids shift one slot left over the removed one; the old last slot is not
			// cleared.
			Array.Copy(Values, index + 1, Values, index, Count - index);
			return false;
		}
		}
	}

	public void ForEachPresent(SortedLongList list, BitFlagSet flags)
	{
		int limit = list.GetCount();
		// Ids are fed from largest down, and each result bounds the next search to [0, limit) of
		// the list.
		for (int index = Count - 1; index > -1; index--)
		{
			limit = list.AddSorted(Values[index], 0, limit);
			if (limit < 0)
			{
				limit = -limit - 1;
			}
			else
			{
				flags.bgfz(Values[index]);
			}
		}
	}

	public void ResetMarked(SolvoRixells.WorksheetCollection sheets, BitFlagSet flags)
	{
		for (int index = Count - 1; index > -1; index--)
		{
			long id = Values[index];
			FormulaCell cell = sheets[FormulaCell.avde(id)].Cells.cbmg[FormulaCell.avds(id)];
			// Only cells whose avdi() is 2 are set back to 0 and have their id flagged.
			if (cell.avdi() == 2)
			{
				cell.avde((byte)0);
				flags.bgfz(id);
			}
		}
	}

	internal void Dump(System.IO.TextWriter writer, string label, SolvoRixells.Worksheet sheet, int startRow)
	{
		StringBuilder stringBuilder = new StringBuilder(128);
		SolvoRixells.CellsHelper.cbpb(stringBuilder, startRow, Column);
		stringBuilder.Append(':');
		SolvoRixells.CellsHelper.cbpb(stringBuilder, Row, Span);
		stringBuilder.Append(" Error=").Append(NumberFormatter.aped(Count)).Append(") ");
		writer.WriteLine(stringBuilder.ToString());
		stringBuilder.Length = 0;
		stringBuilder.Append(label).Append(":\n\t");
		// The ids are written after a header line holding the cell range and Count, with a width
		// of 128 passed to abai.
		CalcState.abai(Values, 0, Count, stringBuilder, ", ", label + "\n\t", 128 - stringBuilder.Length, 128, sheet.cixw, false);
		writer.WriteLine(stringBuilder.ToString());
	}
}
