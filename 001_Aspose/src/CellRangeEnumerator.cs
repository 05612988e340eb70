/// <summary>
/// Presents a rectangular cell range, possibly spanning several sheets, as a two-dimensional array
/// of cell references, with the sheets stacked one above another so the array has rowCount rows per
/// sheet. The constructor orders the corners and, for a multi-sheet range, keeps a one-sheet
/// ArrayCellInfo whose sheet bounds Reset, MoveNext and HasElement rewrite as the cursor moves, so
/// CurrentElement reads the sheet from that state. MoveNext walks columns, then rows, then sheets,
/// while GetElement builds a reference for any position without moving the cursor. Row and Column
/// slicing return this, a relaid-out copy, or a new enumerator over a narrower range.
/// </summary>
internal sealed class CellRangeEnumerator : ArrayView
{
	private readonly int minRow;

	private readonly int maxRow;

	private readonly int minColumn;

	private readonly int maxColumn;

	private readonly int firstSheet;

	private readonly int lastSheet;

	/// <summary>
	/// Rows per sheet; a stacked row index is divided by it to find the sheet, and the remainder is
	/// the row within that sheet.
	/// </summary>
	private readonly int rowCount;

	/// <summary>
	/// Null when the range carries no sheet information; for a multi-sheet range it names one sheet
	/// at a time, and that sheet is rewritten during iteration.
	/// </summary>
	private ArrayCellInfo sheetInfo;

	private int currentSheet;

	private int currentRow;

	private int currentColumn;

	public CellRangeEnumerator(ValueKind6 kind, ValueKind4 order, CellRange range)
		: base(kind, order)
	{
		sheetInfo = range.wsz();
		if (sheetInfo != null)
		{
			firstSheet = sheetInfo.bfti;
			lastSheet = sheetInfo.bftj;
			// A multi-sheet range keeps info narrowed to the first sheet, so references built from
			// it name a single sheet.
			if (lastSheet > firstSheet)
			{
				sheetInfo = new ArrayCellInfo(sheetInfo.bfth, (ushort)firstSheet, (ushort)firstSheet);
			}
		}
		else
		{
			firstSheet = -1;
			lastSheet = -1;
		}
		int start = range.wtb();
		int end = range.wtg();
		// Corners may arrive in either order; rows 7 and 3 give minRow 3 and maxRow 7.
		if (start > end)
		{
			minRow = end;
			maxRow = start;
		}
		else
		{
			minRow = start;
			maxRow = end;
		}
		start = range.wtc();
		end = range.wth();
		if (start > end)
		{
			minColumn = end;
			maxColumn = start;
		}
		else
		{
			minColumn = start;
			maxColumn = end;
		}
		rowCount = maxRow - minRow + 1;
		Reset();
	}

	/// <summary>
	/// Takes over the bounds and the current position, so the copy continues from the same cell;
	/// Transpose and Diagonal both return such a copy with unchanged bounds.
	/// </summary>
	internal CellRangeEnumerator(CellRangeEnumerator source)
		: base(source.layoutFlags)
	{
		minRow = source.minRow;
		maxRow = source.maxRow;
		minColumn = source.minColumn;
		maxColumn = source.maxColumn;
		firstSheet = source.firstSheet;
		lastSheet = source.lastSheet;
		rowCount = source.rowCount;
		sheetInfo = source.sheetInfo;
		currentSheet = source.currentSheet;
		currentRow = source.currentRow;
		currentColumn = source.currentColumn;
	}

	public override Cursor2 Transpose()
	{
		return new CellRangeEnumerator(this);
	}

