/*
 * Represents a rectangular window over a sparse set of cells. The set is a sorted array of flat
 * positions, row * stride + column, in a wider grid, and BinarySearch needs it in ascending order.
 * FillBounds finds the slice StartIndex..EndIndex of that array that can hold the window's cells,
 * plus the row, column and flat bounds of the cells actually present; ApplyBounds stores those
 * eight values. GetAt and GetAtIndex test the bounds and then binary-search the slice. Reset,
 * MoveNext and TryFind walk the slice and skip entries outside the window's columns. ApplyShift
 * and Subset move or narrow the window by recomputing the bounds.
 */
using System;
using System.Runtime.CompilerServices;

internal class SparseRegion : RangeBase
{
	protected readonly int axisSize;

	/// <summary>
	/// Width of the grid that Offsets are numbered in: a position p lies at row p / stride and
	/// column p % stride.
	/// </summary>
	protected readonly int stride;

	protected readonly int rowCount;

	protected readonly int columnCount;

	/// <summary>
	/// rowOrigin and columnOrigin give the window's top-left cell in the grid; ApplyShift can
	/// change them.
	/// </summary>
	protected int rowOrigin;

	protected int columnOrigin;

	/// <summary>
	/// ApplyShift compares the anchors with the evaluation point; a value of -1 keeps that axis
	/// fixed.
	/// </summary>
	protected int rowAnchor;

	protected int columnAnchor;

	/// <summary>
	/// Set by ApplyBounds. It is -1 unless the window is exactly stride columns wide.
	/// </summary>
	protected int flatBase;

	/// <summary>
	/// These bounds are relative to the window, and the flat ones are row * columnCount + column. A
	/// value of -1 means no present cell.
	/// </summary>
	protected int flatLowerBound = -1;

	protected int flatUpperBound = -1;

	protected int rowLowerBound = -1;

	protected int rowUpperBound = -1;

	protected int columnLowerBound = -1;

	protected int columnUpperBound = -1;

	internal SparseRegion(ValueKind6 argb, ValueKind4 cultureInfo, FormulaValue2 white, FormulaValue2 red, int[] arrayOffsets, int minorAxisSize, int rowStride, int rowFrom, int colFrom, int rowTotal, int colTotal, int anchorRow, int anchorColumn, bool blankPresent)
		: this(argb, cultureInfo, white, red, arrayOffsets, minorAxisSize, rowStride, rowFrom, colFrom, rowTotal, colTotal, anchorRow, anchorColumn, blankPresent, ComputeBounds(arrayOffsets, rowStride, rowFrom, colFrom, rowTotal, colTotal))
	{
	}

	protected SparseRegion(ValueKind6 argb, ValueKind4 cultureInfo, FormulaValue2 white, FormulaValue2 red, int[] arrayOffsets, int minorAxisSize, int rowStride, int rowFrom, int colFrom, int rowTotal, int colTotal, int anchorRow, int anchorColumn, bool blankPresent, int[] calced)
		: base(argb, cultureInfo, white, red, arrayOffsets, blankPresent)
	{
		axisSize = minorAxisSize;
		stride = rowStride;
		rowOrigin = rowFrom;
		columnOrigin = colFrom;
		rowCount = rowTotal;
		columnCount = colTotal;
		rowAnchor = anchorRow;
		columnAnchor = anchorColumn;
		ApplyBounds(calced);
	}

	/// <summary>
	/// Copies the slice and all bounds as they are, without searching Offsets again.
	/// </summary>
	protected SparseRegion(SparseRegion orig)
		: base(orig)
	{
		rowOrigin = orig.rowOrigin;
		columnOrigin = orig.columnOrigin;
		rowCount = orig.rowCount;
		columnCount = orig.columnCount;
		axisSize = orig.axisSize;
		stride = orig.stride;
		rowAnchor = orig.rowAnchor;
		columnAnchor = orig.columnAnchor;
		flatBase = orig.flatBase;
		StartIndex = orig.StartIndex;
		EndIndex = orig.EndIndex;
		rowLowerBound = orig.rowLowerBound;
		columnLowerBound = orig.columnLowerBound;
		rowUpperBound = orig.rowUpperBound;
		columnUpperBound = orig.columnUpperBound;
		flatLowerBound = orig.flatLowerBound;
		flatUpperBound = orig.flatUpperBound;
	}

