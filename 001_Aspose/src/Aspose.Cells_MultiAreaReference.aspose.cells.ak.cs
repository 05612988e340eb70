/*
 * Walks several same-shaped area cursors in yhj as one cursor, merging their positions in
 * ascending row-then-column order. The flag set yhm marks areas at the current smallest position,
 * yhn marks areas still holding a cell, and yho is the first area at that position. Row and column
 * counts come from the first area. A bounding box over all areas is computed on demand; bit 0x80
 * of layoutFlags marks it as cached, and a negative maxRow means no area has a cell. Transposes
 * return a BroadcastArray when that box is empty and otherwise a copy with adjusted bounds, while
 * shifts and sub-ranges map each area into a BoundedSequence.
 */
using System;

internal sealed class MultiAreaReference : MatrixBase
{
	private readonly int rowCount;

	private readonly int columnCount;

	private int minRow;

	private int maxRow;

	private int minColumn;

	private int maxColumn;

	public MultiAreaReference(ValueKind6 layout, ValueKind4 order, Cursor2[] areas, IScalable2 scale, EvalContext3 context)
		: base(layout, order, areas, scale, context)
	{
		// Dimensions come from the first area only, so an empty areas array throws here.
		rowCount = areas[0].GetRows();
		columnCount = areas[0].GetColumns();
	}

	private MultiAreaReference(MultiAreaReference source, Cursor2[] areas, int rows, int columns)
		: base(source, source.layoutFlags, areas)
	{
		rowCount = rows;
		columnCount = columns;
	}

	public override Cursor2 CloneWithStyle(EvalContext3 context)
	{
		// With cached bounds and nothing inside, the result is a BroadcastArray of ZeroElement()
		// with the same counts instead of a copy.
		if ((layoutFlags & 0x80) != 0 && maxRow < 0)
		{
			return new BroadcastArray(ZeroElement(), Layout(), Order(), rowCount, columnCount, IsContiguous());
		}
		MultiAreaReference copy = new MultiAreaReference(this, yhs(context), rowCount, columnCount);
		// Cached bounds are carried over so the copy need not recompute them; an empty box is
		// stored as -1 in all four fields.
		if ((layoutFlags & 0x80) != 0)
		{
			if (maxRow < 0)
			{
				copy.minRow = -1;
				copy.minColumn = -1;
				copy.maxRow = -1;
				copy.maxColumn = -1;
			}
			else
			{
				copy.minRow = minRow;
				copy.minColumn = minColumn;
				copy.maxRow = maxRow;
				copy.maxColumn = maxColumn;
			}
		}
		return copy;
	}

	public override Cursor2 Transpose()
	{
		if ((layoutFlags & 0x80) != 0 && maxRow < 0)
		{
			return new BroadcastArray(ZeroElement(), Layout(), Order(), columnCount, rowCount, IsContiguous());
		}
		// Row and column counts swap places in the copy.
		MultiAreaReference copy = new MultiAreaReference(this, yhs(), columnCount, rowCount);
		if ((layoutFlags & 0x80) != 0)
		{
			if (maxRow < 0)
			{
				copy.minRow = -1;
				copy.minColumn = -1;
				copy.maxRow = -1;
				copy.maxColumn = -1;
			}
			else
			{
				// Bounds swap axes too: minimum row 2 and minimum column 5 become minimum row 5
				// and minimum column 2.
				copy.minRow = minColumn;
				copy.minColumn = minRow;
				copy.maxRow = maxColumn;
				copy.maxColumn = maxRow;
			}
		}
		return copy;
	}

	public override Cursor2 TransposeReversed()
	{
		if ((layoutFlags & 0x80) != 0 && maxRow < 0)
		{
			return new BroadcastArray(ZeroElement(), Layout(), Order(), rowCount, columnCount, IsContiguous());
		}
		MultiAreaReference copy = new MultiAreaReference(this, yht(), rowCount, columnCount);
		if ((layoutFlags & 0x80) != 0)
		{
			if (maxRow < 0)
			{
				copy.minRow = -1;
				copy.minColumn = -1;
				copy.maxRow = -1;
				copy.maxColumn = -1;
			}
			else
			{
				// Bounds are mirrored on both axes. With 10 rows, rows 2 to 4 map to rows 5 to 7,
				// since 10-1-4 is 5 and 10-1-2 is 7.
				copy.maxRow = rowCount - 1 - minRow;
				copy.maxColumn = columnCount - 1 - minColumn;
				copy.minRow = rowCount - 1 - maxRow;
				copy.minColumn = columnCount - 1 - maxColumn;
			}
		}
		return copy;
	}

