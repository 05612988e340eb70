/// <summary>
/// Walks the stored cells of a rectangular sheet range, kept as a sorted list of row records, in
/// row-major order, skipping cells that IsFormulaTerminator rejects. Rows and columns handed out
/// are relative to startRow/startColumn, while firstColumn/lastColumn hold absolute columns and
/// rowPosition indexes the row list. Flag 0x100 in layoutFlags marks the occupied bounds as known;
/// the bound getters call ComputeBounds to narrow them to existing cells, and when one cell remains
/// its converted value is cached so Reset and MoveNext yield it without enumerating. Values are
/// converted lazily in CurrentElement and cached until the cursor moves.
/// </summary>
internal sealed class CellRangeIterator2 : ExpressionBase
{
	private readonly EntryList3 rows;

	private readonly int startRow;

	private readonly int endRow;

	private readonly short startColumn;

	private readonly short endColumn;

	private RangeEnumerator cellEnumerator;

	private int rowPosition;

	private int firstRowPosition;

	private int lastRowPosition;

	private int firstRow;

	private int lastRow;

	private int firstColumn;

	private int lastColumn;

	private CellRecord4 currentCell;

	private FormulaValue2 currentValue;

	private int currentRow = -1;

	private int currentColumn = -1;

	public CellRangeIterator2(ValueKind6 layout, ValueKind4 order, EvalContext3 context, EntryList3 rowList, int startRow, int startColumn, int endRow, int endColumn)
		: base(layout, order, context, rowList.isMarked)
	{
		rows = rowList;
		this.startRow = startRow;
		this.startColumn = (short)startColumn;
		this.endRow = endRow;
		this.endColumn = (short)endColumn;
		firstColumn = this.startColumn;
		lastColumn = this.endColumn;
		// A miss is treated as returning -(insertion point)-1, so it maps to the first stored row
		// after startRow. With stored rows 2,5,9 and startRow 3, that gives position 1, which is
		// row 5.
		firstRowPosition = rowList.IndexOfValue(startRow);
		if (firstRowPosition < 0)
		{
			firstRowPosition = -firstRowPosition - 1;
		}
		// On a miss, -result-2 gives the last stored row before endRow. With rows 2,5,9 and endRow
		// 8, the insertion point is 2, the result -3 and the position 1.
		lastRowPosition = rowList.IndexOfValue(endRow);
		if (lastRowPosition < 0)
		{
			lastRowPosition = -lastRowPosition - 2;
		}
		// No stored row falls in the range. The bounds are marked known and empty, so the getters
		// return -1, and MoveNext finds rowPosition 0 past lastRowPosition -1.
		if (lastRowPosition < firstRowPosition)
		{
			layoutFlags |= 256;
			firstRowPosition = -1;
			lastRowPosition = -1;
			firstRow = -1;
			lastRow = -1;
			return;
		}
		RecordBuffer row = rowList.GetEntryAt(firstRowPosition);
		firstRow = row.GetRowIndex() - this.startRow;
		// With a single stored row the enumerator is made here, because Reset only rewinds it in
		// that case.
		if (lastRowPosition > firstRowPosition)
		{
			lastRow = rowList.GetEntryAt(lastRowPosition).GetRowIndex() - this.startRow;
		}
		else
		{
			lastRow = firstRow;
			cellEnumerator = row.GetCellRange(startColumn, endColumn);
		}
		rowPosition = firstRowPosition - 1;
	}

	private CellRangeIterator2(CellRangeIterator2 other, EvalContext3 context)
		: base((ExpressionBase)other, context)
	{
		rows = other.rows;
		startRow = other.startRow;
		startColumn = other.startColumn;
		endRow = other.endRow;
		endColumn = other.endColumn;
		cellEnumerator = other.cellEnumerator;
		firstRowPosition = other.firstRowPosition;
		lastRowPosition = other.lastRowPosition;
		firstRow = other.firstRow;
		lastRow = other.lastRow;
		firstColumn = other.firstColumn;
		lastColumn = other.lastColumn;
		currentCell = other.currentCell;
		currentValue = other.currentValue;
		rowPosition = other.rowPosition;
	}