	/// <summary>
	/// The precomputed bounds in arrayOffsets must describe the new origin and size; Subset
	/// computes them that way.
	/// </summary>
	protected SparseRegion(SparseRegion orig, int rangeRowOffset, int rangeColOffset, int width, int height, int[] arrayOffsets)
		: base(orig)
	{
		rowOrigin = rangeRowOffset;
		columnOrigin = rangeColOffset;
		rowCount = width;
		columnCount = height;
		axisSize = orig.axisSize;
		stride = orig.stride;
		rowAnchor = orig.rowAnchor;
		columnAnchor = orig.columnAnchor;
		ApplyBounds(arrayOffsets);
	}

	protected virtual void RebuildIndex()
	{
		ApplyBounds(ComputeBounds(Offsets, stride, rowOrigin, columnOrigin, rowCount, columnCount));
	}

	protected void ApplyBounds(int[] calced)
	{
		// When flatBase is set, MoveNext and TryFind skip column filtering, and CurrentIndex just
		// subtracts rowOrigin * stride.
		flatBase = ((columnCount == stride) ? (rowOrigin * stride) : (-1));
		StartIndex = calced[0];
		EndIndex = calced[1];
		rowLowerBound = calced[2];
		columnLowerBound = calced[3];
		rowUpperBound = calced[4];
		columnUpperBound = calced[5];
		flatLowerBound = calced[6];
		flatUpperBound = calced[7];
	}

	/// <summary>
	/// The offsets are relative to the current origin. The third argument becomes rowCount and the
	/// fourth columnCount, and bounds are recomputed over the same Offsets.
	/// </summary>
	protected virtual SparseRegion Subset(int rowOffset, int colOffset, int width, int height)
	{
		return new SparseRegion(this, rowOrigin + rowOffset, columnOrigin + colOffset, width, height, ComputeBounds(Offsets, stride, rowOrigin + rowOffset, columnOrigin + colOffset, width, height));
	}

	public override Cursor2 Clone()
	{
		return new SparseRegion(this);
	}

	/// <summary>
	/// Ignores ptAnchor and returns the same kind of copy as Clone.
	/// </summary>
	public override Cursor2 CloneFor(EvalContext3 ptAnchor)
	{
		return new SparseRegion(this);
	}

	[SpecialName]
	public override int Rows()
	{
		return rowCount;
	}

	[SpecialName]
	public override int Columns()
	{
		return columnCount;
	}

	/// <summary>
	/// Example: with stride 10, origin (2,3) and columnCount 4, cell (1,2) has flat index 6 and is
	/// looked up as grid position (1+2)*10 + 2+3 = 35.
	/// </summary>
	public override FormulaValue2 GetAt(int dstRow, int dstCol)
	{
		if (dstRow > rowUpperBound || dstRow < rowLowerBound || dstCol > columnUpperBound || dstCol < columnLowerBound)
		{
			return MissingValue;
		}
		// If every present cell shares one row and one column, only one cell is present, and the
		// box test above has already matched it.
		if (rowLowerBound == rowUpperBound && columnLowerBound == columnUpperBound)
		{
			return PresentValue;
		}
		int num = dstRow * columnCount + dstCol;
		// Cheap flat-range test before the binary search over the slice.
		if (num > flatUpperBound || num < flatLowerBound)
		{
			return MissingValue;
		}
		if (Array.BinarySearch(Offsets, StartIndex, EndIndex - StartIndex, (dstRow + rowOrigin) * stride + dstCol + columnOrigin) <= -1)
		{
			return MissingValue;
		}
		return PresentValue;
	}

	/// <summary>
	/// The offset is a window flat index. With columnCount 4 and origin (2,3), offset 6 becomes row
	/// 1+2 = 3 and column 2+3 = 5, so with stride 10 it is position 35.
	/// </summary>
	public override FormulaValue2 GetAtIndex(int offset)
	{
		if (offset > flatUpperBound || offset < flatLowerBound)
		{
			return MissingValue;
		}
		if (flatLowerBound == flatUpperBound)
		{
			return PresentValue;
		}
		int num = offset / columnCount + rowOrigin;
		if (Array.BinarySearch(Offsets, StartIndex, EndIndex - StartIndex, num * stride + offset % columnCount + columnOrigin) <= -1)
		{
			return MissingValue;
		}
		return PresentValue;
	}