	public override Cursor2 Diagonal(EvalContext3 context)
	{
		return new CellRangeEnumerator(this);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsReversed()
	{
		// Bit 0x80 of the layout flags holds the reversed state, and the setter changes the same
		// bit.
		return (layoutFlags & 0x80) != 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void IsReversed(bool value)
	{
		this.SetFlag(128, value);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int Rows()
	{
		// Sheets are stacked vertically, so 5 rows on 3 sheets give 15 rows.
		return rowCount * (lastSheet - firstSheet + 1);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int Columns()
	{
		return maxColumn - minColumn + 1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsScalar()
	{
		return minRow == maxRow && minColumn == maxColumn && lastSheet == firstSheet;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsColumnVector()
	{
		// True when there is one row on one sheet.
		return rowCount < 2 && lastSheet == firstSheet;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsRowVector()
	{
		// True when there is one column, whatever the row or sheet count.
		return minColumn == maxColumn;
	}

	public override FormulaValue2 GetElement(int row, int column)
	{
		// A single row on a single sheet, or a single column, is broadcast: any index on that axis
		// reads index 0, so row 5 of a one-row range reads its only row.
		if (rowCount == 1 && lastSheet == firstSheet)
		{
			row = 0;
		}
		if (minColumn == maxColumn)
		{
			column = 0;
		}
		ArrayCellInfo info = sheetInfo;
		ushort sheet;
		// With several sheets the stacked row picks the sheet; with rowCount 3 and firstSheet 2,
		// row 4 gives sheet 3 and row 1 within it. A fresh info is built, so the iteration state
		// in sheetInfo is left alone.
		if (firstSheet < lastSheet)
		{
			if (row < rowCount)
			{
				sheet = (ushort)firstSheet;
			}
			else
			{
				sheet = (ushort)(firstSheet + row / rowCount);
				row %= rowCount;
			}
			info = new ArrayCellInfo(sheetInfo.bfth, sheet, sheet);
		}
		CellRange cell;
		if (info == null)
		{
			cell = CellRange.wst(minRow + row, minColumn + column);
		}
		else
		{
			cell = CellRange.wst(info, minRow + row, minColumn + column);
		}
		return new ReferenceExpression(ValueKind6.Reference, cell);
	}

	public override void Reset()
	{
		currentSheet = firstSheet;
		currentRow = minRow;
		// Column starts one before minColumn so the first MoveNext lands on the first cell.
		currentColumn = minColumn - 1;
		if (firstSheet < lastSheet)
		{
			// Rewinds the sheet bounds to the first sheet along with the position.
			sheetInfo.bfti = sheetInfo.bftj = (ushort)firstSheet;
		}
	}

	public override bool HasElement(int row, int column)
	{
		// Positions the cursor on a stacked (row, column) pair; any column past the right edge
		// wraps to minColumn of the next row, a row past maxRow moves to the next sheet, and
		// stepping past lastSheet returns false.
		currentSheet = firstSheet + row / rowCount;
		currentRow = minRow + row % rowCount;
		currentColumn = minColumn + column;
		if (currentColumn > maxColumn)
		{
			currentRow++;
			if (currentRow > maxRow)
			{
				currentSheet++;
				if (currentSheet > lastSheet)
				{
					return false;
				}
				currentRow = minRow;
			}
			currentColumn = minColumn;
		}
		if (firstSheet < lastSheet)
		{
			sheetInfo.bfti = sheetInfo.bftj = (ushort)currentSheet;
		}
		return true;
	}

	public override bool HasIndex(int index)
	{
		// Splits a row-major index: with 3 columns, index 7 is row 2, column 1.
		int columns = Columns();
		int column = index % columns;
		int row = index / columns;
		return HasElement(row, column);
	}

	public override bool MoveNext()
	{
		// Steps column first, then row, then sheet; after the last cell of the last sheet it
		// returns false and keeps returning false until Reset.
		if (currentSheet <= lastSheet)
		{
			if (currentRow <= maxRow)
			{
				if (currentColumn < maxColumn)
				{
					currentColumn++;
					return true;
				}
				currentRow++;
				if (currentRow <= maxRow)
				{
					currentColumn = minColumn;
					return true;
				}
			}
			currentSheet++;
			if (currentSheet <= lastSheet)
			{
				// Moves the sheet bounds so CurrentElement names the new sheet.
				if (firstSheet < lastSheet)
				{
					sheetInfo.bfti = sheetInfo.bftj = (ushort)currentSheet;
				}
				currentRow = minRow;
				currentColumn = minColumn;
				return true;
			}
		}
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override FormulaValue2 CurrentElement()
	{
		CellRange cell;
		if (sheetInfo == null)
		{
			cell = CellRange.wst(currentRow, currentColumn);
		}
		else
		{
			cell = CellRange.wst(sheetInfo, currentRow, currentColumn);
		}
		return new ReferenceExpression(ValueKind6.Reference, cell);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int CurrentRow()
	{
		// Stacked row: the offset within the sheet plus rowCount for each earlier sheet.
		return currentRow - minRow + rowCount * (currentSheet - firstSheet);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int CurrentColumn()
	{
		return currentColumn - minColumn;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int LinearIndex()
	{
		// Row-major position: with rowCount 2 and 3 columns, the second sheet's second row and
		// third column give (1 + 2) * 3 + 2 = 11.
		return (currentRow - minRow + rowCount * (currentSheet - firstSheet)) * (maxColumn - minColumn + 1) + currentColumn - minColumn;
	}

	public override Cursor2 Row(int index)
	{
		// A single-row range returns itself for any index.
		if (minRow == maxRow)
		{
			return this;
		}
		return RowRangeWith(index, 0, maxColumn - minColumn + 1, Layout(), Order());
	}

	public override Cursor2 RowRangeWith(int row, int column, int count, ValueKind6 kind, ValueKind4 order)
	{
		// Asking for the whole width of a single-row range reuses this enumerator, or a copy with
		// the requested layout.
		if (minRow == maxRow && column == 0 && count == Columns())
		{
			if (HasLayout(kind, order))
			{
				return this;
			}
			CellRangeEnumerator copy = new CellRangeEnumerator(this);
			copy.SetLayout(kind, order);
			return copy;
		}
		ushort sheet;
		ArrayCellInfo info;
		// The stacked row selects one sheet, and row becomes relative to that sheet.
		if (firstSheet < lastSheet)
		{
			sheet = (ushort)(firstSheet + row / rowCount);
			info = new ArrayCellInfo(sheetInfo.bfth, sheet, sheet);
			row %= rowCount;
		}
		else
		{
			info = sheetInfo;
		}
		int absoluteRow = minRow + row;
		column += minColumn;
		CellRange range;
		if (info == null)
		{
			// Builds a one-row range count cells wide, starting at the column offset from
			// minColumn.
			range = CellRange.wst(absoluteRow, column, absoluteRow, column + count - 1);
		}
		else
		{
			range = CellRange.wst(info, absoluteRow, column, absoluteRow, column + count - 1);
		}
		return new CellRangeEnumerator(kind, order, range);
	}

	public override Cursor2 Column(int index)
	{
		if (minColumn == maxColumn)
		{
			return this;
		}
		return ColumnRangeWith(index, 0, maxRow - minRow + 1, Layout(), Order());
	}

	public override Cursor2 ColumnRangeWith(int column, int row, int count, ValueKind6 kind, ValueKind4 order)
	{
		// Asking for the full height of a single-column range reuses this enumerator, or a copy
		// with the requested layout.
		if (minColumn == maxColumn && row == 0 && count == maxRow - minRow + 1)
		{
			if (HasLayout(kind, order))
			{
				return this;
			}
			CellRangeEnumerator copy = new CellRangeEnumerator(this);
			copy.SetLayout(kind, order);
			return copy;
		}
		ArrayCellInfo info;
		// A column slice keeps every sheet of the range; row and count are taken relative to
		// minRow within a sheet.
		if (firstSheet < lastSheet)
		{
			info = new ArrayCellInfo(sheetInfo.bfth, (ushort)firstSheet, (ushort)lastSheet);
		}
		else
		{
			info = sheetInfo;
		}
		int absoluteColumn = minColumn + column;
		row += minRow;
		CellRange range;
		if (info == null)
		{
			range = CellRange.wst(row, absoluteColumn, row + count - 1, absoluteColumn);
		}
		else
		{
			range = CellRange.wst(info, row, absoluteColumn, row + count - 1, absoluteColumn);
		}
		return new CellRangeEnumerator(kind, order, range);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool HasCurrent()
	{
		// Reports a current element whatever the cursor position.
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int FirstRow()
	{
		return 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int FirstColumn()
	{
		return 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int LastRow()
	{
		return Rows() - 1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int LastColumn()
	{
		return Columns() - 1;
	}
}
