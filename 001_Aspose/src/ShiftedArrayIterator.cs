/*
 * Presents a rectangular window over an array of per-column value buffers as a formula cursor, and
 * yields the default value wherever the window falls outside the data. Window cell (row, column)
 * reads buffer `columnOffset + column` at index `row + rowOffset`, less that column's entry in
 * `rowShifts` when shifts exist. `UpdateRange` sets the row and column bounds that may hold data.
 * `ComputeBounds` later narrows them to entries that `TrySet` rejects. `ResetCursor`,
 * `SeekPosition` and `MoveNext` walk those bounds row by row and cache the value they stop on in
 * `current`. Slicing methods return narrower cursors over the same buffers.
 */
using System;

internal sealed class ShiftedArrayIterator : CursorBase
{
	/// <summary>
	/// One buffer per absolute column; entries may be null, and null columns read as the default
	/// value.
	/// </summary>
	private readonly IGridBuffer[] buffers;

	private readonly int rowCount;

	private readonly int columnCount;

	/// <summary>
	/// Per-column amount subtracted from the buffer row; it is used only when bit 0x2000 is set.
	/// </summary>
	private readonly int[] rowShifts;

	/// <summary>
	/// `UpdateRange` treats the whole window as empty once `rowOffset` reaches this value.
	/// </summary>
	private readonly int rowLimit;

	/// <summary>
	/// Buffer column and buffer row that window cell (0, 0) maps to; `ApplyDelta` can move both.
	/// </summary>
	private int columnOffset;

	private int rowOffset;

	/// <summary>
	/// Absolute buffer indices of the outermost columns that may hold data; both are -1 once the
	/// cursor is marked empty.
	/// </summary>
	private int firstColumn;

	private int lastColumn;

	/// <summary>
	/// Window-relative rows that may hold data, so they are not buffer indices.
	/// </summary>
	private int firstRow;

	private int lastRow;

	/// <summary>
	/// Buffer index that window row 0 maps to when the bounds have shrunk to one column; row seeks
	/// in that case skip the shift lookup.
	/// </summary>
	private int singleColumnStart = -1;

	/// <summary>
	/// Starts before the first row so the cursor holds no position until a seek or `MoveNext` sets
	/// one.
	/// </summary>
	private int currentRow = -1;

	private int currentColumn;

	/// <summary>
	/// Value at the cursor position, or the window's one value when the window is a single cell.
	/// </summary>
	private FormulaValue2 current;

	public ShiftedArrayIterator(ValueKind6 layout, ValueKind4 order, IGridBuffer[] buffers, int columnOffset, int rowOffset, int[] rowShifts, int rowCount, int columnCount, FormulaValue2 defaultValue, int originRow, int originColumn, bool followRows, bool followColumns, int rowLimit, bool packed)
		: base(layout, order, defaultValue, originRow, originColumn, followRows, followColumns)
	{
		this.buffers = buffers;
		this.rowCount = rowCount;
		this.columnCount = columnCount;
		this.rowShifts = rowShifts;
		this.rowLimit = rowLimit;
		this.columnOffset = columnOffset;
		this.rowOffset = rowOffset;
		// Bit 0x2000 marks that per-column row shifts must be applied; bit 0x400 records the
		// packed option.
		if (rowShifts != null && rowShifts.Length != 0)
		{
			layoutFlags |= 8192;
		}
		if (packed)
		{
			layoutFlags |= 1024;
		}
		// Computes the bounds from the offsets just stored; every read and seek below depends on
		// them.
		UpdateRange();
	}

	/// <summary>
	/// Copies the bounds as they are and does not call `UpdateRange`. `currentRow` is not copied,
	/// so it stays -1.
	/// </summary>
	internal ShiftedArrayIterator(ShiftedArrayIterator source, int flags)
		: base(source, flags)
	{
		rowCount = source.rowCount;
		columnCount = source.columnCount;
		buffers = source.buffers;
		singleColumnStart = source.singleColumnStart;
		rowShifts = source.rowShifts;
		rowLimit = source.rowLimit;
		columnOffset = source.columnOffset;
		rowOffset = source.rowOffset;
		firstColumn = source.firstColumn;
		lastColumn = source.lastColumn;
		firstRow = source.firstRow;
		lastRow = source.lastRow;
		currentColumn = source.currentColumn;
		current = source.current;
	}