	/// <summary>
	/// Puts Position on the first stored entry at or after (row, col) in window order and reports
	/// whether there is one. A target before the first present cell goes straight to StartIndex.
	/// </summary>
	public override bool TryFind(int row, int col)
	{
		if (row > rowUpperBound)
		{
			return false;
		}
		if (row < rowLowerBound)
		{
			Position = StartIndex;
			return true;
		}
		int num = row * columnCount + col;
		if (num > flatUpperBound)
		{
			return false;
		}
		if (num <= flatLowerBound)
		{
			Position = StartIndex;
			return true;
		}
		Position = Array.BinarySearch(Offsets, StartIndex, EndIndex - StartIndex, (row + rowOrigin) * stride + col + columnOrigin);
		if (Position > -1)
		{
			return true;
		}
		// A negative BinarySearch result is the complement of the insertion point, which is the
		// index of the next larger stored position.
		Position = -Position - 1;
		if (Position >= EndIndex)
		{
			return false;
		}
		if (flatBase > -1)
		{
			return true;
		}
		return SeekColumnInRange();
	}

	public override bool TryFindIndex(int offset)
	{
		if (offset > flatUpperBound)
		{
			return false;
		}
		if (offset <= flatLowerBound)
		{
			Position = StartIndex;
			return true;
		}
		int num = offset / columnCount + rowOrigin;
		Position = Array.BinarySearch(Offsets, StartIndex, EndIndex - StartIndex, num * stride + offset % columnCount + columnOrigin);
		if (Position > -1)
		{
			return true;
		}
		Position = -Position - 1;
		if (Position >= EndIndex)
		{
			return false;
		}
		if (flatBase > -1)
		{
			return true;
		}
		return SeekColumnInRange();
	}

	/// <summary>
	/// Moves Position forward to the first entry whose column is inside the window. Example: stride
	/// 10, columnOrigin 3, columnCount 4: position 38 gives column 5, which is skipped; 44 gives
	/// column 1, which is kept. Rows past the window are already cut off by EndIndex.
	/// </summary>
	private bool SeekColumnInRange()
	{
		int num = Offsets[Position] % stride - columnOrigin;
		if (num > -1 && num < columnCount)
		{
			return true;
		}
		Position++;
		while (Position < EndIndex)
		{
			num = Offsets[Position] % stride - columnOrigin;
			if (num > -1 && num < columnCount)
			{
				return true;
			}
			Position++;
		}
		return false;
	}

	/// <summary>
	/// Position sits one before the slice so that the first MoveNext lands on StartIndex. The
	/// Current methods read Offsets[Position], so they are valid only after MoveNext or TryFind has
	/// returned true.
	/// </summary>
	public override void Reset()
	{
		Position = StartIndex - 1;
	}

	public override bool MoveNext()
	{
		Position++;
		if (Position >= EndIndex)
		{
			return false;
		}
		if (flatBase > -1)
		{
			return true;
		}
		return SeekColumnInRange();
	}

	/// <summary>
	/// Example without flatBase: position 35 with stride 10, origin (2,3) and columnCount 4 gives
	/// (3−2)*4 + 5−3 = 6.
	/// </summary>
	[SpecialName]
	public override int CurrentIndex()
	{
		if (flatBase > -1)
		{
			return Offsets[Position] - flatBase;
		}
		int num = Offsets[Position];
		return (num / stride - rowOrigin) * columnCount + num % stride - columnOrigin;
	}

	[SpecialName]
	public override int CurrentRow()
	{
		return Offsets[Position] / stride - rowOrigin;
	}

	[SpecialName]
	public override int CurrentColumn()
	{
		return Offsets[Position] % stride - columnOrigin;
	}

