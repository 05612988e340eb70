/*
 * Walks a rows-by-columns window over an ArrayGrid whose top-left corner sits at
 * rowOffset/columnOffset, which may be negative or reach past the grid, with an optional per-row
 * column shift. Initialize sets the start position and rough bounds, or marks the cursor empty
 * when the window misses the grid. MoveNext, LoadRow, AdvanceColumn and AdvanceRow then step
 * through buffer cells, skipping any for which TrySet with the default value returns true. The
 * bits of layoutFlags are shared state: 0x1000 empty, 0x800 bounds known, 0x2000 row shifts in
 * use, 0x400 column-major. Slice methods build sub-cursors or a BroadcastArray of the default
 * value, and Evaluate and EvaluateBlocks copy the window into double buffers.
 */
using System;

internal sealed class ArrayCursor : CursorBase {
	private readonly ArrayGrid grid;

	private readonly int rows;

	private readonly int columns;

	/// <summary>
	/// Per-grid-row amounts subtracted from the window column to get the buffer column; read only
	/// while flag 0x2000 is set.
	/// </summary>
	private readonly int[] rowShifts;

	/// <summary>
	/// Exclusive limit for column offsets, checked by Initialize, GetColumn and GetColumnSlice.
	/// </summary>
	private readonly int gridWidth;

	/// <summary>
	/// Absolute grid position of the window's top-left cell; either can be negative, and Shift
	/// moves both.
	/// </summary>
	private int rowOffset;

	private int columnOffset;

	/// <summary>
	/// Absolute grid rows of the first and last rows that hold cells; set to -1 by MarkEmpty.
	/// </summary>
	private int firstRow;

	private int lastRow;

	/// <summary>
	/// Window-relative (not buffer) column bounds; -1 after MarkEmpty.
	/// </summary>
	private int firstColumn;

	private int lastColumn;

	/// <summary>
	/// Absolute grid row being walked; it starts one above the window so that the first AdvanceRow
	/// lands on the window's top row.
	/// </summary>
	private int currentRow;

	/// <summary>
	/// Index into currentBuffer, not a window column; ColumnIndex subtracts columnShift to convert
	/// back.
	/// </summary>
	private int currentColumn;

	private IGridBuffer currentBuffer;

	private FormulaValue2 currentValue;

	/// <summary>
	/// Half-open range of buffer columns of the current row that fall inside the window, set by
	/// LoadRow and Initialize.
	/// </summary>
	private int rowStart;

	private int rowEnd;

	/// <summary>
	/// Buffer column minus window column for the current row: columnOffset less that row's shift
	/// when shifts are in use.
	/// </summary>
	private int columnShift;

	/// <summary>
	/// Covers the whole grid with zero offsets and no shifts.
	/// </summary>
	public ArrayCursor(ArrayGrid source, bool columnMajor)
		: base(ValueKind6.Any, ValueKind4.Array, NullTypeMarker.NullRef, 0, 0, false, false)
	{
		grid = source;
		rows = source.RowCount();
		columns = source.ColumnCount();
		rowShifts = null;
		gridWidth = columns;
		rowOffset = 0;
		columnOffset = 0;
		if (columnMajor)
		{
			layoutFlags |= 1024;
		}
		// Initialize reads every field set above, so it has to run last.
		Initialize();
	}

	/// <summary>
	/// Windows rowCount by columnCount cells starting at grid position (startRow, startColumn).
	/// </summary>
	public ArrayCursor(ValueKind6 kind, ValueKind4 order, ArrayGrid source, int startRow, int startColumn, int[] shifts, int rowCount, int columnCount, FormulaValue2 value, int rowAnchor, int columnAnchor, bool trackRow, bool trackColumn, int width, bool columnMajor)
		: base(kind, order, value, rowAnchor, columnAnchor, trackRow, trackColumn)
	{
		grid = source;
		rows = rowCount;
		columns = columnCount;
		rowShifts = shifts;
		gridWidth = width;
		rowOffset = startRow;
		columnOffset = startColumn;
		// The shift flag is set only for a non-empty array, so the methods that read rowShifts
		// never see a null one.
		if (shifts != null && shifts.Length != 0)
		{
			layoutFlags |= 8192;
		}
		if (columnMajor)
		{
			layoutFlags |= 1024;
		}
		Initialize();
	}

	/// <summary>
	/// Copies the position and bounds unchanged without calling Initialize, so the clone resumes
	/// from the same cell.
	/// </summary>
	private ArrayCursor(ArrayCursor other, int flags)
		: base(other, flags)
	{
		rows = other.rows;
		columns = other.columns;
		grid = other.grid;
		rowShifts = other.rowShifts;
		gridWidth = other.gridWidth;
		rowOffset = other.rowOffset;
		columnOffset = other.columnOffset;
		firstRow = other.firstRow;
		lastRow = other.lastRow;
		firstColumn = other.firstColumn;
		lastColumn = other.lastColumn;
		currentRow = other.currentRow;
		currentColumn = other.currentColumn;
		currentBuffer = other.currentBuffer;
		currentValue = other.currentValue;
		rowStart = other.rowStart;
		rowEnd = other.rowEnd;
		columnShift = other.columnShift;
	}

	/// <summary>
	/// Re-windows a copy; Initialize then recomputes the position and bounds, replacing the values
	/// copied from the other cursor.
	/// </summary>
	private ArrayCursor(ArrayCursor other, int flags, int rowCount, int columnCount, int startRow, int startColumn)
		: base(other, flags)
	{
		rows = rowCount;
		columns = columnCount;
		grid = other.grid;
		rowShifts = other.rowShifts;
		gridWidth = other.gridWidth;
		rowOffset = startRow;
		columnOffset = startColumn;
		currentRow = other.currentRow;
		currentColumn = other.currentColumn;
		currentBuffer = other.currentBuffer;
		currentValue = other.currentValue;
		rowStart = other.rowStart;
		rowEnd = other.rowEnd;
		columnShift = other.columnShift;
		Initialize();
	}

	public override Cursor2 Clone()
	{
		return new ArrayCursor(this, layoutFlags);
	}

	public override Cursor2 Clone(EvalContext3 context)
	{
		return new ArrayCursor(this, layoutFlags);
	}