	public override bool ContainsCell(int row, int column)
	{
		int index;
		Cursor2 area;
		// Fast path: if the area at yho already sits on this cell, no rescan is needed.
		if (yho < yhj.Length)
		{
			area = yhj[yho];
			if (row == area.CurrentRow() && column == area.CurrentColumn())
			{
				return true;
			}
		}
		yhp = null;
		int first = 0;
		int firstRow;
		int firstColumn;
		int difference;
		area = yhj[0];
		FlagSet2 current = yhm;
		FlagSet2 matched = yhn;
		// rowCount and columnCount act as a position past every cell, so the first matching area
		// always compares smaller.
		firstRow = rowCount;
		firstColumn = columnCount;
		if (area.ContainsCell(row, column))
		{
			matched[0] = true;
			current[0] = true;
			firstRow = area.CurrentRow();
			firstColumn = area.CurrentColumn();
		}
		else
		{
			matched[0] = false;
			current[0] = false;
			first = yhj.Length;
		}
		for (index = 1; index < yhj.Length; index++)
		{
			area = yhj[index];
			if (area.ContainsCell(row, column))
			{
				matched[index] = true;
				// Areas are compared by row, then by column. With the smallest so far at (2,3), an
				// area at (1,5) becomes the new smallest, one at (2,3) ties and is also marked
				// current, and one at (2,7) is only marked as matched.
				difference = area.CurrentRow() - firstRow;
				if (difference == 0)
				{
					difference = area.CurrentColumn() - firstColumn;
					if (difference == 0)
					{
						current[index] = true;
						continue;
					}
				}
				if (difference > 0)
				{
					current[index] = false;
					continue;
				}
				current[index] = true;
				firstRow = area.CurrentRow();
				firstColumn = area.CurrentColumn();
				// The old smallest position is superseded, so current flags from the old first
				// index up to this one are passed to ajsu with false.
				if (first < index)
				{
					yhm.ajsu(first, index, false);
				}
				first = index;
			}
			else
			{
				matched[index] = false;
				current[index] = false;
			}
		}
		// yho ends as the first area at the smallest position, or as the area count when no area
		// contains the cell.
		yho = first;
		return first < yhj.Length;
	}

	public override bool ContainsIndex(int index)
	{
		// Linear index in row-major order: with 4 columns, index 9 is row 2, column 1.
		return ContainsCell(index / columnCount, index % columnCount);
	}

	public override bool MoveNext()
	{
		Cursor2 area;
		// A pending area index in yhq is used once. If that area still holds a cell, the merge
		// restarts at its position through ContainsCell.
		if (yhq > -1)
		{
			area = yhj[yhq];
			if (yhn[yhq])
			{
				yhq = -1;
				return ContainsCell(area.CurrentRow(), area.CurrentColumn());
			}
			yhq = -1;
			return false;
		}
		yhp = null;
		int first = 0;
		int firstRow;
		int firstColumn;
		int difference;
		area = yhj[0];
		FlagSet2 current = yhm;
		FlagSet2 matched = yhn;
		firstRow = rowCount;
		firstColumn = columnCount;
		// Only areas at the last returned position advance. An area holding a later cell keeps it
		// and competes again, and an area that runs out drops from both flag sets.
		if (current[0])
		{
			if (area.MoveNext())
			{
				firstRow = area.CurrentRow();
				firstColumn = area.CurrentColumn();
			}
			else
			{
				matched[0] = false;
				current[0] = false;
				first = yhj.Length;
			}
		}
		else if (matched[0])
		{
			firstRow = area.CurrentRow();
			firstColumn = area.CurrentColumn();
			current[0] = true;
		}
		else
		{
			current[0] = false;
			first = yhj.Length;
		}
		for (int i = 1; i < yhj.Length; i++)
		{
			area = yhj[i];
			if (current[i])
			{
				if (!area.MoveNext())
				{
					matched[i] = false;
					current[i] = false;
					continue;
				}
			}
			else if (!matched[i])
			{
				current[i] = false;
				continue;
			}
			difference = area.CurrentRow() - firstRow;
			if (difference == 0)
			{
				difference = area.CurrentColumn() - firstColumn;
				if (difference == 0)
				{
					current[i] = true;
					continue;
				}
			}
			if (difference > 0)
			{
				current[i] = false;
				continue;
			}
			current[i] = true;
			firstRow = area.CurrentRow();
			firstColumn = area.CurrentColumn();
			if (first < i)
			{
				current.ajsu(first, i, false);
			}
			first = i;
		}
		// The result becomes false once every area is exhausted.
		yho = first;
		return first < yhj.Length;
	}

