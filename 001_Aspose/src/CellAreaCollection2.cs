/*
 * Keeps cell areas in parallel arrays of start rows, end rows and packed start/end columns,
 * ordered by start row and then by packed column value, and answers lookups against that order.
 * BinarySearchCell and BinarySearchRange are the core: they return the index of an entry whose
 * start corner matches, or a negative code -(insertion point)-1. FindByStartCorner,
 * FindExactAreaIndex, RemoveExactArea and AppendEntry all build on them. Several entries can share
 * a start corner, so exact lookups and removals scan outward from the hit. IsFragmented restores
 * the order when entries end up out of place.
 */
using System;

internal class CellAreaCollection2 : CellAreaList
{
	internal CellAreaCollection2(int initialCapacity)
		: base(initialCapacity)
	{
	}

	internal CellAreaCollection2(CellAreaCollection2 value, bool performClone)
		: base(value, performClone)
	{
	}

	internal override Aspose.Cells.CellArea GetBoundingArea()
	{
		if (count < 1)
		{
			return Aspose.Cells.CellArea.notSearched;
		}
		if (count == 1)
		{
			return this[0];
		}
		// Entry 0 has the smallest start row because of the sort order, so the loop only scans end
		// rows and both columns. E.g. rows 0-2 cols 3-5 plus rows 1-4 cols 1-2 give rows 0-4, cols
		// 1-5.
		int i = packedColumns[0];
		int num = startRows[0];
		int num2 = endRows[0];
		int num3 = CellAreaList.StartColumnOf(i);
		int num4 = CellAreaList.EndColumnOf(i);
		for (int num5 = count - 1; num5 > 0; num5--)
		{
			int num6 = endRows[num5];
			if (num6 > num2)
			{
				num2 = num6;
			}
			int num7 = CellAreaList.StartColumnOf(packedColumns[num5]);
			if (num7 < num3)
			{
				num3 = num7;
			}
			num7 = CellAreaList.EndColumnOf(packedColumns[num5]);
			if (num7 > num4)
			{
				num4 = num7;
			}
		}
		return Aspose.Cells.CellArea.CreateCellArea(num, num3, num2, num4);
	}

	public override int FindCellIndex(int row, int column)
	{
		if (count < 1)
		{
			return -1;
		}
		for (int i = 0; i < count; i++)
		{
			// Entries are sorted by start row, so once an entry starts after the row, no later
			// entry can contain it.
			if (startRows[i] > row)
			{
				return -1;
			}
			if (endRows[i] >= row && CellAreaList.StartColumnOf(packedColumns[i]) <= column && CellAreaList.EndColumnOf(packedColumns[i]) >= column)
			{
				return i;
			}
		}
		return -1;
	}

	public override int FindByStartCorner(int row, int column)
	{
		if (count < 1)
		{
			return -1;
		}
		return BinarySearchCell(row, column);
	}

	public override int FindExactAreaIndex(int beginRow, int beginColumn, int endRow, int endColumn)
	{
		if (count < 1)
		{
			return -1;
		}
		// The search may land on any of several entries sharing this start corner. The hit is
		// checked first, then its neighbours on both sides.
		int num = BinarySearchCell(beginRow, beginColumn);
		if (num < 0)
		{
			return num;
		}
		if (endRows[num] == endRow && CellAreaList.EndColumnOf(packedColumns[num]) == endColumn)
		{
			return num;
		}
		if (num > 0 && startRows[num - 1] == beginRow)
		{
			int num2 = num - 1;
			while (true)
			{
				int num3 = packedColumns[num2];
				if (CellAreaList.StartColumnOf(num3) != beginColumn)
				{
					break;
				}
				if (CellAreaList.EndColumnOf(num3) == endColumn && endRows[num2] == endRow)
				{
					return num2;
				}
				num2--;
				if (num2 < 0 || startRows[num2] != beginRow)
				{
					break;
				}
			}
		}
		if (num + 1 < count && startRows[num + 1] == beginRow)
		{
			int num4 = num + 1;
			while (true)
			{
				int num5 = packedColumns[num4];
				if (CellAreaList.StartColumnOf(num5) != beginColumn)
				{
					break;
				}
				if (CellAreaList.EndColumnOf(num5) == endColumn && endRows[num4] == endRow)
				{
					return num4;
				}
				num4++;
				if (num4 == count || startRows[num4] != beginRow)
				{
					break;
				}
			}
		}
		// Not found. num is non-negative here, so the result is negative and encodes num.
		return -num - 1;
	}