	public override bool IsColumnMajor()
	{
		return (layoutFlags & 1024) != 0;
	}

	public override int Rows()
	{
		return rows;
	}

	public override int Columns()
	{
		return columns;
	}

	/// <summary>
	/// A window with fewer than 2 rows counts its columns and one with fewer than 2 columns counts
	/// its rows, e.g. 1x5 gives 5, 4x1 gives 4 and 3x2 gives 6.
	/// </summary>
	public override int Count()
	{
		if (rows < 2)
		{
			return columns;
		}
		if (columns < 2)
		{
			return rows;
		}
		return rows * columns;
	}

	public override bool IsScalar()
	{
		return rows < 2 && columns < 2;
	}

	public override bool IsSingleRow()
	{
		return rows < 2;
	}

	public override bool IsSingleColumn()
	{
		return columns < 2;
	}

	/// <summary>
	/// Takes window-relative coordinates. A 1x1 window returns the value cached by Initialize, and
	/// anything outside the grid returns defaultValue.
	/// </summary>
	public override FormulaValue2 GetValue(int row, int column)
	{
		if (rows < 2 && columns < 2)
		{
			return currentValue;
		}
		if ((layoutFlags & 0x1000) != 0)
		{
			return defaultValue;
		}
		row += rowOffset;
		if (row < firstRow || row > lastRow)
		{
			return defaultValue;
		}
		int length = grid.RowLength(row);
		if (length > 0)
		{
			// A single-column window ignores the column argument and always reads columnOffset.
			if (columns == 1)
			{
				column = columnOffset;
			}
			else
			{
				column += columnOffset;
			}
			// E.g. with columnOffset 3 and a shift of 1 for this row, window column 1 reads buffer
			// column 3+1-1=3.
			if ((layoutFlags & 0x2000) != 0)
			{
				column -= rowShifts[row];
			}
			if (column >= 0 && column < length)
			{
				return grid.ValueAt(row, column);
			}
		}
		return defaultValue;
	}

	/// <summary>
	/// Rewinds rather than stepping back one cell: the column is left one before the first reported
	/// cell, so the next MoveNext lands on that cell.
	/// </summary>
	public override void MovePrevious()
	{
		if ((rows >= 2 || columns >= 2) && (layoutFlags & 0x1000) == 0)
		{
			if (lastRow == firstRow)
			{
				currentColumn = rowStart - 1;
			}
			else
			{
				// AdvanceRow increments currentRow first, so setting it to firstRow-1 reloads the
				// first row.
				currentRow = firstRow - 1;
				if (AdvanceRow())
				{
					currentColumn--;
				}
				else
				{
					MarkEmpty();
				}
			}
		}
	}

	/// <summary>
	/// Window-relative. Fails for 1x1 and empty cursors and below lastRow; a row above firstRow
	/// clamps to the start of the first row.
	/// </summary>
	public override bool MoveTo(int row, int column)
	{
		if (rows < 2 && columns < 2)
		{
			return false;
		}
		if ((layoutFlags & 0x1000) != 0)
		{
			return false;
		}
		row += rowOffset;
		if (row > lastRow)
		{
			return false;
		}
		if (row < firstRow)
		{
			row = firstRow;
			column = 0;
		}
		// The buffer is reloaded only when the row changes. If that row has no reported cell, the
		// walk continues on the next rows.
		if (currentRow != row)
		{
			currentRow = row;
			if (!this.LoadRow())
			{
				return AdvanceRow();
			}
		}
		// Turns the window column into a buffer index.
		column += columnShift;
		if (column == currentColumn && currentColumn < rowEnd)
		{
			return true;
		}
		// Placed one before the target, or one before rowStart, so MoveNext reports the target or
		// the next reported cell after it.
		currentColumn = Math.Max(column, rowStart) - 1;
		return MoveNext();
	}

	/// <summary>
	/// Takes a flat index. A single-row window treats it as a column and a single-column window as
	/// a row; otherwise it is split row-major, e.g. with 4 columns index 9 gives (2, 1).
	/// </summary>
	public override bool MoveTo(int index)
	{
		if (rows < 2 && columns < 2)
		{
			return false;
		}
		if ((layoutFlags & 0x1000) != 0)
		{
			return false;
		}
		if (rows < 2)
		{
			index += columnShift;
			if (index == currentColumn && currentColumn < rowEnd)
			{
				return true;
			}
			currentColumn = Math.Max(index, rowStart) - 1;
			return MoveNext();
		}
		if (columns < 2)
		{
			return MoveTo(index, 0);
		}
		return MoveTo(index / columns, index % columns);
	}

	/// <summary>
	/// Returns false for 1x1 and empty cursors. A single-row window never moves to another row, and
	/// a multi-row window moves to later rows once the current one runs out.
	/// </summary>
	public override bool MoveNext()
	{
		if (rows >= 2 || columns >= 2)
		{
			if ((layoutFlags & 0x1000) != 0)
			{
				return false;
			}
			if (firstRow == lastRow)
			{
				currentColumn++;
				if (currentColumn < rowEnd)
				{
					// A cell is reported only when TrySet returns false; otherwise AdvanceColumn
					// looks further along the row.
					if (!currentBuffer.TrySet(currentColumn, defaultValue))
					{
						currentValue = currentBuffer.ItemAt(currentColumn);
						return true;
					}
					return AdvanceColumn();
				}
			}
			else if (currentRow <= lastRow)
			{
				currentColumn++;
				if (currentColumn < rowEnd)
				{
					if (!currentBuffer.TrySet(currentColumn, defaultValue))
					{
						currentValue = currentBuffer.ItemAt(currentColumn);
						return true;
					}
					if (AdvanceColumn())
					{
						return true;
					}
				}
				return AdvanceRow();
			}
		}
		return false;
	}