	/// <summary>
	/// Builds a sub-window over the same buffers with new sizes and offsets, then recomputes the
	/// bounds for it.
	/// </summary>
	internal ShiftedArrayIterator(ShiftedArrayIterator source, int flags, int rowCount, int columnCount, int columnOffset, int rowOffset)
		: base(source, flags)
	{
		this.rowCount = rowCount;
		this.columnCount = columnCount;
		buffers = source.buffers;
		rowShifts = source.rowShifts;
		rowLimit = source.rowLimit;
		this.columnOffset = columnOffset;
		this.rowOffset = rowOffset;
		currentColumn = source.currentColumn;
		current = source.current;
		UpdateRange();
	}

	public override Cursor2 CloneView()
	{
		return new ShiftedArrayIterator(this, layoutFlags);
	}

	/// <summary>
	/// The context is ignored; the copy is the same as the one `CloneView` makes.
	/// </summary>
	public override Cursor2 CopyFor(EvalContext3 context)
	{
		return new ShiftedArrayIterator(this, layoutFlags);
	}

	public override bool IsPacked()
	{
		return (layoutFlags & 0x400) != 0;
	}

	/// <summary>
	/// `Width` reports the row count and `Height` reports the column count, as this class defines
	/// them.
	/// </summary>
	public override int Width()
	{
		return rowCount;
	}

	public override int Height()
	{
		return columnCount;
	}

	public override int Area()
	{
		return rowCount * columnCount;
	}

	public override bool IsSingleCell()
	{
		return rowCount < 2 && columnCount < 2;
	}

	public override bool HasSingleWidth()
	{
		return rowCount < 2;
	}

	public override bool HasSingleHeight()
	{
		return columnCount < 2;
	}

	/// <summary>
	/// Reads one cell without moving the cursor. A single-cell window returns its cached value.
	/// When there is exactly one row, the `row` argument is ignored and `rowOffset` alone is used.
	/// Example: `columnOffset` 2, `rowOffset` 4, shift 1 for column 3; `GetElement(5, 1)` reads
	/// buffer 3 at index 8.
	/// </summary>
	public override FormulaValue2 GetElement(int row, int column)
	{
		if (rowCount < 2 && columnCount < 2)
		{
			return current;
		}
		if ((layoutFlags & 0x1000) != 0)
		{
			return defaultValue;
		}
		column += columnOffset;
		if (column < firstColumn || column > lastColumn)
		{
			return defaultValue;
		}
		IGridBuffer buffer = buffers[column];
		if (buffer != null && buffer.Rank() > 0)
		{
			row = ((rowCount != 1) ? (row + rowOffset) : rowOffset);
			if ((layoutFlags & 0x2000) != 0)
			{
				row -= rowShifts[column];
			}
			if (row >= 0 && row < buffer.Rank())
			{
				return buffer.ItemAt(row);
			}
		}
		return defaultValue;
	}

	/// <summary>
	/// Places the cursor just before the first position, so the next `MoveNext` increments onto
	/// `firstRow` or `firstColumn`. It does nothing for a single-cell or empty window.
	/// </summary>
	public override void ResetCursor()
	{
		if (rowCount >= 2 || columnCount >= 2)
		{
			if ((layoutFlags & 0x1000) != 0)
			{
				return;
			}
			if (lastColumn == firstColumn)
			{
				currentRow = firstRow - 1;
			}
			else
			{
				currentRow = firstRow;
				currentColumn = firstColumn - 1;
			}
		}
	}