	public override Cursor2 Transpose()
	{
		return new CellRangeIterator2(this, Owner);
	}

	public override Cursor2 Diagonal(EvalContext3 context)
	{
		return new CellRangeIterator2(this, context);
	}

	public override int Rows()
	{
		return endRow - startRow + 1;
	}

	public override int Columns()
	{
		return endColumn - startColumn + 1;
	}

	public override int Count()
	{
		return Rows() * Columns();
	}

	public override bool IsScalar()
	{
		return false;
	}

	public override bool IsColumnVector()
	{
		return false;
	}

	public override bool IsRowVector()
	{
		return false;
	}

	public override FormulaValue2 GetElement(int row, int column)
	{
		// The row and column are relative, and rows outside the occupied span yield ResultScope.
		if (row < firstRow || row > lastRow)
		{
			return ResultScope;
		}
		column += startColumn;
		// Column limits are checked only once the bounds are known; a one-cell range then returns
		// the cached value.
		if ((layoutFlags & 0x100) != 0)
		{
			if (column < firstColumn || column > lastColumn)
			{
				return ResultScope;
			}
			if (firstRow == lastRow && firstColumn == lastColumn)
			{
				return currentValue;
			}
		}
		int position = rows.IndexOfValue(row + startRow);
		if (position < 0)
		{
			return ResultScope;
		}
		return ResolveToken(rows.GetEntryAt(position), column);
	}

	public override void Reset()
	{
		if (firstRow < 0)
		{
			return;
		}
		// A single known cell is signalled by rowPosition -1, which MoveNext answers with one true
		// before moving past the end.
		if (firstRow == lastRow)
		{
			if ((layoutFlags & 0x100) != 0 && firstColumn == lastColumn)
			{
				rowPosition = -1;
				return;
			}
			// One row with several cells reuses the enumerator built by the constructor or
			// ComputeBounds.
			rowPosition = firstRowPosition;
			currentRow = firstRow;
			cellEnumerator.Reset();
			return;
		}
		rowPosition = firstRowPosition;
		RecordBuffer row = rows.GetEntryAt(rowPosition);
		currentRow = row.GetRowIndex() - startRow;
		cellEnumerator = row.GetCellRange(firstColumn, lastColumn);
	}

	public override bool MoveNext()
	{
		// Steps in order: finished, the cached single cell, the next cell in the current row, then
		// the next stored row with a qualifying cell.
		if (rowPosition > lastRowPosition)
		{
			return false;
		}
		if (rowPosition < 0)
		{
			rowPosition = lastRowPosition + 1;
			return true;
		}
		if (MoveToNextCell())
		{
			return true;
		}
		rowPosition++;
		if (rowPosition > lastRowPosition)
		{
			return false;
		}
		return MoveToNextRow();
	}

	/// <summary>
	/// Moves the cursor toward (row, column) and reports whether it now rests on a cell. A true
	/// result may rest on a later cell, so CurrentRow and CurrentColumn show where it landed. A row
	/// past the range ends iteration, and a row before it restarts at the first cell.
	/// </summary>
	public override bool HasElement(int row, int column)
	{
		if (row > lastRow)
		{
			rowPosition = lastRowPosition + 1;
			return false;
		}
		if (row < firstRow)
		{
			Reset();
			return MoveNext();
		}
		if (row == currentRow)
		{
			if (column == currentColumn)
			{
				return true;
			}
			column += startColumn;
			// MoveTo looks for the absolute column in the current row. If that fails or hits a
			// terminator, the cursor steps to the next cell, then to later rows unless this is the
			// last row.
			if (cellEnumerator.MoveTo(column))
			{
				currentCell = cellEnumerator.Current();
				if (!IsFormulaTerminator(currentCell))
				{
					currentColumn = currentCell.Column - startColumn;
					currentValue = null;
					return true;
				}
			}
			if (MoveToNextCell())
			{
				return true;
			}
			rowPosition++;
			if (row == lastRow)
			{
				return false;
			}
		}
		else
		{
			// For another row, a missing row maps to the next stored row. The cursor then lands on
			// that row's first qualifying cell, not on the requested column.
			rowPosition = rows.IndexOfValue(row + startRow);
			if (rowPosition < 0)
			{
				rowPosition = -rowPosition - 1;
				if (rowPosition > lastRowPosition)
				{
					return false;
				}
			}
		}
		return MoveToNextRow();
	}

