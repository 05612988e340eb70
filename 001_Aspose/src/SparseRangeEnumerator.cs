/*
 * Enumerates and queries a rectangular window over sparse, sorted key ranges. A key is row *
 * totalColumns + column, and range i covers keys from starts[i] up to, but not including, ends[i].
 * ComputeBounds clips the ranges to the window and records which range indices, rows, columns and
 * flat positions fall inside it. The cursor then walks local flat positions (row * columnCount +
 * column) one range at a time. GetAtIndex answers single lookups by binary search. Subset and
 * RebuildIndex recompute the bounds against the full arrays.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class SparseRangeEnumerator : SparseRegion
{
	/// <summary>
	/// Exclusive end keys, parallel to the start keys; copies and subsets hold the same array.
	/// </summary>
	private readonly int[] rangeEnds;

	/// <summary>
	/// Local flat position at which MoveNext leaves the current range.
	/// </summary>
	private int segmentEnd;

	private int position;

	internal SparseRangeEnumerator(ValueKind6 valueKind, ValueKind4 resultKind, FormulaValue2 emptyValue, FormulaValue2 filledValue, int[] starts, int[] ends, int origin, int totalColumns, int firstRow, int firstColumn, int rowCount, int columnCount, int maxRow, int maxColumn, bool useProxy)
		: this(valueKind, resultKind, emptyValue, filledValue, starts, ends, origin, totalColumns, firstRow, firstColumn, rowCount, columnCount, maxRow, maxColumn, useProxy, ComputeBounds(starts, ends, totalColumns, firstRow, firstColumn, rowCount, columnCount))
	{
	}

	internal SparseRangeEnumerator(ValueKind6 valueKind, ValueKind4 resultKind, FormulaValue2 emptyValue, FormulaValue2 filledValue, int[] starts, int[] ends, int origin, int totalColumns, int firstRow, int firstColumn, int rowCount, int columnCount, int maxRow, int maxColumn, bool useProxy, int[] bounds)
		: base(valueKind, resultKind, emptyValue, filledValue, starts, origin, totalColumns, firstRow, firstColumn, rowCount, columnCount, maxRow, maxColumn, useProxy, bounds)
	{
		rangeEnds = ends;
		Reset2();
	}

	private SparseRangeEnumerator(SparseRangeEnumerator source)
		: base(source)
	{
		rangeEnds = source.rangeEnds;
		segmentEnd = source.segmentEnd;
		position = source.position;
	}

	private SparseRangeEnumerator(SparseRangeEnumerator source, int firstRow, int firstColumn, int rowCount, int columnCount, int[] bounds)
		: base(source, firstRow, firstColumn, rowCount, columnCount, bounds)
	{
		rangeEnds = source.rangeEnds;
		Reset2();
	}

	protected override void RebuildIndex()
	{
		ApplyBounds(ComputeBounds(bcsq, rangeEnds, atuw, atuz, atva, atux, atuy));
		Reset2();
	}

	/// <summary>
	/// Parks the range index past the window's last range and sets segmentEnd just beyond
	/// flatUpperBound.
	/// </summary>
	protected void Reset2()
	{
		bcst = bcss;
		segmentEnd = flatUpperBound + 1;
	}

	/// <summary>
	/// The offsets are relative to this window, so they are added to its first row and column
	/// before the bounds are recomputed over the full key arrays.
	/// </summary>
	protected override SparseRegion Subset(int rowOffset, int columnOffset, int rowCount, int columnCount)
	{
		return new SparseRangeEnumerator(this, atuz + rowOffset, atva + columnOffset, rowCount, columnCount, ComputeBounds(bcsq, rangeEnds, atuw, atuz + rowOffset, atva + columnOffset, rowCount, columnCount));
	}

	public override Cursor2 Clone()
	{
		return new SparseRangeEnumerator(this);
	}

	/// <summary>
	/// The context is not used; the result is the same copy that Clone makes.
	/// </summary>
	public override Cursor2 CloneFor(EvalContext3 context)
	{
		return new SparseRangeEnumerator(this);
	}

	public override FormulaValue2 GetAt(int row, int column)
	{
		if (row > rowUpperBound || row < rowLowerBound || column > columnUpperBound || column < atvi)
		{
			return bcsn;
		}
		return GetAtIndex(row * atuy + column);
	}

	/// <summary>
	/// Converts a local flat index to a sheet key and binary-searches the window's start keys. With
	/// columnCount 3, firstRow 2, firstColumn 1 and totalColumns 10, index 4 is local (1, 1), so
	/// the key is (1 + 2) * 10 + 1 + 1 = 32. An exact hit is a range start. Otherwise the range
	/// before the insertion point covers the key only if its end key is greater.
	/// </summary>
	public override FormulaValue2 GetAtIndex(int index)
	{
		if (index > flatUpperBound || index < atve)
		{
			return bcsn;
		}
		// With a single range in the window, every in-bounds index counts as inside it.
		if (bcsr + 1 == bcss)
		{
			return bcso;
		}
		int key = (index / atuy + atuz) * atuw + index % atuy + atva;
		int found = Array.BinarySearch(bcsq, bcsr, bcss - bcsr, key);
		if (found > -1)
		{
			return bcso;
		}
		found = -found - 1;
		// No range in the window starts before this key.
		if (found == bcsr)
		{
			return bcsn;
		}
		if (key >= rangeEnds[found - 1])
		{
			return bcsn;
		}
		return bcso;
	}

	[SpecialName]
	public override int CurrentIndex()
	{
		return position;
	}

	/// <summary>
	/// 返回行索引，0开始
	/// </summary>
	[SpecialName]
	public override int CurrentRow()
	{
		return position / atuy;
	}

	[SpecialName]
	public override int CurrentColumn()
	{
		return position % atuy;
	}

	/// <summary>
	/// Starts one before the first flat position, so the first MoveNext lands on it, and then
	/// reloads the end of the first range.
	/// </summary>
	public override void Reset()
	{
		bcst = bcsr;
		if (flatUpperBound < 0)
		{
			position = 0;
			return;
		}
		position = atve - 1;
		if (bcsr + 1 == bcss)
		{
			return;
		}
		// When atvd > -1, keys map to flat positions by subtracting atvd alone, with no row or
		// column clipping.
		if (atvd > -1)
		{
			segmentEnd = rangeEnds[bcst] - atvd;
			return;
		}
		int key = rangeEnds[bcst];
		int row = key / atuw - atuz;
		int column = key % atuw - atva;
		// An end column left of the window maps to the start of its row, and one right of it maps
		// to the start of the next row. With firstRow 0, firstColumn 1, columnCount 3 and
		// totalColumns 10, key 15 gives column 4, so the result is flat 6.
		if (column < 0)
		{
			segmentEnd = row * atuy;
		}
		else if (column >= atuy)
		{
			segmentEnd = (row + 1) * atuy;
		}
		else
		{
			segmentEnd = row * atuy + column;
		}
	}

	/// <summary>
	/// Steps through the current range until segmentEnd, then moves to the next range index.
	/// Returns false once it passes the window's last range.
	/// </summary>
	public override bool MoveNext()
	{
		position++;
		if (position < segmentEnd)
		{
			return true;
		}
		bcst++;
		if (bcst >= bcss)
		{
			return false;
		}
		if (atvd > -1)
		{
			position = bcsq[bcst] - atvd;
			segmentEnd = rangeEnds[bcst] - atvd;
			return true;
		}
		if (LoadSegment())
		{
			return true;
		}
		// Ranges that clip to nothing inside the window are skipped until one loads.
		do
		{
			bcst++;
		}
		while (!LoadSegment());
		return true;
	}

	/// <summary>
	/// Clips range bcst's start and end keys to the window to set position and segmentEnd. Returns
	/// false when the clipped end is not after the start, meaning the range has no cell in the
	/// window.
	/// </summary>
	private bool LoadSegment()
	{
		int key = bcsq[bcst];
		int row = key / atuw - atuz;
		int column = key % atuw - atva;
		if (column < 0)
		{
			position = row * atuy;
		}
		else if (column >= atuy)
		{
			position = (row + 1) * atuy;
		}
		else
		{
			position = row * atuy + column;
		}
		if (bcst + 1 == bcss)
		{
			segmentEnd = flatUpperBound;
			return true;
		}
		key = rangeEnds[bcst];
		row = key / atuw - atuz;
		column = key % atuw - atva;
		if (column < 0)
		{
			segmentEnd = row * atuy;
		}
		else if (column >= atuy)
		{
			segmentEnd = (row + 1) * atuy;
		}
		else
		{
			segmentEnd = row * atuy + column;
			return true;
		}
		return segmentEnd > position;
	}

	public override bool TryFind(int row, int column)
	{
		return TryFindIndex(row * atuy + column);
	}

	/// <summary>
	/// Moves the cursor to index, or failing that to the start of a later range. It reuses the
	/// current range where it can and otherwise binary-searches the start keys. Returns false when
	/// index is past flatUpperBound or the search runs past the last range.
	/// </summary>
	public override bool TryFindIndex(int index)
	{
		if (index > flatUpperBound)
		{
			bcst = bcss;
			return false;
		}
		if (bcsr + 1 == bcss)
		{
			bcst = bcsr;
			position = Math.Max(atve, index);
			return true;
		}
		if (index <= atve)
		{
			Reset();
			return MoveNext();
		}
		if (bcst < bcss)
		{
			if (index == position)
			{
				return true;
			}
			// A backward move inside the current range must still check the range's start. Only a
			// forward move, or a move within the window's first range, can jump directly.
			if (index < segmentEnd)
			{
				if (index > position || bcst == bcsr)
				{
					position = index;
					return true;
				}
				int key = bcsq[bcst];
				if (atvd > -1)
				{
					if (key - atvd <= index)
					{
						position = index;
						return true;
					}
					bcst = Array.BinarySearch(bcsq, bcsr, bcst - bcsr, index + atvd);
				}
				else
				{
					int row = key / atuw - atuz;
					int column = key % atuw - atva;
					key = ((column >= 0) ? ((column < atuy) ? (row * atuy + column) : ((row + 1) * atuy)) : (row * atuy));
					if (index >= key)
					{
						position = index;
						return true;
					}
					bcst = Array.BinarySearch(bcsq, bcsr, bcst - bcsr, (index / atuy + atuz) * atuw + index % atuy + atva);
				}
			}
			else if (index == segmentEnd)
			{
				bcst++;
				if (atvd > -1)
				{
					position = bcsq[bcst] - atvd;
					segmentEnd = rangeEnds[bcst] - atvd;
					return true;
				}
			}
			else
			{
				bcst++;
				if (atvd > -1)
				{
					bcst = Array.BinarySearch(bcsq, bcst, bcss - bcst, index + atvd);
				}
				else
				{
					bcst = Array.BinarySearch(bcsq, bcst, bcss - bcst, (index / atuy + atuz) * atuw + index % atuy + atva);
				}
			}
		}
		else if (atvd > -1)
		{
			bcst = Array.BinarySearch(bcsq, bcsr, bcss - bcsr, index + atvd);
		}
		else
		{
			bcst = Array.BinarySearch(bcsq, bcsr, bcss - bcsr, (index / atuy + atuz) * atuw + index % atuy + atva);
		}
		// A negative search result encodes the insertion point p as -p - 1. The range before p
		// still covers index when its end lies beyond it.
		if (atvd > -1)
		{
			if (bcst < 0)
			{
				bcst = -bcst - 1;
				if (bcst >= bcss)
				{
					return false;
				}
				if (bcst > bcsr)
				{
					segmentEnd = rangeEnds[bcst - 1] - atvd;
					if (segmentEnd > index)
					{
						position = index;
						bcst--;
						return true;
					}
				}
			}
			position = bcsq[bcst] - atvd;
			segmentEnd = rangeEnds[bcst] - atvd;
			return true;
		}
		if (bcst > -1)
		{
			position = index;
			if (bcst + 1 == bcss)
			{
				segmentEnd = flatUpperBound;
				return true;
			}
			int endKey = rangeEnds[bcst];
			int endRow = endKey / atuw - atuz;
			endKey %= atuw;
			endKey -= atva;
			segmentEnd = ((endKey >= 0) ? ((endKey < atuy) ? (endRow * atuy + endKey) : ((endRow + 1) * atuy)) : (endRow * atuy));
			return true;
		}
		bcst = -bcst - 1;
		if (LoadSegment())
		{
			return true;
		}
		do
		{
			bcst++;
		}
		while (!LoadSegment());
		return true;
	}

	private static int[] ComputeBounds(int[] starts, int[] ends, int totalColumns, int rowOffset, int columnOffset, int rowCount, int columnCount)
	{
		int[] result = new int[8];
		ComputeBounds(starts, ends, totalColumns, rowOffset, columnOffset, rowCount, columnCount, result);
		return result;
	}

	/// <summary>
	/// Writes eight values into bounds: the first range index, one past the last range index, the
	/// first local row, the smallest column, the last row, the largest column, and the first and
	/// last local flat positions. The column extremes come from end columns and widen to the full
	/// width whenever a range spans more than one row.
	/// </summary>
	internal static void ComputeBounds(int[] starts, int[] ends, int totalColumns, int rowOffset, int columnOffset, int rowCount, int columnCount, int[] bounds)
	{
		// The search starts at column 0 of the window's first row. A range that starts earlier but
		// ends after that key is stepped back into, since it still overlaps the window.
		int startKey = rowOffset * totalColumns;
		int index = Array.BinarySearch(starts, startKey);
		int lastIndex = -1;
		int firstFlat = -1;
		int firstRow = -1;
		int lastRow = -1;
		int lastFlat = -1;
		int maxColumn = -1;
		int minColumn = columnCount;
		if (index < 0)
		{
			index = -index - 1;
			if (index > 0 && ends[index - 1] > startKey)
			{
				index--;
			}
		}
		int firstIndex = index;
		int lastColumn = -1;
		if (columnCount == totalColumns)
		{
			for (; index < starts.Length; index++)
			{
				int key = starts[index];
				int row = key / totalColumns - rowOffset;
				if (row >= rowCount)
				{
					break;
				}
				int column;
				// A range that begins above the window is clipped to local (0, 0).
				if (row < 0)
				{
					row = 0;
					column = 0;
				}
				else
				{
					column = key % totalColumns - columnOffset;
				}
				int endRow;
				int endColumn;
				// An end key one past the start marks a single cell. Otherwise the exclusive end
				// becomes the last covered cell: with totalColumns 10 and no offsets, range [12,
				// 25) ends at row 2, column 4. An end at column 0 backs up to the previous row's
				// last column.
				if (ends[index] == key + 1)
				{
					endRow = row;
					endColumn = column;
				}
				else
				{
					key = ends[index];
					endRow = key / totalColumns - rowOffset;
					endColumn = key % totalColumns - columnOffset;
					if (endColumn > 0)
					{
						endColumn--;
					}
					else
					{
						endRow--;
						endColumn = columnCount - 1;
					}
					if (endRow >= rowCount)
					{
						endRow = rowCount - 1;
						endColumn = columnCount - 1;
					}
					if (endRow > row)
					{
						minColumn = 0;
						maxColumn = columnCount - 1;
					}
				}
				if (firstRow < 0)
				{
					firstRow = row;
					firstIndex = index;
					firstFlat = row * columnCount + column;
				}
				lastRow = endRow;
				lastIndex = index;
				if (endColumn < minColumn)
				{
					minColumn = endColumn;
				}
				if (endColumn > maxColumn)
				{
					maxColumn = endColumn;
				}
				lastColumn = endColumn;
			}
		}
		else
		{
			for (; index < starts.Length; index++)
			{
				int key = starts[index];
				int row = key / totalColumns - rowOffset;
				if (row >= rowCount)
				{
					break;
				}
				int column;
				bool singleCell;
				if (row < 0)
				{
					row = 0;
					column = 0;
					singleCell = false;
				}
				else
				{
					singleCell = ends[index] == key + 1;
					column = key % totalColumns - columnOffset;
					// For a range that starts right of the window, a single cell is dropped. A
					// longer range moves to column 0 of the next row, or ends the scan if it is on
					// the window's last row.
					if (column >= columnCount)
					{
						if (singleCell)
						{
							continue;
						}
						if (row == rowCount - 1)
						{
							break;
						}
						row++;
						column = 0;
					}
					else if (column < 0)
					{
						if (singleCell)
						{
							continue;
						}
						column = 0;
					}
				}
				int endRow;
				int endColumn;
				if (singleCell)
				{
					endRow = row;
					endColumn = column;
				}
				else
				{
					key = ends[index];
					endRow = key / totalColumns - rowOffset;
					endColumn = key % totalColumns - columnOffset;
					if (endColumn <= 0)
					{
						endRow--;
						endColumn = columnCount - 1;
					}
					else
					{
						endColumn = ((endColumn < columnCount) ? (endColumn - 1) : (columnCount - 1));
					}
					if (endRow < row)
					{
						continue;
					}
					if (endRow >= rowCount)
					{
						endRow = rowCount - 1;
						endColumn = columnCount - 1;
					}
					if (endRow > row)
					{
						minColumn = 0;
						maxColumn = columnCount - 1;
					}
				}
				if (firstRow < 0)
				{
					firstRow = row;
					firstIndex = index;
					firstFlat = row * columnCount + column;
				}
				lastRow = endRow;
				lastIndex = index;
				if (endColumn < minColumn)
				{
					minColumn = endColumn;
				}
				if (endColumn > maxColumn)
				{
					maxColumn = endColumn;
				}
				lastColumn = endColumn;
			}
		}
		// When no range intersects the window, both indices equal firstIndex and entries 2 to 7
		// are all -1.
		if (lastIndex < 0)
		{
			lastIndex = firstIndex;
			minColumn = -1;
		}
		else
		{
			lastFlat = lastRow * columnCount + lastColumn;
			lastIndex++;
		}
		bounds[0] = firstIndex;
		bounds[1] = lastIndex;
		bounds[2] = firstRow;
		bounds[3] = minColumn;
		bounds[4] = lastRow;
		bounds[5] = maxColumn;
		bounds[6] = firstFlat;
		bounds[7] = lastFlat;
	}
}