	/// <summary>
	/// Moves to the given window cell, or to the next cell after it in row-major order whose entry
	/// `TrySet` rejects when given the default. Gaps are skipped this way. A row above `firstRow`
	/// restarts at window column 0 of `firstRow`. Returns false when no such cell remains.
	/// </summary>
	public override bool SeekPosition(int row, int column)
	{
		if (rowCount < 2 && columnCount < 2)
		{
			return false;
		}
		if ((layoutFlags & 0x1000) != 0)
		{
			return false;
		}
		// `column` becomes an absolute buffer index from here on; `currentColumn` is stored in the
		// same form.
		if (row < firstRow)
		{
			row = firstRow;
			column = columnOffset;
		}
		else
		{
			if (row > lastRow)
			{
				return false;
			}
			column += columnOffset;
		}
		if (row == currentRow && column == currentColumn)
		{
			return true;
		}
		// In the single-column form a column beyond the data means the position has passed this
		// row, so the search moves to the next row.
		if (firstColumn == lastColumn)
		{
			if (column > lastColumn)
			{
				row++;
				if (row > lastRow)
				{
					return false;
				}
			}
			var buffer = buffers[firstColumn];
			currentRow = row;
			row += singleColumnStart;
			if (!buffer.TrySet(row, defaultValue))
			{
				current = buffer.ItemAt(row);
				return true;
			}
			do
			{
				currentRow++;
				if (currentRow > lastRow)
				{
					return false;
				}
				row++;
			}
			while (buffer.TrySet(row, defaultValue));
			current = buffer.ItemAt(row);
			return true;
		}
		// A column past the data range wraps to the start of the next row; a column before it is
		// raised to `firstColumn`.
		if (column > lastColumn)
		{
			row++;
			if (row > lastRow)
			{
				return false;
			}
			currentColumn = firstColumn;
		}
		else if (column < firstColumn)
		{
			currentColumn = firstColumn;
		}
		else
		{
			currentColumn = column;
		}
		var columnBuffer = buffers[currentColumn];
		currentRow = row;
		row += rowOffset;
		if ((layoutFlags & 0x2000) != 0)
		{
			row -= rowShifts[currentColumn];
		}
		if (row > -1 && columnBuffer != null && row < columnBuffer.Rank() && !columnBuffer.TrySet(row, defaultValue))
		{
			current = columnBuffer.ItemAt(row);
			return true;
		}
		// Scans row-major, moving through the columns of a row before the next row, and skips null
		// buffers, rows outside the buffer and entries that `TrySet` accepts.
		do
		{
			currentColumn++;
			if (currentColumn > lastColumn)
			{
				currentRow++;
				if (currentRow > lastRow)
				{
					return false;
				}
				currentColumn = firstColumn;
			}
			row = currentRow + rowOffset;
			if ((layoutFlags & 0x2000) != 0)
			{
				row -= rowShifts[currentColumn];
			}
			columnBuffer = buffers[currentColumn];
		}
		while (row <= -1 || columnBuffer == null || row >= columnBuffer.Rank() || columnBuffer.TrySet(row, defaultValue));
		current = columnBuffer.ItemAt(row);
		return true;
	}

	public override bool SeekIndex(int index)
	{
		if (rowCount < 2 && columnCount < 2)
		{
			return false;
		}
		if ((layoutFlags & 0x1000) != 0)
		{
			return false;
		}
		// Splits a row-major window index. Example: index 7 with `columnCount` 3 seeks row 2,
		// column 1.
		return SeekPosition(index / columnCount, index % columnCount);
	}

	/// <summary>
	/// Advances from the stored position with the same skipping rules as `SeekPosition`, so call
	/// `ResetCursor` or seek first.
	/// </summary>
	public override bool MoveNext()
	{
		if (rowCount < 2 && columnCount < 2)
		{
			return false;
		}
		if ((layoutFlags & 0x1000) != 0)
		{
			return false;
		}
		if (firstColumn == lastColumn)
		{
			currentRow++;
			if (currentRow > lastRow)
			{
				return false;
			}
			var buffer = buffers[firstColumn];
			if (!buffer.TrySet(currentRow + singleColumnStart, defaultValue))
			{
				current = buffer.ItemAt(currentRow + singleColumnStart);
				return true;
			}
			do
			{
				currentRow++;
				if (currentRow > lastRow)
				{
					return false;
				}
			}
			while (buffer.TrySet(currentRow + singleColumnStart, defaultValue));
			current = buffer.ItemAt(currentRow + singleColumnStart);
			return true;
		}
		currentColumn++;
		if (currentColumn > lastColumn)
		{
			currentRow++;
			if (currentRow > lastRow)
			{
				return false;
			}
			currentColumn = firstColumn;
		}
		else if (currentColumn < firstColumn)
		{
			currentColumn = firstColumn;
		}
		var columnBuffer = buffers[currentColumn];
		var position = currentRow + rowOffset;
		if ((layoutFlags & 0x2000) != 0)
		{
			position -= rowShifts[currentColumn];
		}
		if (position > -1 && columnBuffer != null && position < columnBuffer.Rank() && !columnBuffer.TrySet(position, defaultValue))
		{
			current = columnBuffer.ItemAt(position);
			return true;
		}
		do
		{
			currentColumn++;
			if (currentColumn > lastColumn)
			{
				currentRow++;
				if (currentRow > lastRow)
				{
					return false;
				}
				currentColumn = firstColumn;
			}
			position = currentRow + rowOffset;
			if ((layoutFlags & 0x2000) != 0)
			{
				position -= rowShifts[currentColumn];
			}
			columnBuffer = buffers[currentColumn];
		}
		while (position <= -1 || columnBuffer == null || position >= columnBuffer.Rank() || columnBuffer.TrySet(position, defaultValue));
		current = columnBuffer.ItemAt(position);
		return true;
	}