	/// <summary>
	/// Removes entries equal to area around the binary search hit. num3..num2 bounds a pending run
	/// of matches going forward, then num..num2 going backward. Each run is cut with RemoveRange
	/// when a non-matching entry ends it. result starts as the negative not-found code and becomes
	/// the start index of a removed run.
	/// </summary>
	public override int RemoveExactArea(Aspose.Cells.CellArea area)
	{
		if (count < 1)
		{
			return -1;
		}
		int num = BinarySearchCell(area.StartRow, area.StartColumn);
		if (num < 0)
		{
			return num;
		}
		int num2 = num + 1;
		int result = -num - 1;
		if (num2 < count)
		{
			// The run starts at num when the hit itself matches exactly, so the hit is included;
			// otherwise the run starts after it.
			int num3 = ((endRows[num] != area.EndRow || CellAreaList.EndColumnOf(packedColumns[num]) != area.EndColumn) ? (num + 1) : num);
			while (startRows[num2] == area.StartRow)
			{
				int num4 = packedColumns[num2];
				if (CellAreaList.StartColumnOf(num4) != area.StartColumn)
				{
					break;
				}
				if (endRows[num2] == area.EndRow && CellAreaList.EndColumnOf(num4) == area.EndColumn)
				{
					num2++;
				}
				else
				{
					if (num2 > num3)
					{
						if (result < 0)
						{
							result = num3;
						}
						RemoveRange(num3, num2 - num3);
					}
					num2++;
					num3 = num2;
				}
				if (num2 == count)
				{
					break;
				}
			}
			// A forward run that began after num is removed here. A run that began at num stays
			// open and is extended by the backward scan.
			if (num2 > num3 && num3 > num)
			{
				if (result < 0)
				{
					result = num3;
				}
				RemoveRange(num3, num2 - num3);
				num2 = num - 1;
			}
			else
			{
				num2--;
			}
			num--;
		}
		else if (endRows[num] != area.EndRow || CellAreaList.EndColumnOf(packedColumns[num]) != area.EndColumn)
		{
			num2 -= 2;
			num = num2;
		}
		// num2 is the inclusive end of the pending run while num moves down. A mismatch flushes
		// entries num+1..num2.
		if (num > -1)
		{
			do
			{
				if (startRows[num] != area.StartRow)
				{
					break;
				}
				int num5 = packedColumns[num];
				if (CellAreaList.StartColumnOf(num5) != area.StartColumn)
				{
					break;
				}
				if (endRows[num] == area.EndRow && CellAreaList.EndColumnOf(num5) == area.EndColumn)
				{
					num--;
					continue;
				}
				if (num2 > num)
				{
					result = num + 1;
					RemoveRange(result, num2 - num);
				}
				num--;
				num2 = num;
			}
			while (num >= 0);
		}
		// Flushes the run still pending when the backward scan stopped.
		if (num2 > num)
		{
			result = num + 1;
			RemoveRange(num + 1, num2 - num);
		}
		return result;
	}

	protected override int AppendEntry(int row, int column, int area)
	{
		if (count < 1)
		{
			AddEntry(row, column, area);
			return 0;
		}
		// The position comes from the row and the start column packed in area, not from column. A
		// miss is turned into its insertion point so the sort order holds.
		int num = BinarySearchCell(row, CellAreaList.StartColumnOf(area));
		if (num < 0)
		{
			num = -num - 1;
		}
		InsertEntry(num, row, column, area);
		return num;
	}

	public override bool IsSortedByRow()
	{
		return true;
	}