	/// <summary>
	/// In a one-column window the flat index equals the row, so row r becomes a single value.
	/// </summary>
	public override Cursor2 GetRow(int rowOffset)
	{
		if (rowCount == 1)
		{
			return this;
		}
		if (columnCount == 1)
		{
			return new ArrayReference(GetAtIndex(rowOffset), GetPrimaryKind(), GetSecondaryKind(), GetBlankFlag());
		}
		return Subset(rowOffset, 0, 1, columnCount);
	}

	/// <summary>
	/// rowFrom works as a column offset inside row rowOffset and rowTo as the column count of the
	/// result. Asking for the whole of a one-row window returns this window, or a copy with new
	/// kinds when they differ.
	/// </summary>
	public override Cursor2 Window(int rowOffset, int rowFrom, int rowTo, ValueKind6 argb, ValueKind4 cultureInfo)
	{
		if (columnCount == 1)
		{
			return new ArrayReference(GetAtIndex(rowOffset), argb, cultureInfo, GetBlankFlag());
		}
		if (rowCount == 1 && rowFrom == 0 && rowTo == columnCount)
		{
			if (MatchesKinds(argb, cultureInfo))
			{
				return this;
			}
			SparseRegion copy = new SparseRegion(this);
			copy.SetKinds(argb, cultureInfo);
			return copy;
		}
		return Subset(rowOffset, rowFrom, 1, rowTo);
	}

	public override Cursor2 GetColumn(int colOffset)
	{
		if (columnCount == 1)
		{
			return this;
		}
		if (rowCount == 1)
		{
			return new ArrayReference(GetAtIndex(colOffset), GetPrimaryKind(), GetSecondaryKind(), GetBlankFlag());
		}
		return Subset(0, colOffset, rowCount, 1);
	}

	/// <summary>
	/// The column counterpart of Window: colFrom becomes the row offset and colTo the row count of
	/// a one-column Subset.
	/// </summary>
	public override Cursor2 TransposedWindow(int colOffset, int colFrom, int colTo, ValueKind6 argb, ValueKind4 cultureInfo)
	{
		if (rowCount == 1)
		{
			return new ArrayReference(GetAtIndex(colOffset), argb, cultureInfo, GetBlankFlag());
		}
		if (columnCount == 1 && colFrom == 0 && colTo == rowCount)
		{
			if (MatchesKinds(argb, cultureInfo))
			{
				return this;
			}
			SparseRegion copy = new SparseRegion(this);
			copy.SetKinds(argb, cultureInfo);
			return copy;
		}
		return Subset(colFrom, colOffset, colTo, 1);
	}

	[SpecialName]
	public override bool HasRowAnchor()
	{
		return rowAnchor > -1;
	}

	[SpecialName]
	public override bool HasColumnAnchor()
	{
		return columnAnchor > -1;
	}

	/// <summary>
	/// Moves the origin by the change in the anchored coordinates and then rebuilds the bounds.
	/// Example: rowAnchor 5 and ptAnchor.Row 7 move rowOrigin down by 2. The column is also checked
	/// inside the row branch, and the else branch covers a change in the column alone.
	/// </summary>
	public override void ApplyShift(EvalContext3 ptAnchor)
	{
		if (rowAnchor > -1 && ptAnchor.Row != rowAnchor)
		{
			rowOrigin += ptAnchor.Row - rowAnchor;
			rowAnchor = ptAnchor.Row;
			if (columnAnchor > -1 && ptAnchor.Column != columnAnchor)
			{
				columnOrigin += ptAnchor.Column - columnAnchor;
				columnAnchor = ptAnchor.Column;
			}
			RebuildIndex();
		}
		else if (columnAnchor > -1 && ptAnchor.Column != columnAnchor)
		{
			columnOrigin += ptAnchor.Column - columnAnchor;
			columnAnchor = ptAnchor.Column;
			RebuildIndex();
		}
	}

	[SpecialName]
	public override bool IsSparse()
	{
		return true;
	}

	[SpecialName]
	public override int FlatStart()
	{
		return flatLowerBound;
	}

	[SpecialName]
	public override int FlatEnd()
	{
		return flatUpperBound;
	}

	[SpecialName]
	public override int MinRow()
	{
		return rowLowerBound;
	}

	[SpecialName]
	public override int MaxRow()
	{
		return rowUpperBound;
	}

	[SpecialName]
	public override int MinColumn()
	{
		return columnLowerBound;
	}