	public override bool HasIndex(int index)
	{
		int columns = Columns();
		// With 4 columns, index 9 is row 2, column 1.
		int column = index % columns;
		int row = index / columns;
		return HasElement(row, column);
	}

	private bool MoveToNextCell()
	{
		// Clearing currentValue makes CurrentElement convert the new cell on demand.
		while (cellEnumerator.MoveNext())
		{
			currentCell = cellEnumerator.Current();
			if (!IsFormulaTerminator(currentCell))
			{
				currentColumn = currentCell.Column - startColumn;
				currentValue = null;
				return true;
			}
		}
		return false;
	}

	private bool MoveToNextRow()
	{
		// currentRow changes only when a row yields a cell, so on false it keeps its previous
		// value.
		RecordBuffer row = rows.GetEntryAt(rowPosition);
		cellEnumerator = row.GetCellRange(firstColumn, lastColumn);
		if (MoveToNextCell())
		{
			currentRow = row.GetRowIndex() - startRow;
			return true;
		}
		rowPosition++;
		while (rowPosition <= lastRowPosition)
		{
			row = rows.GetEntryAt(rowPosition);
			cellEnumerator = row.GetCellRange(firstColumn, lastColumn);
			if (MoveToNextCell())
			{
				currentRow = row.GetRowIndex() - startRow;
				return true;
			}
			rowPosition++;
		}
		return false;
	}

	public override FormulaValue2 CurrentElement()
	{
		if (currentValue == null)
		{
			currentValue = ValueConverter2.ConvertCellItem(currentCell, Owner);
		}
		return currentValue;
	}

	public override int CurrentRow()
	{
		return currentRow;
	}

	public override int CurrentColumn()
	{
		return currentColumn;
	}

	public override int LinearIndex()
	{
		// This is a row-major index: currentRow 2 and currentColumn 1 in a 4-column range give 9.
		return currentRow * (endColumn - startColumn + 1) + currentColumn;
	}

	public override Cursor2 Row(int row)
	{
		int position = rows.IndexOfValue(row + startRow);
		if (position < 0)
		{
			// A row with no record appears as a 1-by-Columns() array of NullRef.
			return new BroadcastArray((FormulaValue2)NullTypeMarker.NullRef, Layout(), Order(), 1, Columns());
		}
		return new CursorRangeView(Layout(), Order(), Owner, rows.GetEntryAt(position), startColumn, endColumn, rows.isMarked);
	}

	public override Cursor2 RowRangeWith(int row, int column, int count, ValueKind6 layout, ValueKind4 order)
	{
		int position = rows.IndexOfValue(row + startRow);
		if (position < 0)
		{
			return new BroadcastArray((FormulaValue2)NullTypeMarker.NullRef, layout, order, 1, count);
		}
		// The column is relative; the view covers count absolute columns starting there.
		column += startColumn;
		return new CursorRangeView(layout, order, Owner, rows.GetEntryAt(position), column, column + count - 1, rows.isMarked);
	}

	public override Cursor2 Column(int column)
	{
		return new RangeIndexSet(Layout(), Order(), Owner, rows, column + startColumn, startRow, endRow);
	}

	public override Cursor2 ColumnRangeWith(int column, int row, int count, ValueKind6 layout, ValueKind4 order)
	{
		row += startRow;
		return new RangeIndexSet(layout, order, Owner, rows, column + startColumn, row, row + count - 1);
	}

	public override bool HasCurrent()
	{
		return (layoutFlags & 0x100) != 0;
	}

	public override int FirstRow()
	{
		if ((layoutFlags & 0x100) == 0)
		{
			ComputeBounds();
		}
		return firstRow;
	}

	public override int LastRow()
	{
		if ((layoutFlags & 0x100) == 0)
		{
			ComputeBounds();
		}
		return lastRow;
	}