	public override FormulaValue2 Current()
	{
		return current;
	}

	public override int Row()
	{
		if (rowCount >= 2 || columnCount >= 2)
		{
			return currentRow;
		}
		return 0;
	}

	/// <summary>
	/// Converts the absolute column back to a window column.
	/// </summary>
	public override int Column()
	{
		if (rowCount >= 2 || columnCount >= 2)
		{
			return currentColumn - columnOffset;
		}
		return 0;
	}

	public override int Index()
	{
		if (rowCount < 2 && columnCount < 2)
		{
			return 0;
		}
		// Example: `currentRow` 2, `columnCount` 3, `currentColumn` 4, `columnOffset` 3 gives
		// index 7.
		return currentRow * columnCount + currentColumn - columnOffset;
	}

	/// <summary>
	/// Returns one window row as a range cursor over all window columns. A row outside the data
	/// gives a one-by-`columnCount` block of the default value.
	/// </summary>
	public override Cursor2 SliceRows(int row)
	{
		if ((layoutFlags & 0x1000) != 0 || row < firstRow || row > lastRow)
		{
			return new BroadcastArray(defaultValue, Layout(), Order(), 1, columnCount);
		}
		if (rowCount < 2)
		{
			return this;
		}
		return new RangeCursor(Layout(), Order(), new ArrayGroup(buffers), columnOffset, row + rowOffset, rowShifts, false, columnCount, defaultValue, originRow, originColumn, false, (layoutFlags & 0x200) != 0, rowLimit, (layoutFlags & 0x400) != 0);
	}

	public override Cursor2 SliceBlock(int row, int column, int count, ValueKind6 layout, ValueKind4 order)
	{
		if ((layoutFlags & 0x1000) != 0 || row < firstRow || row > lastRow)
		{
			return new BroadcastArray(defaultValue, layout, order, 1, count);
		}
		// A one-row window asked for its full width is already the requested slice.
		if (rowCount < 2 && column == 0 && count == columnCount)
		{
			return this;
		}
		// Broadcasts the default when the requested columns start past the last buffer or end
		// before buffer 0.
		if ((column += columnOffset) >= buffers.Length || column + count < 1)
		{
			return new BroadcastArray(defaultValue, layout, order, 1, count);
		}
		return new RangeCursor(layout, order, new ArrayGroup(buffers), column, row + rowOffset, rowShifts, false, count, defaultValue, originRow, originColumn, false, (layoutFlags & 0x200) != 0, rowLimit, (layoutFlags & 0x400) != 0);
	}

	public override Cursor2 SliceColumns(int column)
	{
		return ShiftedSlice(column, 0, rowCount, Layout(), Order());
	}

	/// <summary>
	/// Returns `count` rows of one column as a cursor over that column's buffer, beginning at the
	/// shifted buffer row. `row &lt;= -count` means the whole run ends before buffer index 0.
	/// </summary>
	public override Cursor2 ShiftedSlice(int column, int row, int count, ValueKind6 layout, ValueKind4 order)
	{
		if ((layoutFlags & 0x1000) != 0)
		{
			return new BroadcastArray(defaultValue, layout, order, count, 1);
		}
		column += columnOffset;
		if (column < firstColumn || column > lastColumn)
		{
			return new BroadcastArray(defaultValue, layout, order, count, 1);
		}
		row += rowOffset;
		if ((layoutFlags & 0x2000) != 0)
		{
			row -= rowShifts[column];
		}
		if (row <= -count || buffers[column] == null || row >= buffers[column].Rank())
		{
			return new BroadcastArray(defaultValue, layout, order, count, 1);
		}
		return new MatchCursor(layout, order, buffers[column], true, row, count, defaultValue, originRow, (layoutFlags & 0x100) != 0, (layoutFlags & 0x400) != 0);
	}