	/// <summary>
	/// Walks from the end, keeping in num2/num3 the start row and column of the entry after num. An
	/// entry that is not strictly before it is moved forward past every entry ordered before or
	/// equal to it, like one insertion-sort step, so the tail already walked stays sorted. Returns
	/// true if anything moved.
	/// </summary>
	internal override bool IsFragmented()
	{
		if (count < 2)
		{
			return false;
		}
		int num = count - 1;
		int num2 = startRows[num];
		int num3 = CellAreaList.StartColumnOf(packedColumns[num]);
		bool result = false;
		for (num--; num > -1; num--)
		{
			int num4 = startRows[num];
			int num5 = CellAreaList.StartColumnOf(packedColumns[num]);
			if (num2 > num4)
			{
				num2 = num4;
				num3 = num5;
				continue;
			}
			if (num2 == num4 && num3 > num5)
			{
				num3 = num5;
				continue;
			}
			// At the front, one swap is made and the method returns at once without checking
			// further.
			if (num == 0)
			{
				SwapEntries(0, 1);
				return true;
			}
			result = true;
			int num6 = num + 2;
			while (num6 < count)
			{
				num2 = startRows[num6];
				if (num2 > num4 || (num2 == num4 && CellAreaList.StartColumnOf(packedColumns[num6]) > num5))
				{
					break;
				}
				num6++;
			}
			// Only the next entry has to be passed, so a swap is enough.
			if (num6 == num + 2)
			{
				SwapEntries(num, num + 1);
				continue;
			}
			// num5 now holds the raw packed columns of the moved entry. Entries num+1..num6 shift
			// down by one and the saved entry is written at num6.
			num5 = packedColumns[num];
			int num7 = endRows[num];
			num6--;
			Array.Copy(startRows, num + 1, startRows, num, num6 - num);
			Array.Copy(endRows, num + 1, endRows, num, num6 - num);
			Array.Copy(packedColumns, num + 1, packedColumns, num, num6 - num);
			SetRawEntry(num6, num4, num7, num5);
		}
		return result;
	}

	/// <summary>
	/// Builds a plain CellAreaList. The loop runs num down from count-1 while the other index rises
	/// from 0, so for count 3 the index pairs are (0,2), (1,1), (2,0).
	/// </summary>
	public CellAreaList Clone()
	{
		CellAreaList result = new CellAreaList(count);
		if (count < 1)
		{
			return result;
		}
		for (int num = count - 1; num > -1; num--)
		{
			result.CopyEntryFrom(this, count - num - 1, num);
		}
		return result;
	}

	protected int BinarySearchCell(int row, int col)
	{
		return BinarySearchRange(row, col, 0, count - 1);
	}

	/// <summary>
	/// Requires first &lt;= last within 0..count-1, which is why every caller checks count first.
	/// Rows are searched first. Once a row matches, the packed columns are compared with
	/// PackColumns(col, col) and the call recurses on the narrowed range. A greater packed value
	/// whose start column equals col also counts as a hit, so the returned index need not be the
	/// first one with that corner.
	/// </summary>
	protected int BinarySearchRange(int row, int col, int first, int last)
	{
		int num = CellAreaList.PackColumns(col, col);
		int num2;
		while (true)
		{
			num2 = (first + last) >> 1;
			int num3 = startRows[num2];
			if (num3 < row)
			{
				if (num2 >= last)
				{
					// The row lies past the last candidate, so the insertion point is num2+1,
					// encoded as -(num2+1)-1.
					return -num2 - 2;
				}
				first = num2 + 1;
				continue;
			}
			if (num3 <= row)
			{
				break;
			}
			if (first >= num2)
			{
				return -first - 1;
			}
			last = num2 - 1;
		}
		int num4 = packedColumns[num2];
		if (num4 < num)
		{
			if (num2 >= last)
			{
				return -num2 - 2;
			}
			first = num2 + 1;
		}
		else if (num4 > num)
		{
			if (first >= num2)
			{
				if (CellAreaList.StartColumnOf(num4) == col)
				{
					return first;
				}
				return -first - 1;
			}
			if (CellAreaList.StartColumnOf(num4) == col)
			{
				return num2;
			}
			last = num2 - 1;
		}
		else
		{
			return num2;
		}
		return BinarySearchRange(row, col, first, last);
	}
}