	public override Cursor2 ShiftRows(int offset)
	{
		Cursor2[] shifted = new Cursor2[yhj.Length];
		for (int i = 0; i < yhj.Length; i++)
		{
			shifted[i] = yhj[i].ShiftRows(offset);
		}
		// Each area is shifted on its own, and the results are joined in a BoundedSequence that
		// shares yhk and yhi; the cached bounds are not carried over.
		return new BoundedSequence(Layout(), Order(), shifted, yhk, yhi);
	}

	public override Cursor2 RebaseAreas(int start, int length, int stride, ValueKind6 layout, ValueKind4 order)
	{
		Cursor2[] rebased = new Cursor2[yhj.Length];
		for (int j = 0; j < yhj.Length; j++)
		{
			// The same start, length and stride pick rows from every area.
			rebased[j] = yhj[j].RowRange(start, length, stride);
		}
		return new BoundedSequence(layout, order, rebased, yhk, yhi);
	}

	public override Cursor2 ShiftColumns(int offset)
	{
		Cursor2[] shifted = new Cursor2[yhj.Length];
		for (int i = 0; i < yhj.Length; i++)
		{
			shifted[i] = yhj[i].ShiftColumns(offset);
		}
		return new BoundedSequence(Layout(), Order(), shifted, yhk, yhi);
	}

	public override Cursor2 ReframeAreas(int start, int length, int stride, ValueKind6 layout, ValueKind4 order)
	{
		Cursor2[] reframed = new Cursor2[yhj.Length];
		for (int j = 0; j < yhj.Length; j++)
		{
			// Like RebaseAreas, but it selects columns of every area.
			reframed[j] = yhj[j].ColumnRange(start, length, stride);
		}
		return new BoundedSequence(layout, order, reframed, yhk, yhi);
	}

	public override Cursor2 WrapWithContext(EvalContext3 context)
	{
		// Bounds are needed first because an empty box makes the wrapper unnecessary, and then
		// this cursor is returned unchanged.
		if ((layoutFlags & 0x80) == 0)
		{
			ComputeBounds();
		}
		if (maxRow < 0)
		{
			return this;
		}
		return new ArrayFormulaNode(this, new CellCursor3(this, yhl), context);
	}

	public override bool IsRowReversed()
	{
		return false;
	}

	public override bool IsColumnReversed()
	{
		return false;
	}

	public override int GetRows()
	{
		return rowCount;
	}

	public override int GetColumns()
	{
		return columnCount;
	}

	public override int GetCellCount()
	{
		return rowCount * columnCount;
	}

	public override bool HasCachedBounds()
	{
		return (layoutFlags & 0x80) != 0;
	}

	public override int GetMinRow()
	{
		// Each bound getter computes all four bounds on first use; later calls read the cached
		// fields.
		if ((layoutFlags & 0x80) == 0)
		{
			ComputeBounds();
		}
		return minRow;
	}

	public override int GetMaxRow()
	{
		if ((layoutFlags & 0x80) == 0)
		{
			ComputeBounds();
		}
		return maxRow;
	}

	public override int GetMinColumn()
	{
		if ((layoutFlags & 0x80) == 0)
		{
			ComputeBounds();
		}
		return minColumn;
	}

	public override int GetMaxColumn()
	{
		if ((layoutFlags & 0x80) == 0)
		{
			ComputeBounds();
		}
		return maxColumn;
	}

	private void ComputeBounds()
	{
		// Setting the flag marks the bounds as cached for every later getter, transpose and copy.
		layoutFlags = (sbyte)(layoutFlags | 0x80);
		Cursor2 area = yhj[0];
		minRow = area.GetMinRow();
		minColumn = area.GetMinColumn();
		maxRow = area.GetMaxRow();
		maxColumn = area.GetMaxColumn();
		for (int i = 1; i < yhj.Length; i++)
		{
			area = yhj[i];
			// A negative minimum means no cell has been seen yet, so the next area's minimum is
			// taken as is; negative minimums from later areas are ignored.
			if (minRow < 0)
			{
				minRow = area.GetMinRow();
			}
			else
			{
				int areaMinRow = area.GetMinRow();
				if (areaMinRow > -1 && areaMinRow < minRow)
				{
					minRow = areaMinRow;
				}
			}
			if (minColumn < 0)
			{
				minColumn = area.GetMinColumn();
			}
			else
			{
				int areaMinColumn = area.GetMinColumn();
				if (areaMinColumn > -1 && areaMinColumn < minColumn)
				{
					minColumn = areaMinColumn;
				}
			}
			// Maximums combine through Math.Max, so an area reporting -1 never lowers them. Areas
			// with no rows (-1) and with rows 3 to 7 give a row range of 3 to 7.
			maxRow = Math.Max(maxRow, area.GetMaxRow());
			maxColumn = Math.Max(maxColumn, area.GetMaxColumn());
		}
	}
}