	/// <summary>
	/// Builds a sub-window through the constructor that recalculates bounds. A block that misses
	/// the data rows or starts at a column outside the data becomes a default-filled block.
	/// </summary>
	public override Cursor2 SliceSized(int row, int column, int rows, int columns, ValueKind6 layout, ValueKind4 order)
	{
		if ((layoutFlags & 0x1000) != 0 || row > lastRow || row + rows <= firstRow)
		{
			return new BroadcastArray(defaultValue, layout, order, rows, columns);
		}
		column += columnOffset;
		if (column < firstColumn || column > lastColumn)
		{
			return new BroadcastArray(defaultValue, layout, order, rows, columns);
		}
		var slice = new ShiftedArrayIterator(this, layoutFlags, rows, columns, column, row + rowOffset);
		slice.SetLayout(layout, order);
		return slice;
	}

	/// <summary>
	/// Only the single cached value, or the default, is compared; buffer entries are not searched.
	/// </summary>
	public override bool Contains(FormulaValue2 value)
	{
		return ArrayView.SameElement(value, (rowCount < 2 && columnCount < 2) ? current : defaultValue);
	}

	/// <summary>
	/// When a follow bit is set and the evaluation cell has moved, shifts the matching offset by
	/// the same amount. Example: origin row 5 and context row 8 add 3 to `rowOffset`. `UpdateRange`
	/// then clears the tight-bounds bit, so `ComputeBounds` runs again on the next Min or Max
	/// query.
	/// </summary>
	public override void ApplyDelta(EvalContext3 context)
	{
		if ((layoutFlags & 0x100) != 0 && context.RowIndex != originRow)
		{
			rowOffset += context.RowIndex - originRow;
			originRow = context.RowIndex;
			if ((layoutFlags & 0x200) != 0 && context.ColumnIndex != originColumn)
			{
				columnOffset += context.ColumnIndex - originColumn;
				originColumn = context.ColumnIndex;
			}
			UpdateRange();
		}
		else if ((layoutFlags & 0x200) != 0 && context.ColumnIndex != originColumn)
		{
			columnOffset += context.ColumnIndex - originColumn;
			originColumn = context.ColumnIndex;
			UpdateRange();
		}
	}

	public override bool HasBounds()
	{
		return (layoutFlags & 0x800) != 0;
	}

	/// <summary>
	/// Bit 0x800 means the bounds are already narrowed to usable entries. Without it they are first
	/// narrowed once by `ComputeBounds`.
	/// </summary>
	public override int MinRow()
	{
		if ((layoutFlags & 0x800) == 0)
		{
			ComputeBounds();
		}
		return firstRow;
	}

	public override int MaxRow()
	{
		if ((layoutFlags & 0x800) == 0)
		{
			ComputeBounds();
		}
		return lastRow;
	}

	public override int MinColumn()
	{
		if ((layoutFlags & 0x800) == 0)
		{
			ComputeBounds();
		}
		if ((layoutFlags & 0x1000) == 0)
		{
			return firstColumn - columnOffset;
		}
		// -1 signals an empty window.
		return -1;
	}

	public override int MaxColumn()
	{
		if ((layoutFlags & 0x800) == 0)
		{
			ComputeBounds();
		}
		if ((layoutFlags & 0x1000) == 0)
		{
			return lastColumn - columnOffset;
		}
		return -1;
	}

	public override Cursor2 ToTransposed()
	{
		return new ArrayCursor(Layout(), Order(), new ArrayGroup(buffers), columnOffset, rowOffset, rowShifts, columnCount, rowCount, defaultValue, originRow, originColumn, (layoutFlags & 0x100) != 0, (layoutFlags & 0x200) != 0, rowLimit, (layoutFlags & 0x400) != 0);
	}