	public override int FirstColumn()
	{
		if ((layoutFlags & 0x100) == 0)
		{
			ComputeBounds();
		}
		// firstColumn is absolute, so it is converted back to a relative column.
		return firstColumn - startColumn;
	}

	public override int LastColumn()
	{
		if ((layoutFlags & 0x100) == 0)
		{
			ComputeBounds();
		}
		return lastColumn - startColumn;
	}

	public override int FirstIndex()
	{
		if ((layoutFlags & 0x100) == 0)
		{
			ComputeBounds();
		}
		return firstRow * (endColumn - startColumn + 1) + firstColumn - startColumn;
	}

	public override int LastIndex()
	{
		if ((layoutFlags & 0x100) == 0)
		{
			ComputeBounds();
		}
		return lastRow * (endColumn - startColumn + 1) + lastColumn - startColumn;
	}

	private void ComputeBounds()
	{
		// The flag is set before the scan so the getters do not rescan. firstColumn and lastColumn
		// start one past each end, so the first cell found replaces them.
		layoutFlags |= 256;
		firstColumn = endColumn + 1;
		lastColumn = startColumn - 1;
		firstRow = -1;
		int lastFoundPosition = 0;
		for (int position = firstRowPosition; position <= lastRowPosition; position++)
		{
			RecordBuffer row = rows.GetEntryAt(position);
			// Until some row has a cell at startColumn, each row is searched from the left for its
			// first cell in range. While lastColumn is short of endColumn, the row is searched
			// again from that hit for its last cell. FindColumn reports the found column through
			// Token.Column, and a result above -1 counts as a hit.
			if (firstColumn > startColumn)
			{
				Token.Column = startColumn;
				int found = row.FindColumn(Token, -1, (short)-1, true, false);
				if (found > -1)
				{
					if (firstColumn > Token.Column)
					{
						firstColumn = Token.Column;
					}
					if (firstRow < 0)
					{
						// firstRow and lastRow hold absolute row indexes during the scan and are
						// made relative at the end.
						firstRow = row.GetRowIndex();
						firstRowPosition = position;
						lastColumn = firstColumn;
					}
					lastRow = row.GetRowIndex();
					lastFoundPosition = position;
					if (lastColumn < endColumn)
					{
						short foundColumn = Token.Column;
						Token.Column = endColumn;
						row.FindColumn(Token, found, foundColumn, true, true);
						if (lastColumn < Token.Column)
						{
							lastColumn = Token.Column;
						}
					}
				}
			}
			else
			{
				// Once the leftmost column is reached, only the right edge can still grow, so just
				// the last-cell search runs.
				Token.Column = endColumn;
				if (row.FindColumn(Token, -1, (short)-1, true, true) > -1)
				{
					if (lastColumn < Token.Column)
					{
						lastColumn = Token.Column;
					}
					if (firstRow < 0)
					{
						firstRow = row.GetRowIndex();
						firstRowPosition = position;
					}
					lastRow = row.GetRowIndex();
					lastFoundPosition = position;
				}
			}
		}
		// With no occupied cell, every bound is -1.
		if (firstRow < 0)
		{
			lastRow = -1;
			firstColumn = -1;
			lastColumn = -1;
			return;
		}
		// The position span is narrowed to the last row that had cells.
		lastRowPosition = lastFoundPosition;
		if (firstRow == lastRow)
		{
			// A single cell is fetched and converted once for GetElement, Reset and MoveNext. A
			// single row with several cells needs an enumerator because Reset rewinds it instead
			// of building one.
			if (firstColumn == lastColumn)
			{
				currentCell = rows.ExtractRange(firstRow, firstColumn);
				currentValue = ValueConverter2.ConvertCellItem(currentCell, Owner);
			}
			else
			{
				RecordBuffer row = rows.GetEntryAt(firstRowPosition);
				cellEnumerator = row.GetCellRange(startColumn, endColumn);
			}
			firstRow -= startRow;
			lastRow = firstRow;
			return;
		}
		firstRow -= startRow;
		lastRow -= startRow;
	}
}