	/// <summary>
	/// Loads currentRow's buffer, limits it to the window and positions on the first reported cell.
	/// Returns false when there is no buffer or no cell in range.
	/// </summary>
	private bool LoadRow()
	{
		currentBuffer = grid.RowBuffer(currentRow);
		if (currentBuffer == null)
		{
			return false;
		}
		if ((layoutFlags & 0x2000) != 0)
		{
			columnShift = columnOffset - rowShifts[currentRow];
		}
		// Once bounds are known, the range is narrowed to firstColumn..lastColumn; otherwise it
		// covers all window columns.
		if ((layoutFlags & 0x800) != 0)
		{
			rowStart = Math.Max(0, firstColumn + columnShift);
			if (rowStart >= currentBuffer.Rank())
			{
				return false;
			}
			rowEnd = Math.Min(currentBuffer.Rank(), lastColumn + columnShift + 1);
			if (rowEnd <= rowStart)
			{
				return false;
			}
			currentColumn = rowStart;
		}
		else
		{
			// E.g. columnShift -2, 5 columns and Rank 10 give rowEnd min(10, 3)=3 and rowStart 0,
			// so buffer columns 0..2 map to window columns 2..4.
			rowEnd = Math.Min(currentBuffer.Rank(), columns + columnShift);
			if (rowEnd < 1)
			{
				return false;
			}
			if (columnShift < 0)
			{
				rowStart = 0;
				currentColumn = 0;
			}
			else
			{
				rowStart = columnShift;
				if (rowStart >= rowEnd)
				{
					return false;
				}
				currentColumn = rowStart;
			}
		}
		if (!currentBuffer.TrySet(currentColumn, defaultValue))
		{
			currentValue = currentBuffer.ItemAt(currentColumn);
			return true;
		}
		return AdvanceColumn();
	}