	/// <summary>
	/// Narrows the bounds from rows and columns that overlap a buffer to entries that `TrySet`
	/// rejects when given the default. Columns with no such entry are trimmed from either end the
	/// same way `UpdateRange` trims them. If nothing remains, the cursor is marked empty.
	/// </summary>
	private void ComputeBounds()
	{
		if (firstColumn == lastColumn)
		{
			var buffer = buffers[firstColumn];
			// In the single-column form, `firstRow` rises past entries `TrySet` accepts, then
			// `lastRow` falls the same way from the end.
			while (firstRow <= lastRow)
			{
				if (!buffer.TrySet(firstRow + singleColumnStart, defaultValue))
				{
					layoutFlags |= 2048;
					if (firstRow < lastRow)
					{
						while (lastRow >= firstRow)
						{
							if (!buffer.TrySet(lastRow + singleColumnStart, defaultValue))
							{
								return;
							}
							lastRow--;
						}
					}
					return;
				}
				firstRow++;
			}
			MarkEmpty();
			return;
		}
		layoutFlags |= 2048;
		// Rows are rebuilt from scratch: `firstRow` starts above any valid row and `lastRow`
		// below, so the first usable entry sets both.
		firstRow = rowCount;
		lastRow = -1;
		var gapStart = -1;
		var gapEnd = -1;
		for (var column = firstColumn; column <= lastColumn; column++)
		{
			var columnBuffer = buffers[column];
			if (columnBuffer != null)
			{
				var start = rowOffset;
				if ((layoutFlags & 0x2000) != 0)
				{
					start -= rowShifts[column];
				}
				if (start > -rowCount && start < columnBuffer.Rank())
				{
					var index = Math.Max(start, 0);
					var end = Math.Min(columnBuffer.Rank(), rowCount + start);
					while (index < end)
					{
						if (!columnBuffer.TrySet(index, defaultValue))
						{
							if (firstRow > index - start)
							{
								firstRow = index - start;
								if (lastRow < firstRow)
								{
									lastRow = firstRow;
								}
							}
							// Scans back from the column's last index toward the best `lastRow`
							// found so far, to find this column's last usable entry. The `end++`
							// after the loop keeps `index < end` true, which marks the column as
							// holding data.
							end--;
							if (lastRow < end)
							{
								var limit = Math.Max(lastRow + start, index - 1);
								while (end > limit)
								{
									if (!columnBuffer.TrySet(end, defaultValue))
									{
										lastRow = end - start;
										break;
									}
									end--;
								}
							}
							end++;
							break;
						}
						index++;
					}
					// Usable data ends any trailing gap; the trimming code below runs only for
					// columns without it.
					if (index < end)
					{
						gapStart = -1;
						continue;
					}
				}
			}
			if (column == firstColumn)
			{
				if (column == lastColumn)
				{
					MarkEmpty();
					return;
				}
				firstColumn = column + 1;
			}
			else if (gapEnd == column)
			{
				gapEnd++;
			}
			else
			{
				gapStart = column;
				gapEnd = column + 1;
			}
		}
		if (gapEnd > lastColumn)
		{
			lastColumn = gapStart - 1;
		}
		if (firstColumn == lastColumn)
		{
			currentColumn = firstColumn;
			singleColumnStart = rowOffset;
			if ((layoutFlags & 0x2000) != 0)
			{
				singleColumnStart -= rowShifts[currentColumn];
			}
		}
	}