	[SpecialName]
	public override int MaxColumn()
	{
		return columnUpperBound;
	}

	/// <summary>
	/// Layout of the result: [0] slice start, [1] exclusive slice end, [2] first row, [3] min
	/// column, [4] last row, [5] max column, [6] first flat index, [7] last flat index. All are
	/// relative to the window, and -1 means none.
	/// </summary>
	internal static int[] ComputeBounds(int[] offsets, int rowStride, int rowFrom, int colFrom, int rowTotal, int colTotal)
	{
		int[] array = new int[8];
		FillBounds(offsets, rowStride, rowFrom, colFrom, rowTotal, colTotal, array);
		return array;
	}

	/// <summary>
	/// Example: offsets {12,15,23,31,45}, stride 10, window at (1,2) with 3×3 cells. 12 is found at
	/// index 0, so everything starts at 0. 15 (column 3) and 31 (column -1) are skipped, 23 gives
	/// row 1, column 1, and 45 (row 3) stops the scan. The result is {0,3,0,0,1,1,0,4}. Because the
	/// slice still holds 15, SeekColumnInRange is needed.
	/// </summary>
	internal static void FillBounds(int[] offsets, int rowStride, int rowFrom, int colFrom, int rowTotal, int colTotal, int[] calcedData)
	{
		int flatStart = rowFrom * rowStride + colFrom;
		int index = Array.BinarySearch(offsets, flatStart);
		int startIndex;
		int endIndex;
		int firstRow;
		int lastRow;
		int minColumn;
		int maxColumn;
		int flatEnd;
		if (index < 0)
		{
			// The top-left cell is not stored, so the scan starts at the next larger position.
			// minColumn starts at colTotal so that any in-range column lowers it, and endIndex -1
			// marks that nothing has been found yet.
			index = -index - 1;
			startIndex = index;
			flatStart = -1;
			flatEnd = -1;
			firstRow = -1;
			lastRow = -1;
			maxColumn = -1;
			// Every stored position lies before the window: the result is an empty slice at the
			// end of the array, and every bound is -1.
			if (index == offsets.Length)
			{
				calcedData[0] = index;
				calcedData[1] = index;
				ArrayUtil.FillInts(calcedData, 2, 8, -1);
				return;
			}
			minColumn = colTotal;
			endIndex = -1;
		}
		else
		{
			// The top-left cell is stored, so it is the first present cell at window (0,0), and
			// the scan resumes after it.
			startIndex = index;
			endIndex = index;
			flatStart = 0;
			flatEnd = 0;
			firstRow = 0;
			minColumn = 0;
			lastRow = 0;
			maxColumn = 0;
			index++;
		}
		int lastColumn = (endIndex < 0) ? (-1) : 0;
		while (index < offsets.Length)
		{
			int offset = offsets[index];
			int row = offset / rowStride - rowFrom;
			// Offsets are sorted, so once a row is past the window every later entry is too.
			if (row >= rowTotal)
			{
				break;
			}
			int column = offset % rowStride - colFrom;
			// Entries beside the window in rows it covers are skipped, but they stay inside the
			// slice that is returned.
			if (column >= 0 && column < colTotal)
			{
				if (firstRow < 0)
				{
					firstRow = row;
					startIndex = index;
					flatStart = row * colTotal + column;
				}
				lastRow = row;
				endIndex = index;
				if (column < minColumn)
				{
					minColumn = column;
				}
				if (column > maxColumn)
				{
					maxColumn = column;
				}
				lastColumn = column;
			}
			index++;
		}
		// When nothing matched, the slice is empty at the insertion point. Otherwise endIndex
		// becomes exclusive, and the last flat index uses the column of the last matching entry.
		if (endIndex < 0)
		{
			endIndex = startIndex;
			minColumn = -1;
		}
		else
		{
			endIndex++;
			flatEnd = lastRow * colTotal + lastColumn;
		}
		calcedData[0] = startIndex;
		calcedData[1] = endIndex;
		calcedData[2] = firstRow;
		calcedData[3] = minColumn;
		calcedData[4] = lastRow;
		calcedData[5] = maxColumn;
		calcedData[6] = flatStart;
		calcedData[7] = flatEnd;
	}
}