	/// <summary>
	/// Skips rows that LoadRow rejects and returns false once past lastRow, leaving currentRow at
	/// lastRow+1.
	/// </summary>
	private bool AdvanceRow()
	{
		while (true)
		{
			currentRow++;
			if (currentRow <= lastRow)
			{
				if (this.LoadRow())
				{
					break;
				}
				continue;
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Moves to the next cell before rowEnd for which TrySet returns false, and caches its value.
	/// </summary>
	private bool AdvanceColumn()
	{
		while (true)
		{
			currentColumn++;
			if (currentColumn < rowEnd)
			{
				if (currentBuffer.TrySet(currentColumn, defaultValue))
				{
					continue;
				}
				currentValue = currentBuffer.ItemAt(currentColumn);
				return true;
			}
			return false;
		}
	}

	public override FormulaValue2 Current()
	{
		return currentValue;
	}

	/// <summary>
	/// Converts the walk position back to window coordinates; a 1x1 window always reports 0.
	/// </summary>
	public override int RowIndex()
	{
		if (rows >= 2 || columns >= 2)
		{
			return currentRow - rowOffset;
		}
		return 0;
	}

	public override int ColumnIndex()
	{
		if (rows >= 2 || columns >= 2)
		{
			return currentColumn - columnShift;
		}
		return 0;
	}

	/// <summary>
	/// The inverse of MoveTo(index): with 4 columns, window cell (2, 1) gives 2*4+1=9.
	/// </summary>
	public override int FlatIndex()
	{
		if (rows < 2 && columns < 2)
		{
			return 0;
		}
		if (rows < 2)
		{
			return currentColumn - columnShift;
		}
		if (columns < 2)
		{
			return currentRow - rowOffset;
		}
		return (currentRow - rowOffset) * columns + currentColumn - columnShift;
	}

	public override Cursor2 GetRow(int row)
	{
		return GetSlice(row, 0, columns, Layout(), Order());
	}

	/// <summary>
	/// Builds a one-row slice of count cells. Any part outside the grid produces a BroadcastArray
	/// of defaultValue.
	/// </summary>
	public override Cursor2 GetSlice(int row, int column, int count, ValueKind6 kind, ValueKind4 order)
	{
		if ((layoutFlags & 0x1000) != 0)
		{
			return new BroadcastArray(defaultValue, kind, order, 1, count);
		}
		if (rows < 2)
		{
			// A single-row window reuses itself when the layout already matches; otherwise it is
			// copied over the same window with the new layout.
			if (HasLayout(kind, order))
			{
				return this;
			}
			ArrayCursor slice = new ArrayCursor(this, layoutFlags, 1, columns, rowOffset, columnOffset);
			slice.SetLayout(kind, order);
			return slice;
		}
		row += rowOffset;
		if (row < 0 || row >= grid.RowCount())
		{
			return new BroadcastArray(defaultValue, kind, order, 1, count);
		}
		column += columnOffset;
		if ((layoutFlags & 0x2000) != 0)
		{
			column -= rowShifts[row];
		}
		// The slice covers buffer columns column..column+count-1, so column <= -count means it
		// ends left of column 0, e.g. count 3 at -3 covers -3..-1.
		if (column <= -count || column >= grid.RowLength(row))
		{
			return new BroadcastArray(defaultValue, kind, order, 1, count);
		}
		IGridBuffer buffer = grid.RowBuffer(row);
		if (buffer == null || buffer.Rank() < 1)
		{
			return new BroadcastArray(defaultValue, kind, order, 1, count);
		}
		return new MatchCursor(kind, order, buffer, false, column, count, defaultValue, anchorColumn, (layoutFlags & 0x200) != 0, (layoutFlags & 0x400) != 0);
	}

	/// <summary>
	/// Returns a RangeCursor down one grid column over the window's rows, passing on the
	/// row-tracking (0x100) and column-major (0x400) bits.
	/// </summary>
	public override Cursor2 GetColumn(int column)
	{
		if ((layoutFlags & 0x1000) != 0)
		{
			return new BroadcastArray(defaultValue, Layout(), Order(), rows, 1);
		}
		column += columnOffset;
		if (column < 0 || column >= gridWidth)
		{
			return new BroadcastArray(defaultValue, Layout(), Order(), rows, 1);
		}
		return new RangeCursor(Layout(), Order(), grid, rowOffset, column, rowShifts, true, rows, defaultValue, anchorRow, anchorColumn, (layoutFlags & 0x100) != 0, false, gridWidth, (layoutFlags & 0x400) != 0);
	}

	public override Cursor2 GetColumnSlice(int column, int row, int count, ValueKind6 kind, ValueKind4 order)
	{
		if ((layoutFlags & 0x1000) != 0)
		{
			return new BroadcastArray(defaultValue, kind, order, count, 1);
		}
		column += columnOffset;
		if (column < 0 || column >= gridWidth)
		{
			return new BroadcastArray(defaultValue, kind, order, count, 1);
		}
		row += rowOffset;
		// row + count < 1 means the slice ends above grid row 0.
		if (row + count < 1 || row >= grid.RowCount())
		{
			return new BroadcastArray(defaultValue, kind, order, count, 1);
		}
		return new RangeCursor(kind, order, grid, row, column, rowShifts, true, count, defaultValue, anchorRow, anchorColumn, (layoutFlags & 0x100) != 0, false, gridWidth, (layoutFlags & 0x400) != 0);
	}

	/// <summary>
	/// A one-row request is served by a MatchCursor over that row's buffer, a taller one by a
	/// re-windowed ArrayCursor.
	/// </summary>
	public override Cursor2 GetSlice(int row, int column, int rowCount, int columnCount, ValueKind6 kind, ValueKind4 order)
	{
		row += rowOffset;
		if (row + rowCount < 1 || row >= grid.RowCount())
		{
			return new BroadcastArray(defaultValue, kind, order, rowCount, columnCount);
		}
		column += columnOffset;
		if (rowCount == 1)
		{
			if ((layoutFlags & 0x2000) != 0)
			{
				column -= rowShifts[row];
			}
			if (column <= -columnCount || column >= grid.RowLength(row))
			{
				return new BroadcastArray(defaultValue, kind, order, rowCount, columnCount);
			}
			IGridBuffer buffer = grid.RowBuffer(row);
			if (buffer == null || buffer.Rank() < 1)
			{
				return new BroadcastArray(defaultValue, kind, order, 1, columnCount);
			}
			return new MatchCursor(kind, order, buffer, false, column, columnCount, defaultValue, anchorColumn, (layoutFlags & 0x200) != 0, (layoutFlags & 0x400) != 0);
		}
		if (column >= gridWidth || column <= -columnCount)
		{
			return new BroadcastArray(defaultValue, kind, order, rowCount, columnCount);
		}
		ArrayCursor slice = new ArrayCursor(this, layoutFlags, rowCount, columnCount, row, column);
		slice.SetLayout(kind, order);
		return slice;
	}

	/// <summary>
	/// A multi-cell window compares the value with defaultValue, a 1x1 window with its cached
	/// value.
	/// </summary>
	public override bool Contains(FormulaValue2 value)
	{
		return ArrayView.SameElement(value, (rows >= 2 || columns >= 2) ? defaultValue : currentValue);
	}

	/// <summary>
	/// For each tracked axis (row bit 0x100, column bit 0x200), moves the window by the distance
	/// between the context and the anchor, e.g. anchorRow 5 and context row 8 add 3 to rowOffset.
	/// Initialize then runs once to rebuild the position.
	/// </summary>
	public override void Shift(EvalContext3 context)
	{
		if ((layoutFlags & 0x100) != 0 && context.Row != anchorRow)
		{
			rowOffset += context.Row - anchorRow;
			anchorRow = context.Row;
			if ((layoutFlags & 0x200) != 0 && context.Column != anchorColumn)
			{
				columnOffset += context.Column - anchorColumn;
				anchorColumn = context.Column;
			}
			Initialize();
		}
		else if ((layoutFlags & 0x200) != 0 && context.Column != anchorColumn)
		{
			columnOffset += context.Column - anchorColumn;
			anchorColumn = context.Column;
			Initialize();
		}
	}

	public override bool HasBounds()
	{
		return (layoutFlags & 0x800) != 0;
	}

	/// <summary>
	/// Bounds are computed lazily on first request. Returns the window-relative first row, or -1
	/// when the cursor is empty.
	/// </summary>
	public override int FirstIndex()
	{
		if ((layoutFlags & 0x800) == 0)
		{
			ComputeBounds();
		}
		if ((layoutFlags & 0x1000) == 0)
		{
			return firstRow - rowOffset;
		}
		return -1;
	}

	public override int LastIndex()
	{
		if ((layoutFlags & 0x800) == 0)
		{
			ComputeBounds();
		}
		if ((layoutFlags & 0x1000) == 0)
		{
			return lastRow - rowOffset;
		}
		return -1;
	}

	/// <summary>
	/// Window-relative first column of the bounds; -1 when the cursor is empty.
	/// </summary>
	public override int InnerMin()
	{
		if ((layoutFlags & 0x800) == 0)
		{
			ComputeBounds();
		}
		return firstColumn;
	}

	public override int InnerMax()
	{
		if ((layoutFlags & 0x800) == 0)
		{
			ComputeBounds();
		}
		return lastColumn;
	}

	/// <summary>
	/// Writes the window row-major into values, with count as the write position. Rows and columns
	/// outside the data are gaps: a numeric fill is written into them when IsHidden is set, while a
	/// non-numeric fill may instead end the call with an error or a background value.
	/// </summary>
	public override FormulaValue2 Evaluate(double[] values, EvalContext3 context, GraphicStyleFlags flags)
	{
		if ((rows >= 2 || columns >= 2) && (layoutFlags & 0x1000) == 0)
		{
			bool hasBackground = flags.GetBackground() != null;
			FormulaValue2 fill = defaultValue.Resolve(context);
			NumberValue number = fill.ResolveFlags(context, flags.GetStyle());
			// Rows above firstRow are leading gaps, e.g. rowOffset 2, firstRow 4 and 3 columns
			// give 2*3=6 cells.
			int count = firstRow - rowOffset;
			if (number != null)
			{
				if (count > 0)
				{
					count *= columns;
				}
				double fillNumber = number.DoubleValue();
				bool fillGaps = flags.IsHidden();
				if (fillGaps && count > 0)
				{
					ArrayUtil.FillDoubles(values, 0, count, number.DoubleValue());
				}
				for (int i = firstRow; i <= lastRow; i++)
				{
					int length = grid.RowLength(i);
					if (length > 0)
					{
						IGridBuffer buffer = grid.RowBuffer(i);
						int offset = columnOffset;
						if ((layoutFlags & 0x2000) != 0)
						{
							offset -= rowShifts[i];
						}
						// The row overlaps the window only when offset lies between -columns and
						// Rank, both exclusive.
						if (offset > -columns && offset < buffer.Rank())
						{
							int start;
							// A negative offset means the window starts left of buffer column 0,
							// so -offset gap cells come first.
							if (offset < 0)
							{
								start = 0;
								if (fillGaps)
								{
									ArrayUtil.FillDoubles(values, count, count - offset, fillNumber);
								}
								count += -offset;
							}
							else
							{
								start = offset;
							}
							// Transform writes from buffer column start at position count; its
							// IntValue is added to the write position.
							FormulaValue2 result = buffer.Transform(start, values, count, Math.Min(length - offset, columns), context, flags);
							if (result.IsError())
							{
								return result;
							}
							count += ((NumberValue)result).IntValue();
							// The row ends before the window's right edge, e.g. 5 columns, length
							// 6 and offset 3 leave 5-6+3=2 gap cells.
							if (length - offset < columns)
							{
								int gap = columns - length + offset;
								if (fillGaps)
								{
									ArrayUtil.FillDoubles(values, count, count + gap, fillNumber);
								}
								count += gap;
							}
							continue;
						}
					}
					if (fillGaps)
					{
						ArrayUtil.FillDoubles(values, count, count + columns, fillNumber);
					}
					count += columns;
				}
				// Rows below lastRow are trailing gaps, e.g. 5 rows with lastRow 2 past rowOffset
				// leave 2 rows of columns cells.
				if (lastRow - rowOffset < rows - 1)
				{
					int trailing = (rows - 1 - lastRow + rowOffset) * columns;
					if (fillGaps)
					{
						ArrayUtil.FillDoubles(values, count, count + trailing, fillNumber);
					}
					count += trailing;
				}
				// The numeric path always advances over every cell, so the result is the whole
				// window size.
				return new NumberValue(count);
			}
			// With a non-numeric fill, any gap returns an error when the fill is an error and
			// HasBorder is set (the border color if there is one, else the fill), or returns the
			// background when one is set.
			if (count > 0 || lastRow - rowOffset < rows - 1)
			{
				if (fill.IsError())
				{
					if (flags.HasBorder())
					{
						ErrorValue error = flags.GetBorderColor();
						if (error != null)
						{
							return error;
						}
						return fill;
					}
				}
				else if (hasBackground)
				{
					return flags.GetBackground();
				}
				// When locked, gaps are not counted, so writing starts at 0.
				if (flags.IsLocked())
				{
					count = 0;
				}
				else if (count > 0)
				{
					count *= columns;
				}
			}
			// keepGaps advances past gap cells without writing them; locked mode packs only the
			// transformed values.
			bool keepGaps = !flags.IsLocked();
			for (int k = firstRow; k <= lastRow; k++)
			{
				int length = grid.RowLength(k);
				if (length > 0)
				{
					IGridBuffer buffer = grid.RowBuffer(k);
					int offset = columnOffset;
					if ((layoutFlags & 0x2000) != 0)
					{
						offset -= rowShifts[k];
					}
					if (offset > -columns && offset < buffer.Rank())
					{
						int start;
						if (offset < 0)
						{
							if (fill.IsError())
							{
								if (flags.HasBorder())
								{
									ErrorValue error = flags.GetBorderColor();
									if (error != null)
									{
										return error;
									}
									return fill;
								}
							}
							else if (hasBackground)
							{
								return flags.GetBackground();
							}
							start = 0;
							if (keepGaps)
							{
								count += -offset;
							}
						}
						else
						{
							start = offset;
						}
						FormulaValue2 result = buffer.Transform(start, values, count, Math.Min(length - offset, columns), context, flags);
						if (result.IsError())
						{
							return result;
						}
						count += ((NumberValue)result).IntValue();
						if (length - offset < columns)
						{
							if (fill.IsError())
							{
								if (flags.HasBorder())
								{
									ErrorValue error = flags.GetBorderColor();
									if (error != null)
									{
										return error;
									}
									return fill;
								}
							}
							else if (hasBackground)
							{
								return flags.GetBackground();
							}
							if (keepGaps)
							{
								count += columns - length + offset;
							}
						}
						continue;
					}
				}
				if (fill.IsError())
				{
					if (flags.HasBorder())
					{
						ErrorValue error = flags.GetBorderColor();
						if (error != null)
						{
							return error;
						}
						return fill;
					}
				}
				else if (hasBackground)
				{
					return flags.GetBackground();
				}
				if (keepGaps)
				{
					count += columns;
				}
			}
			// The result is the full window size when gaps are kept, otherwise the number of
			// values written.
			return new NumberValue(keepGaps ? (rows * columns) : count);
		}
		// A 1x1 or empty window writes nothing unless IsHidden is set, and otherwise only reports
		// its size: rows*columns, or the Unit value for 1x1.
		if (!flags.IsHidden())
		{
			if (rows >= 2 || columns >= 2)
			{
				return new NumberValue(rows * columns);
			}
			return NumberValue.Unit;
		}
		return this.FillFromRow(values, defaultValue, context, flags, rows * columns);
	}

	/// <summary>
	/// Like Evaluate, but each window row r goes to its own array values[r], indexed from 0.
	/// Returns null on success or the ErrorValue that stopped it.
	/// </summary>
	public override ErrorValue EvaluateBlocks(double[][] values, EvalContext3 context, GraphicStyleFlags flags)
	{
		if ((rows >= 2 || columns >= 2) && (layoutFlags & 0x1000) == 0)
		{
			FormulaValue2 fill = defaultValue.Resolve(context);
			NumberValue number = fill.ResolveFlags(context, flags.GetStyle());
			if (number != null)
			{
				double fillNumber = number.DoubleValue();
				bool fillGaps = flags.IsHidden();
				if (fillGaps && firstRow - rowOffset > 0)
				{
					for (int leading = firstRow - rowOffset - 1; leading > -1; leading--)
					{
						ArrayUtil.FillDoubles(values[leading], 0, columns, fillNumber);
					}
				}
				for (int i = firstRow; i <= lastRow; i++)
				{
					int length = grid.RowLength(i);
					if (length > 0)
					{
						IGridBuffer buffer = grid.RowBuffer(i);
						int offset = columnOffset;
						if ((layoutFlags & 0x2000) != 0)
						{
							offset -= rowShifts[i];
						}
						if (offset > -columns && offset < buffer.Rank())
						{
							// Rows are addressed relative to the window, so grid row i goes to
							// block i - rowOffset.
							double[] array = values[i - rowOffset];
							int start;
							int target;
							if (offset < 0)
							{
								start = 0;
								target = -offset;
								if (fillGaps)
								{
									ArrayUtil.FillDoubles(array, 0, target, fillNumber);
								}
							}
							else
							{
								start = offset;
								target = 0;
							}
							FormulaValue2 result = buffer.Transform(start, array, target, Math.Min(length - offset, columns), context, flags);
							if (result.IsError())
							{
								return (ErrorValue)result;
							}
							if (fillGaps && length - offset < columns)
							{
								// Fills the remainder of the block after the last copied value up
								// to columns.
								ArrayUtil.FillDoubles(array, target + length - offset, columns, fillNumber);
							}
							continue;
						}
					}
					if (fillGaps)
					{
						ArrayUtil.FillDoubles(values[i - rowOffset], 0, columns, fillNumber);
					}
				}
				if (fillGaps && lastRow - rowOffset < rows - 1)
				{
					for (int trailing = lastRow - rowOffset + 1; trailing < rows; trailing++)
					{
						ArrayUtil.FillDoubles(values[trailing], 0, columns, fillNumber);
					}
				}
				return null;
			}
			// The non-numeric path writes no gaps; it only checks whether a gap forces an error or
			// background return.
			bool hasBackground = flags.GetBackground() != null;
			ErrorValue error;
			if (firstRow - rowOffset > 0)
			{
				if (fill.IsError())
				{
					if (flags.HasBorder())
					{
						error = flags.GetBorderColor();
						if (error != null)
						{
							return error;
						}
						return (ErrorValue)fill;
					}
				}
				else if (hasBackground)
				{
					return flags.GetBackground();
				}
			}
			for (int j = firstRow; j <= lastRow; j++)
			{
				int length = grid.RowLength(j);
				if (length > 0)
				{
					IGridBuffer buffer = grid.RowBuffer(j);
					int offset = columnOffset;
					if ((layoutFlags & 0x2000) != 0)
					{
						offset -= rowShifts[j];
					}
					if (offset > -columns && offset < buffer.Rank())
					{
						double[] array = values[j - rowOffset];
						int start;
						int target;
						if (offset < 0)
						{
							if (fill.IsError())
							{
								if (flags.HasBorder())
								{
									error = flags.GetBorderColor();
									if (error != null)
									{
										return error;
									}
									return (ErrorValue)fill;
								}
							}
							else if (hasBackground)
							{
								return flags.GetBackground();
							}
							start = 0;
							target = -offset;
						}
						else
						{
							start = offset;
							target = 0;
						}
						FormulaValue2 result = buffer.Transform(start, array, target, Math.Min(length - offset, columns), context, flags);
						if (result.IsError())
						{
							return (ErrorValue)result;
						}
						if (length - offset >= columns)
						{
							continue;
						}
						if (fill.IsError())
						{
							if (!flags.HasBorder())
							{
								continue;
							}
							error = flags.GetBorderColor();
							if (error != null)
							{
								return error;
							}
							return (ErrorValue)fill;
						}
						if (!hasBackground)
						{
							continue;
						}
						return flags.GetBackground();
					}
				}
				if (fill.IsError())
				{
					if (flags.HasBorder())
					{
						error = flags.GetBorderColor();
						if (error != null)
						{
							return error;
						}
						return (ErrorValue)fill;
					}
				}
				else if (hasBackground)
				{
					return flags.GetBackground();
				}
			}
			if (lastRow - rowOffset < rows - 1)
			{
				if (fill.IsError())
				{
					if (flags.HasBorder())
					{
						error = flags.GetBorderColor();
						if (error != null)
						{
							return error;
						}
						return (ErrorValue)fill;
					}
				}
				else if (hasBackground)
				{
					return flags.GetBackground();
				}
			}
			return null;
		}
		if (!flags.IsHidden())
		{
			return null;
		}
		// A 1x1 or empty window is filled into the first block only.
		FormulaValue2 filled = this.FillFromRow(values[0], defaultValue, context, flags, rows * columns);
		if (!filled.IsError())
		{
			return null;
		}
		return (ErrorValue)filled;
	}

	/// <summary>
	/// Returns the flat window index of the first cell whose resolved value is an error, or -1 when
	/// there is none. Gaps stand for defaultValue, which is resolved at most once.
	/// </summary>
	public override int FindFirst(EvalContext3 context, bool flag)
	{
		if (rows < 2 && columns < 2)
		{
			if (currentValue.Resolve(context).IsError())
			{
				return 0;
			}
			return -1;
		}
		if ((layoutFlags & 0x1000) != 0)
		{
			if (defaultValue.Resolve(context).IsError())
			{
				return 0;
			}
			return -1;
		}
		// Cleared after defaultValue has been checked once, so later gaps skip the check.
		bool checkFill = true;
		if (firstRow > rowOffset)
		{
			if (defaultValue.Resolve(context).IsError())
			{
				return 0;
			}
			checkFill = false;
		}
		for (int i = firstRow; i <= lastRow; i++)
		{
			int length = grid.RowLength(i);
			if (length < 1)
			{
				if (checkFill)
				{
					if (defaultValue.Resolve(context).IsError())
					{
						return (i - rowOffset) * columns;
					}
					checkFill = false;
				}
				continue;
			}
			int offset = columnOffset;
			if ((layoutFlags & 0x2000) != 0)
			{
				offset -= rowShifts[i];
			}
			if (offset < 0)
			{
				if (checkFill)
				{
					if (defaultValue.Resolve(context).IsError())
					{
						return (i - rowOffset) * rows;
					}
					checkFill = false;
				}
				switch (grid.RowKind(i))
				{
				case ValueKind.Array:
					if (-offset < columns)
					{
						int limit = Math.Min(offset + columns, length);
						for (int k = 0; k < limit; k++)
						{
							if (grid.ValueAt(i, k).Resolve(context).IsError())
							{
								return (i - rowOffset) * columns + k - offset;
							}
						}
					}
					break;
				case ValueKind.Single:
					if (-offset < columns && grid.ValueAt(i, 0).Resolve(context).IsError())
					{
						return (i - rowOffset) * columns - offset;
					}
					break;
				}
				continue;
			}
			if (offset + columns > length)
			{
				switch (grid.RowKind(i))
				{
				case ValueKind.Array:
				{
					for (int j = offset; j < length; j++)
					{
						if (grid.ValueAt(i, j).Resolve(context).IsError())
						{
							return (i - rowOffset) * columns + j - offset;
						}
					}
					break;
				}
				case ValueKind.Single:
					if (grid.ValueAt(i, offset).Resolve(context).IsError())
					{
						return (i - rowOffset) * columns + offset - offset;
					}
					break;
				}
				if (checkFill)
				{
					if (defaultValue.Resolve(context).IsError())
					{
						return (i - rowOffset) * rows;
					}
					checkFill = false;
				}
				continue;
			}
			switch (grid.RowKind(i))
			{
			case ValueKind.Array:
			{
				for (int l = offset; l < offset + columns; l++)
				{
					if (grid.ValueAt(i, l).Resolve(context).IsError())
					{
						return (i - rowOffset) * columns + l - offset;
					}
				}
				break;
			}
			case ValueKind.Single:
				if (grid.ValueAt(i, 0).Resolve(context).IsError())
				{
					return (i - rowOffset) * columns - offset;
				}
				break;
			}
		}
		// Trailing rows below lastRow are gaps, checked only if no earlier gap has checked the
		// default.
		if (checkFill && lastRow - rowOffset + 1 < rows && defaultValue.Resolve(context).IsError())
		{
			return (lastRow - rowOffset) * columns;
		}
		return -1;
	}

	/// <summary>
	/// Sets the bounds bit first so that this runs only once. A single-row window trims rowStart
	/// and rowEnd inward to the first and last reported cells; a taller one uses FindBounds.
	/// </summary>
	private void ComputeBounds()
	{
		layoutFlags |= 2048;
		if (firstRow == lastRow)
		{
			do
			{
				if (!currentBuffer.TrySet(rowStart, defaultValue))
				{
					firstColumn = rowStart - columnShift;
					lastColumn = firstColumn;
					// rowEnd is exclusive, so it steps back to the last column for the backward
					// scan and is restored afterwards.
					rowEnd--;
					if (rowStart < rowEnd)
					{
						do
						{
							if (!currentBuffer.TrySet(rowEnd, defaultValue))
							{
								lastColumn = rowEnd - columnShift;
								break;
							}
							rowEnd--;
						}
						while (rowEnd != rowStart);
					}
					rowEnd++;
					return;
				}
				firstColumn++;
				rowStart++;
			}
			while (firstColumn <= lastColumn);
			// No cell in the row is reported, so the cursor becomes empty.
			MarkEmpty();
			return;
		}
		int[] bounds = new int[4];
		// bounds receives first row, first column, last row and last column, with rows relative to
		// rowOffset, which are turned back into absolute grid rows here.
		if (FindBounds(grid, rowOffset, columnOffset, rowShifts, rows, columns, defaultValue, bounds))
		{
			firstRow = bounds[0] + rowOffset;
			firstColumn = bounds[1];
			lastRow = bounds[2] + rowOffset;
			lastColumn = bounds[3];
		}
		else
		{
			MarkEmpty();
		}
	}

	/// <summary>
	/// Scans down for the first row with a reported cell, then up from the bottom for the last,
	/// then checks the rows between only outside the current first..last columns. Stops early once
	/// the span covers all columns 0..columns-1, and returns false when no row has a cell.
	/// </summary>
	internal static bool FindBounds(ArrayGrid grid, int rowOffset, int columnOffset, int[] rowShifts, int rows, int columns, FormulaValue2 fillValue, int[] bounds)
	{
		int first = -1;
		int last = -1;
		int shift = columnOffset;
		// The scan is clipped to grid rows, so a window running past the grid stops at its last
		// row.
		int lastRow = Math.Min(grid.RowCount(), rowOffset + rows) - 1;
		for (int row = Math.Max(0, rowOffset); row <= lastRow; row++)
		{
			IGridBuffer buffer = grid.RowBuffer(row);
			if (buffer == null)
			{
				continue;
			}
			if (rowShifts != null)
			{
				if (row < rowShifts.Length)
				{
					// Rows beyond the end of the shift array use the unshifted offset.
					shift = columnOffset - rowShifts[row];
				}
				else
				{
					shift = columnOffset;
				}
			}
			// low..high are the buffer columns of this row inside the window.
			int high = Math.Min(shift + columns, buffer.Rank()) - 1;
			int low = Math.Max(0, shift);
			if (low <= high)
			{
				while (true)
				{
					if (!buffer.TrySet(low, fillValue))
					{
						bounds[0] = row - rowOffset;
						first = low - shift;
						last = first;
						if (high > low)
						{
							while (buffer.TrySet(high, fillValue))
							{
								high--;
								if (high == low)
								{
									break;
								}
							}
							last = high - shift;
						}
						break;
					}
					low++;
					if (low > high)
					{
						break;
					}
				}
			}
			if (last < 0)
			{
				continue;
			}
			// The first row found is the last row of the window, so its span is the result.
			if (lastRow == row)
			{
				bounds[1] = first;
				bounds[2] = bounds[0];
				bounds[3] = last;
				return true;
			}
			// Walks up from the bottom row; if no lower row has a cell, the bounds collapse to the
			// first row found.
			do
			{
				buffer = grid.RowBuffer(lastRow);
				if (buffer != null)
				{
					if (rowShifts != null)
					{
						if (lastRow < rowShifts.Length)
						{
							shift = columnOffset - rowShifts[lastRow];
						}
						else
						{
							shift = columnOffset;
						}
					}
					high = Math.Min(shift + columns, buffer.Rank()) - 1;
					low = Math.Max(0, shift);
					while (low <= high)
					{
						if (!buffer.TrySet(low, fillValue))
						{
							bounds[2] = lastRow - rowOffset;
							int full = columns - 1;
							// The span already covers every window column, so nothing left to scan
							// can widen it.
							if (first == 0 && last == full)
							{
								bounds[1] = 0;
								bounds[3] = full;
								return true;
							}
							int candidate = low - shift;
							if (candidate < first)
							{
								if (candidate == 0 && last == full)
								{
									bounds[1] = 0;
									bounds[3] = full;
									return true;
								}
								first = candidate;
							}
							else if (candidate > last)
							{
								if (first == 0 && candidate == full)
								{
									bounds[1] = 0;
									bounds[3] = full;
									return true;
								}
								last = candidate;
							}
							// The right-side scan only needs buffer columns beyond the current
							// last.
							low = Math.Max(low, last + shift);
							if (high > low)
							{
								while (true)
								{
									if (!buffer.TrySet(high, fillValue))
									{
										last = high - shift;
										if (first == 0 && last == full)
										{
											bounds[1] = 0;
											bounds[3] = full;
											return true;
										}
										break;
									}
									high--;
									if (high == low)
									{
										break;
									}
								}
							}
							lastRow--;
							if (row == lastRow)
							{
								bounds[1] = first;
								bounds[3] = last;
								return true;
							}
							bool settled = false;
							// Each middle row is searched only left of first and right of last,
							// since cells inside that span cannot widen it.
							do
							{
								buffer = grid.RowBuffer(lastRow);
								if (buffer != null)
								{
									if (rowShifts != null)
									{
										if (lastRow < rowShifts.Length)
										{
											shift = columnOffset - rowShifts[lastRow];
										}
										else
										{
											shift = columnOffset;
										}
									}
									high = Math.Min(shift + columns, buffer.Rank()) - 1;
									low = Math.Max(0, shift);
									if (low <= high)
									{
										int stop = shift + first;
										if (low < stop)
										{
											while (true)
											{
												if (!buffer.TrySet(low, fillValue))
												{
													first = low - shift;
													if (first == 0 && last == full)
													{
														bounds[1] = 0;
														bounds[3] = full;
														return true;
													}
													break;
												}
												low++;
												if (low == stop)
												{
													break;
												}
											}
										}
										low = shift + last;
										if (high > low)
										{
											while (true)
											{
												if (!buffer.TrySet(high, fillValue))
												{
													last = high - shift;
													if (first == 0 && last == full)
													{
														bounds[1] = 0;
														bounds[3] = full;
														return true;
													}
													break;
												}
												high--;
												if (high == low)
												{
													break;
												}
											}
										}
										if (first == 0 && last == full)
										{
											settled = true;
											break;
										}
									}
								}
								lastRow--;
							}
							while (row != lastRow);
							if (!settled)
							{
								bounds[1] = first;
								bounds[3] = last;
								return true;
							}
							break;
						}
						low++;
					}
				}
				lastRow--;
			}
			while (row != lastRow);
			bounds[1] = first;
			bounds[2] = bounds[0];
			bounds[3] = last;
			return true;
		}
		return false;
	}

	/// <summary>
	/// 6144 sets both the bounds bit 0x800 and the empty bit 0x1000, so bounds are not recomputed
	/// and traversal reports nothing.
	/// </summary>
	private void MarkEmpty()
	{
		layoutFlags |= 6144;
		lastRow = -1;
		firstRow = -1;
		lastColumn = -1;
		firstColumn = -1;
	}

	/// <summary>
	/// Leaves currentRow one above the window and currentColumn at gridWidth, then narrows the
	/// state down from the grid size.
	/// </summary>
	private void Initialize()
	{
		columnShift = columnOffset;
		currentRow = rowOffset - 1;
		currentColumn = gridWidth;
		// The window misses the grid on some axis, e.g. 3 columns at columnOffset -3 span -3..-1.
		if (columnOffset >= gridWidth || columnOffset <= -columns || rowOffset <= -rows || rowOffset >= grid.RowCount())
		{
			MarkEmpty();
			return;
		}
		// Only one grid row lies inside the window: rows is 1, the window starts on the last grid
		// row, or it ends on row 0.
		if (rows == 1 || rowOffset == grid.RowCount() - 1)
		{
			currentRow = rowOffset;
		}
		else if (rowOffset + rows == 1)
		{
			currentRow = 0;
		}
		if (currentRow >= rowOffset)
		{
			currentBuffer = grid.RowBuffer(currentRow);
			if (currentBuffer == null)
			{
				MarkEmpty();
				return;
			}
			if ((layoutFlags & 0x2000) != 0)
			{
				columnShift -= rowShifts[currentRow];
			}
			if (columnShift >= currentBuffer.Rank() || columnShift <= -columns)
			{
				MarkEmpty();
				return;
			}
			// A 1x1 window is marked empty so that traversal reports nothing, but it caches its
			// one value for GetValue, Current and Contains.
			if (rows < 2 && columns < 2)
			{
				MarkEmpty();
				currentValue = currentBuffer.ItemAt(columnShift);
				return;
			}
			// These are full-row bounds; ComputeBounds later trims them to reported cells.
			rowStart = Math.Max(0, columnShift);
			rowEnd = Math.Min(currentBuffer.Rank(), columns + columnShift);
			firstColumn = rowStart - columnShift;
			lastColumn = rowEnd - columnShift - 1;
			firstRow = currentRow;
			lastRow = firstRow;
		}
		else
		{
			// For a taller window, the bounds start as the whole window clipped to grid rows and
			// are refined lazily.
			firstColumn = 0;
			lastColumn = columns - 1;
			firstRow = Math.Max(0, rowOffset);
			lastRow = Math.Min(rows + rowOffset, grid.RowCount()) - 1;
			if (firstRow == lastRow)
			{
				currentRow = firstRow;
				if (!this.LoadRow())
				{
					MarkEmpty();
					return;
				}
			}
		}
		// Clears the bounds and empty bits (~6144) so that a re-initialised cursor, e.g. after
		// Shift, is walkable and recomputes its bounds.
		layoutFlags &= -6145;
	}
}