	/// <summary>
	/// Returns the row-major window index of the first cell that resolves as a match, or -1.
	/// Whenever the default can appear before the data, a matching default answers 0 at once. Each
	/// column is searched only above the best row found so far, and the row itself is included for
	/// columns left of the best column. Example: with a best hit at row 3, column 5, column 2
	/// searches rows 0 to 3 and column 7 searches rows 0 to 2.
	/// </summary>
	public override int FindPosition(EvalContext3 context, bool strict)
	{
		var checkDefault = true;
		if (firstRow > 0 || firstColumn > columnOffset)
		{
			if (defaultValue.Resolve(context).IsMatch())
			{
				return 0;
			}
			checkDefault = false;
		}
		var foundRow = rowCount;
		var foundColumn = lastColumn + 1;
		for (var column = firstColumn; column <= lastColumn; column++)
		{
			var buffer = buffers[column];
			if (buffer == null)
			{
				if (checkDefault)
				{
					if (defaultValue.Resolve(context).IsMatch())
					{
						return 0;
					}
					checkDefault = false;
				}
				continue;
			}
			var start = rowOffset;
			if ((layoutFlags & 0x2000) != 0)
			{
				start -= rowShifts[column];
			}
			if (start < 0)
			{
				if (checkDefault)
				{
					if (defaultValue.Resolve(context).IsMatch())
					{
						return 0;
					}
					checkDefault = false;
				}
				// A negative start means the window's top rows lie above the buffer, so searching
				// begins at buffer index 0, which maps to window row `-start`.
				if (buffer.Table() == ValueKind.Array)
				{
					if (-start < rowCount)
					{
						var end = Math.Min(Math.Min(start + rowCount, buffer.Rank()), ((foundColumn > column) ? (foundRow + 1) : foundRow) + start);
						int index;
						for (index = 0; index < end; index++)
						{
							if (buffer.ItemAt(index).Resolve(context).IsMatch())
							{
								foundRow = index - start;
								foundColumn = column;
								break;
							}
						}
					}
				}
				else if (buffer.Table() == ValueKind.Scalar && -start < rowCount && buffer.ItemAt(0).Resolve(context).IsMatch())
				{
					foundRow = -start;
					foundColumn = column;
				}
			}
			else if (start + rowCount <= buffer.Rank())
			{
				if (buffer.Table() == ValueKind.Array)
				{
					var end = Math.Min(start + rowCount, ((foundColumn > column) ? (foundRow + 1) : foundRow) + start);
					if (end > start)
					{
						int index;
						for (index = start; index < end; index++)
						{
							if (buffer.ItemAt(index).Resolve(context).IsMatch())
							{
								foundRow = index - start;
								foundColumn = column;
								break;
							}
						}
					}
				}
				else if (buffer.Table() == ValueKind.Scalar && Math.Min(start + rowCount, ((foundColumn > column) ? (foundRow + 1) : foundRow) + start) > start && buffer.ItemAt(0).Resolve(context).IsMatch())
				{
					foundRow = -start;
					foundColumn = column;
				}
			}
			else
			{
				if (buffer.Table() == ValueKind.Array)
				{
					var end = Math.Min(buffer.Rank(), ((foundColumn > column) ? (foundRow + 1) : foundRow) + start);
					if (end > start)
					{
						int index;
						for (index = start; index < end; index++)
						{
							if (buffer.ItemAt(index).Resolve(context).IsMatch())
							{
								foundRow = index - start;
								foundColumn = column;
								break;
							}
						}
					}
				}
				else if (buffer.Table() == ValueKind.Scalar && Math.Min(buffer.Rank(), ((foundColumn > column) ? (foundRow + 1) : foundRow) + start) > start && buffer.ItemAt(0).Resolve(context).IsMatch())
				{
					foundRow = -start;
					foundColumn = column;
				}
				// The window extends past the end of this buffer, so a matching default becomes
				// the hit at the first row beyond the buffer.
				if (checkDefault && (((foundColumn > column) ? (foundRow + 1) : foundRow) > buffer.Rank() - start) && defaultValue.Resolve(context).IsMatch())
				{
					foundRow = buffer.Rank() - start;
					foundColumn = column;
				}
			}
		}
		// Columns to the right of the data hold only the default, so a matching default is placed
		// at row 0 of the first such column.
		if (checkDefault && foundRow > 0 && lastColumn - columnOffset + 1 < columnCount && defaultValue.Resolve(context).IsMatch())
		{
			return lastColumn - columnOffset + 1;
		}
		if (foundRow < rowCount)
		{
			return foundRow * columnCount + foundColumn - columnOffset;
		}
		return -1;
	}

	/// <summary>
	/// Sets both the empty bit and the bounds-known bit (0x1800), so bound queries skip
	/// `ComputeBounds` and navigation returns false at once.
	/// </summary>
	private void MarkEmpty()
	{
		layoutFlags |= 6144;
		current = defaultValue;
		lastColumn = -1;
		firstColumn = -1;
		lastRow = -1;
		firstRow = -1;
	}

