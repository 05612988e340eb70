/*
 * Exposes a rectangular window of an ArrayGrid, set by row and column offsets and a size, as an
 * array value. Bit 0x100 of viewFlags marks the window transposed, which swaps view rows and
 * columns for every read. Grid rows can differ in length, so cells past a row's end, or outside
 * the grid, read as defaultValue. Subview and CreateView choose a lighter form where they can,
 * such as a broadcast of the default, a single-row view or a cursor. Convolve streams cells into a
 * writer and pads the gaps. Locate and the shape queries report sizes in view orientation.
 */
using System;
using System.Diagnostics;
using System.Text;

internal sealed class SubMatrixView : ArrayViewBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly ArrayGrid grid;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly FormulaValue2 defaultValue;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly int rowOffset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly int columnOffset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly int rowCount;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly int columnCount;

	/// <summary>
	/// Grid column count taken when the view is built. Subview uses it as the column bound instead
	/// of per-row lengths.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly int gridColumns;

	/// <summary>
	/// Covers the whole grid, with zero offsets and NullRef as the default.
	/// </summary>
	public SubMatrixView(ArrayGrid grid, ValueKind6 layout, ValueKind4 order, bool strict) : base(layout, order, strict)
	{
		this.grid = grid;
		defaultValue = NullTypeMarker.NullRef;
		rowOffset = 0;
		columnOffset = 0;
		rowCount = grid.RowCount();
		columnCount = grid.ColumnCount();
		gridColumns = columnCount;
	}

	public SubMatrixView(ArrayGrid grid, int rowOffset, int rowCount, int columnOffset, int columnCount, FormulaValue2 defaultValue, ValueKind6 layout, ValueKind4 order, bool strict) : base(layout, order, strict)
	{
		this.grid = grid;
		this.defaultValue = defaultValue;
		this.rowOffset = rowOffset;
		this.columnOffset = columnOffset;
		this.rowCount = rowCount;
		this.columnCount = columnCount;
		gridColumns = grid.ColumnCount();
	}

	public SubMatrixView(ArrayGrid grid, int rowOffset, int rowCount, int columnOffset, int columnCount, FormulaValue2 defaultValue, int flags) : base(flags)
	{
		this.grid = grid;
		this.defaultValue = defaultValue;
		this.rowOffset = rowOffset;
		this.columnOffset = columnOffset;
		this.rowCount = rowCount;
		this.columnCount = columnCount;
		gridColumns = grid.ColumnCount();
	}

	public override int Rows
	{
		get
		{
			if ((viewFlags & 0x100) == 0)
			{
				return rowCount;
			}
			return columnCount;
		}
	}

	public override int Columns
	{
		get
		{
			if ((viewFlags & 0x100) == 0)
			{
				return columnCount;
			}
			return rowCount;
		}
	}

	public override FormulaValue2 Fill
	{
		get
		{
			return defaultValue;
		}
	}

	public override object Source
	{
		get
		{
			return grid;
		}
	}

	/// <summary>
	/// Under transposition, view (r, c) reads grid (c + rowOffset, r + columnOffset); with
	/// rowOffset 2 and columnOffset 5, view (1, 0) reads grid (2, 6). The column is tested against
	/// that row's own length.
	/// </summary>
	public override FormulaValue2 GetValue(int row, int column)
	{
		if ((viewFlags & 0x100) != 0)
		{
			int temp = row;
			row = column + rowOffset;
			column = temp + columnOffset;
		}
		else
		{
			row += rowOffset;
			column += columnOffset;
		}
		if (row < 0 || column < 0 || row >= grid.RowCount() || column >= grid.GetRowLength(row))
		{
			return defaultValue;
		}
		return grid.GetValue(row, column);
	}

	/// <summary>
	/// Writes nothing. It maps the position as GetValue does and reports whether value matches the
	/// cell there, or matches defaultValue when the position lies outside the grid.
	/// </summary>
	public override bool SetValue(int row, int column, FormulaValue2 value)
	{
		if ((viewFlags & 0x100) != 0)
		{
			int temp = row;
			row = column + rowOffset;
			column = temp + columnOffset;
		}
		else
		{
			row += rowOffset;
			column += columnOffset;
		}
		if (row < 0 || column < 0 || row >= grid.RowCount() || column >= grid.GetRowLength(row))
		{
			return defaultValue.IsSameView(value);
		}
		return grid.ValueEquals(row, column, value);
	}

	public override ArrayViewBase Subview(int row, int rowSpan, int column, int columnSpan)
	{
		bool transposed = (viewFlags & 0x100) != 0;
		// A request for the whole view, in view orientation, returns this unchanged.
		if (row == 0 && column == 0)
		{
			if (transposed)
			{
				if (columnSpan == rowCount && rowSpan == columnCount)
				{
					return this;
				}
			}
			else if (columnSpan == columnCount && rowSpan == rowCount)
			{
				return this;
			}
		}
		if (transposed)
		{
			int temp = row;
			row = column + rowOffset;
			column = temp + columnOffset;
		}
		else
		{
			row += rowOffset;
			column += columnOffset;
		}
		// A block lying wholly outside the grid becomes a plain range filled with the default.
		if (row + rowSpan <= 0 || row >= grid.RowCount() || column + columnSpan <= 0 || column >= gridColumns)
		{
			return new ArrayRange(defaultValue, rowSpan, columnSpan, GetLayoutKind(), GetOrder(), IsStrict());
		}
		// A single-row block is served from that grid row's buffer. It falls back to the default
		// when the row is missing or the start column is beyond the buffer's Rank.
		if (rowSpan == 1)
		{
			IGridBuffer buffer = grid.GetRow(row);
			if (buffer == null || column >= buffer.Rank())
			{
				return new ArrayRange(defaultValue, rowSpan, columnSpan, GetLayoutKind(), GetOrder(), IsStrict());
			}
			return new ArrayRangeView(buffer, transposed, column, columnSpan, 0, 1, defaultValue, GetLayoutKind(), GetOrder(), IsStrict());
		}
		// A block that starts on the last grid row has only its first row inside the grid.
		if (row == grid.RowCount() - 1)
		{
			IGridBuffer lastBuffer = grid.GetRow(row);
			if (lastBuffer == null || column >= lastBuffer.Rank())
			{
				return new ArrayRange(defaultValue, rowSpan, columnSpan, GetLayoutKind(), GetOrder(), IsStrict());
			}
			return new ArrayRangeView(lastBuffer, transposed, column, columnSpan, 0, rowSpan, defaultValue, GetLayoutKind(), GetOrder(), IsStrict());
		}
		// This block starts above the grid and ends at grid row 0. With row -2 and rowSpan 3 only
		// the third block row exists, so ArrayRangeView gets rowSpan - 1 = 2 and rowSpan, where
		// the single-row case passes 0 and 1.
		if (row + rowSpan == 1)
		{
			IGridBuffer firstBuffer = grid.GetRow(0);
			if (firstBuffer == null || column >= firstBuffer.Rank())
			{
				return new ArrayRange(defaultValue, rowSpan, columnSpan, GetLayoutKind(), GetOrder(), IsStrict());
			}
			return new ArrayRangeView(firstBuffer, transposed, column, columnSpan, rowSpan - 1, rowSpan, defaultValue, GetLayoutKind(), GetOrder(), IsStrict());
		}
		// Other blocks keep the grid and flags and only move the window.
		return new SubMatrixView(grid, row, rowSpan, column, columnSpan, defaultValue, viewFlags);
	}

	public override ArrayViewBase Transpose()
	{
		// Toggling bit 256 means two transpositions give back the original orientation.
		return new SubMatrixView(grid, rowOffset, rowCount, columnOffset, columnCount, defaultValue, viewFlags ^ 256);
	}

	/// <summary>
	/// These raw accessors take grid coordinates directly, without offsets or transposition.
	/// </summary>
	internal override FormulaValue2 GetRaw(int row, int column)
	{
		return grid.GetValue(row, column);
	}

	internal override Token2 GetSlice(int row, int column, EvalContext2 context)
	{
		return grid.GetToken(row, column, context);
	}

	internal override object GetWithContext(int row, int column, EvalContext3 context)
	{
		return grid.GetObject(row, column, context);
	}

	internal override void AppendText(int row, int column, StringBuilder builder, FormatOptions options)
	{
		grid.AppendValue(row, column, builder, options);
	}

	/// <summary>
	/// Streams the window into writer one view row at a time. View rows before or after the grid
	/// are filled as whole padded ranges. Within a row, columns before the grid start, past its end
	/// or past a short row are padded, and grid cells are copied in between. A false from
	/// FillRange, BeginRow, ClearFlag or a leading FillRow returns the values so far, while a false
	/// from SetValueFromEngine only ends the current row.
	/// </summary>
	protected override object Convolve(ArrayWriterBase writer)
	{
		int outerCount;
		int innerCount;
		int outerOffset;
		int innerOffset;
		if ((viewFlags & 0x100) != 0)
		{
			// When transposed, view rows walk grid columns and view columns walk grid rows.
			outerCount = columnCount;
			innerCount = rowCount;
			outerOffset = columnOffset;
			innerOffset = rowOffset;
			writer.AllocateRows(outerCount);
			int outer;
			if (outerOffset < 0)
			{
				outer = 0;
				if (!writer.FillRange(0, -outerOffset, innerCount))
				{
					return writer.GetValues();
				}
			}
			else
			{
				outer = outerOffset;
			}
			int outerEnd = Math.Min(grid.ColumnCount(), outerCount + outerOffset);
			bool shortRows;
			int innerEnd;
			// When the grid has fewer rows than the window needs, each view row is cut at the last
			// grid row and padded up to innerCount.
			if (grid.RowCount() < innerCount + innerOffset)
			{
				shortRows = true;
				innerEnd = grid.RowCount();
			}
			else
			{
				shortRows = false;
				innerEnd = innerCount + innerOffset;
			}
			for (; outer < outerEnd; outer++)
			{
				if (!writer.BeginRow(outer, innerCount))
				{
					return writer.GetValues();
				}
				int inner;
				if (innerOffset < 0)
				{
					inner = 0;
					if (!writer.FillRow(0, -innerOffset))
					{
						return writer.GetValues();
					}
				}
				else
				{
					inner = innerOffset;
				}
				for (; inner < innerEnd; inner++)
				{
					if (!writer.SetValueFromEngine(inner - innerOffset, inner, outer))
					{
						break;
					}
				}
				if (shortRows)
				{
					writer.FillRow(innerEnd - innerOffset, innerCount);
				}
			}
			// Converts the end back to view coordinates before the trailing rows are padded.
			outerEnd -= outerOffset;
			if (outerEnd < outerCount)
			{
				writer.FillRange(outerEnd, outerCount, innerCount);
			}
		}
		else
		{
			outerCount = rowCount;
			innerCount = columnCount;
			outerOffset = rowOffset;
			innerOffset = columnOffset;
			writer.AllocateRows(outerCount);
			int row;
			if (outerOffset < 0)
			{
				row = 0;
				if (!writer.FillRange(0, -outerOffset, innerCount))
				{
					return writer.GetValues();
				}
			}
			else
			{
				row = outerOffset;
			}
			// For example, rowOffset -1, rowCount 4 and a 2-row grid pad view row 0, copy grid
			// rows 0 and 1 into view rows 1 and 2, then pad view row 3 once rowEnd becomes 3.
			int rowEnd = Math.Min(grid.RowCount(), outerCount + outerOffset);
			for (; row < rowEnd; row++)
			{
				int rowLength = grid.GetRowLength(row);
				// A row too short to reach the window's first column goes to ClearFlag as a whole
				// instead of being walked.
				if (innerOffset >= rowLength)
				{
					if (!writer.ClearFlag(row - outerOffset, innerCount))
					{
						return writer.GetValues();
					}
				}
				else
				{
					if (!writer.BeginRow(row, innerCount))
					{
						return writer.GetValues();
					}
					int column;
					if (innerOffset < 0)
					{
						column = 0;
						if (!writer.FillRow(0, -innerOffset))
						{
							return writer.GetValues();
						}
					}
					else
					{
						column = innerOffset;
					}
					// Rows can be ragged, so copying stops at this row's own length and the rest
					// is padded.
					int columnEnd = Math.Min(rowLength, innerCount + innerOffset);
					for (; column < columnEnd; column++)
					{
						if (!writer.SetValueFromEngine(column - innerOffset, row, column))
						{
							break;
						}
					}
					columnEnd -= innerOffset;
					if (columnEnd < innerCount)
					{
						writer.FillRow(columnEnd, innerCount);
					}
				}
			}
			rowEnd -= outerOffset;
			if (rowEnd < outerCount)
			{
				writer.FillRange(rowEnd, outerCount, innerCount);
			}
		}
		return writer.GetValues();
	}

	public override AccessKind GetKind(EvalContext3 context, int mode)
	{
		// Only a multi-cell window outside single-value mode is treated as an array.
		if (!ArrayFormulaHelpers.IsSingleValue(mode))
		{
			if (rowCount > 1 || columnCount > 1)
			{
				return AccessKind.Array;
			}
		}
		return AccessKind.Value;
	}

	public override FormulaValue2 Evaluate(EvalContext3 context)
	{
		// Reads the top-left cell; the row is checked against the grid size, and the column against
		// that row's length.
		if (rowOffset < 0 || columnOffset < 0 || rowOffset >= grid.RowCount() || columnOffset >= grid.GetRowLength(rowOffset))
		{
			return defaultValue;
		}
		FormulaValue2 value = grid.GetValue(rowOffset, columnOffset);
		// A missing cell evaluates as NullRef; otherwise the stored value is evaluated in context.
		if (value == null)
		{
			return NullTypeMarker.NullRef;
		}
		return value.Evaluate(context);
	}

	public override Cursor2 CreateView(EvalContext3 context, int mode)
	{
		if (ArrayFormulaHelpers.IsSingleValue(mode))
		{
			return new ArrayReference(this, GetLayoutKind(), GetOrder(), false);
		}
		// A one-row window becomes a cursor over that grid row's buffer. When that row lies
		// outside the grid, it becomes a broadcast of the default across columnCount.
		if (rowCount == 1)
		{
			if (rowOffset < 0 || rowOffset >= grid.RowCount())
			{
				return new BroadcastArray(defaultValue, GetLayoutKind(), GetOrder(), 1, columnCount);
			}
			IGridBuffer buffer = grid.GetRow(rowOffset);
			return new MatchCursor(GetLayoutKind(), GetOrder(), buffer, (viewFlags & 0x100) != 0, columnOffset, columnCount, defaultValue, 0, false, false);
		}
		Cursor2 cursor = new ArrayCursor(GetLayoutKind(), GetOrder(), grid, rowOffset, columnOffset, (int[])null, rowCount, columnCount, defaultValue, 0, 0, false, false, columnCount, false);
		// The cursor is built in grid orientation, so a transposed view converts it with
		// AsRowMajor.
		if ((viewFlags & 0x100) != 0)
		{
			return cursor.AsRowMajor();
		}
		return cursor;
	}

	public override bool IsScalar(EvalContext3 context, int mode)
	{
		// In single-value mode each dimension counts as 1, so any window is scalar.
		if ((rowCount == 1 || ArrayFormulaHelpers.IsSingleValue(mode)) && (columnCount == 1 || ArrayFormulaHelpers.IsSingleValue(mode)))
		{
			return true;
		}
		return false;
	}

	public override bool IsRowWise(EvalContext3 context, int mode)
	{
		// Row-wise means a single row in view orientation, which under transposition depends on
		// columnCount.
		if ((viewFlags & 0x100) != 0)
		{
			if (columnCount != 1 && !ArrayFormulaHelpers.IsSingleValue(mode))
			{
				return false;
			}
		}
		else if (rowCount != 1 && !ArrayFormulaHelpers.IsSingleValue(mode))
		{
			return false;
		}
		return true;
	}

	public override bool IsColumnWise(EvalContext3 context, int mode)
	{
		if ((viewFlags & 0x100) != 0)
		{
			if (rowCount != 1 && !ArrayFormulaHelpers.IsSingleValue(mode))
			{
				return false;
			}
		}
		else if (columnCount != 1 && !ArrayFormulaHelpers.IsSingleValue(mode))
		{
			return false;
		}
		return true;
	}

	public override long GetLayoutKey(EvalContext3 context, int mode)
	{
		// With implicit intersection in single-value mode, a fixed key is reported instead of the
		// window size.
		if (context.ImplicitIntersection && ArrayFormulaHelpers.IsSingleValue(mode))
		{
			return 4294967297L;
		}
		// Otherwise the size is packed in view orientation, rows first.
		if ((viewFlags & 0x100) != 0)
		{
			return ExpressionBase2.PackSize(columnCount, rowCount);
		}
		return ExpressionBase2.PackSize(rowCount, columnCount);
	}

	/// <summary>
	/// indices carries the requested row and column in and the view's row and column counts out.
	/// Negative indices count from the end, so row -1 of a 3-row view becomes row 2.
	/// </summary>
	public override FormulaValue2 Locate(int[] indices, EvalContext3 context, int mode)
	{
		if (ArrayFormulaHelpers.IsSingleValue(mode))
		{
			indices[0] = 1;
			indices[1] = 1;
			return this;
		}
		int row = indices[0];
		int column = indices[1];
		// Under transposition, indices are wrapped with the view sizes and then swapped into grid
		// order before the bounds test.
		if ((viewFlags & 0x100) != 0)
		{
			indices[0] = columnCount;
			indices[1] = rowCount;
			if (row < 0)
			{
				row += columnCount;
			}
			if (column < 0)
			{
				column += rowCount;
			}
			int temp = row;
			row = column;
			column = temp;
		}
		else
		{
			indices[0] = rowCount;
			indices[1] = columnCount;
			if (row < 0)
			{
				row += rowCount;
			}
			if (column < 0)
			{
				column += columnCount;
			}
		}
		// A position outside the view gives RefError. A position inside the view but outside the
		// grid, or past a short row, gives the default.
		if (row < 0 || column < 0 || row >= rowCount || column >= columnCount)
		{
			return ErrorValue.RefError;
		}
		row += rowOffset;
		if (row < 0 || row >= grid.RowCount())
		{
			return defaultValue;
		}
		column += columnOffset;
		if (column < 0 || column >= grid.GetRowLength(row))
		{
			return defaultValue;
		}
		return grid.GetValue(row, column);
	}

	public override bool IsSameView(FormulaValue2 other)
	{
		// Equal views need a SubMatrixView of data type 0 with the same offsets, size and
		// transpose bit, a grid that SameAs accepts and a matching default.
		if (other.GetDataType() != 0 || !(other is SubMatrixView))
		{
			return false;
		}
		SubMatrixView view = (SubMatrixView)other;
		if (rowCount != view.rowCount || rowOffset != view.rowOffset || columnCount != view.columnCount || columnOffset != view.columnOffset || (viewFlags & 0x100) != (view.viewFlags & 0x100) || !grid.SameAs(view.grid))
		{
			return false;
		}
		if (!defaultValue.IsSameView(view.defaultValue))
		{
			return false;
		}
		return true;
	}

	public override FormulaValue2 TryMatch(FormulaValue2 other)
	{
		if (IsSameView(other))
		{
			return this;
		}
		return null;
	}
}