	/// <summary>
	/// Recomputes the bounds from the offsets. A window wholly outside the buffers or past
	/// `rowLimit` is marked empty. A single-cell window is marked empty too, but it keeps the
	/// cell's value in `current`. When only one column can overlap, `UpdateSingleColumn` handles
	/// it. Otherwise each column is checked for overlap, and the result clears the empty and
	/// tight-bounds bits.
	/// </summary>
	private void UpdateRange()
	{
		if (columnOffset <= -columnCount || columnOffset >= buffers.Length || rowOffset >= rowLimit || rowOffset <= -rowCount)
		{
			MarkEmpty();
		}
		else if (rowCount < 2 && columnCount < 2)
		{
			MarkEmpty();
			if (columnOffset > -1)
			{
				currentColumn = columnOffset;
				var buffer = buffers[currentColumn];
				if (buffer != null)
				{
					var row = rowOffset;
					if ((layoutFlags & 0x2000) != 0)
					{
						row -= rowShifts[currentColumn];
					}
					if (row > -1 && row < buffer.Rank())
					{
						current = buffer.ItemAt(row);
					}
				}
			}
		}
		else if (columnCount == 1 || columnOffset == buffers.Length - 1)
		{
			currentColumn = columnOffset;
			UpdateSingleColumn();
		}
		else if (columnOffset + columnCount == 1)
		{
			currentColumn = 0;
			UpdateSingleColumn();
		}
		else
		{
			firstRow = rowCount;
			lastRow = -1;
			firstColumn = Math.Max(0, columnOffset);
			lastColumn = Math.Min(columnOffset + columnCount, buffers.Length) - 1;
			var gapStart = -1;
			var gapEnd = -1;
			for (var column = firstColumn; column <= lastColumn; column++)
			{
				var columnBuffer = buffers[column];
				if (columnBuffer != null)
				{
					var start = rowOffset;
					if ((layoutFlags & 0x2000) != 0)
					{
						start -= rowShifts[column];
					}
					// Example: `rowOffset` -2, no shift, buffer rank 10, `rowCount` 5 gives start
					// -2, so `firstRow` is 2 and `lastRow` is min(12, 5) - 1 = 4.
					if (start > -rowCount && start < columnBuffer.Rank())
					{
						gapStart = -1;
						if (start < 0)
						{
							if (firstRow > -start)
							{
								firstRow = -start;
							}
						}
						else if (firstRow > 0)
						{
							firstRow = 0;
						}
						lastRow = Math.Max(lastRow, Math.Min(columnBuffer.Rank() - start, rowCount) - 1);
						continue;
					}
				}
				// Non-overlapping columns at the left move `firstColumn` right. Elsewhere they
				// extend or start a gap run, and `gapStart` is reset whenever a column holds data.
				if (column == firstColumn)
				{
					if (column == lastColumn)
					{
						MarkEmpty();
						return;
					}
					firstColumn = column + 1;
				}
				else if (gapEnd == column)
				{
					gapEnd++;
				}
				else
				{
					gapStart = column;
					gapEnd = column + 1;
				}
			}
			layoutFlags &= -6145;
			// A gap that reaches the last column trims `lastColumn` to just before the gap.
			// Example: columns 1 to 3 where only column 3 lacks data give `lastColumn` 2.
			if (gapEnd > lastColumn)
			{
				lastColumn = gapStart - 1;
			}
			if (firstColumn == lastColumn)
			{
				currentColumn = firstColumn;
				singleColumnStart = rowOffset;
				if ((layoutFlags & 0x2000) != 0)
				{
					singleColumnStart -= rowShifts[currentColumn];
				}
			}
		}
	}

	/// <summary>
	/// Sets the rows of the one column whose buffer index is in `currentColumn` and stores the
	/// buffer index for window row 0. The cursor is marked empty if the buffer is null or the
	/// window rows miss it entirely.
	/// </summary>
	private void UpdateSingleColumn()
	{
		var buffer = buffers[currentColumn];
		if (buffer == null)
		{
			MarkEmpty();
			return;
		}
		singleColumnStart = rowOffset;
		if ((layoutFlags & 0x2000) != 0)
		{
			singleColumnStart -= rowShifts[currentColumn];
		}
		if (singleColumnStart <= -rowCount || singleColumnStart >= buffer.Rank())
		{
			MarkEmpty();
			return;
		}
		layoutFlags &= -6145;
		firstRow = ((singleColumnStart >= 0) ? 0 : (-singleColumnStart));
		lastRow = Math.Min(buffer.Rank() - singleColumnStart, rowCount) - 1;
		firstColumn = currentColumn;
		lastColumn = firstColumn;
	}
}
