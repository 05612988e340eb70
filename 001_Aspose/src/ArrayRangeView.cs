/*
 * Presents a one-dimensional item buffer as a two-dimensional grid. The items fill one line (a
 * row, or a column when transposed) at index position, inside a band that is breadth lines wide
 * and length cells long. Any cell off that line or outside the buffer reads as fillValue. offset
 * converts grid coordinates into buffer indices and may be negative, so leading cells can fall
 * before the buffer. Bit 0x100 of atyb records transposition, and the accessors branch on it.
 * Slice, Copy and CreateIterator produce new views, constant ArrayRange blocks or cursors over the
 * same buffer, while Fill streams the grid into an ArrayWriterBase row by row.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class ArrayRangeView : ArrayViewBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly IGridBuffer items;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly FormulaValue2 fillValue;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly int offset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly int length;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly int position;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly int breadth;

	/// <summary>
	/// Covers the whole buffer as a single line: offset 0, length equal to Rank, breadth 1 and the
	/// null marker as fill.
	/// </summary>
	public ArrayRangeView(IGridBuffer items, bool transposed, ValueKind6 layout, ValueKind4 order, bool isFixed)
		: base(layout, order, isFixed)
	{
		this.items = items;
		offset = 0;
		length = items.Rank();
		position = 0;
		breadth = 1;
		fillValue = NullTypeMarker.NullRef;
		if (transposed)
		{
			atyb |= 256;
		}
	}

	public ArrayRangeView(IGridBuffer items, bool transposed, int offset, int length, int position, int breadth, FormulaValue2 fillValue, ValueKind6 layout, ValueKind4 order, bool isFixed)
		: base(layout, order, isFixed)
	{
		this.items = items;
		this.offset = offset;
		this.length = length;
		this.position = position;
		this.breadth = breadth;
		this.fillValue = fillValue;
		if (transposed)
		{
			atyb |= 256;
		}
	}

	[SpecialName]
	public override int RowCount()
	{
		// Untransposed, the grid is breadth rows by length columns, and transposition swaps the
		// two. For example, length 5 and breadth 1 give 1x5, or 5x1 when transposed.
		if ((atyb & 0x100) == 0)
		{
			return breadth;
		}
		return length;
	}

	[SpecialName]
	public override int ColumnCount()
	{
		if ((atyb & 0x100) == 0)
		{
			return length;
		}
		return breadth;
	}

	[SpecialName]
	public override FormulaValue2 FillValue()
	{
		return fillValue;
	}

	[SpecialName]
	public override object Source()
	{
		return items;
	}

	/// <summary>
	/// Maps a cell to a buffer index by adding offset along the item line. For example,
	/// untransposed with position 0, offset 2 and Rank 4, cell (0,1) reads items[3], while (0,2)
	/// maps to 4, which is at least Rank, and so returns fillValue.
	/// </summary>
	public override FormulaValue2 GetElement(int row, int column)
	{
		if ((atyb & 0x100) != 0)
		{
			if (column != position)
			{
				return fillValue;
			}
			row += offset;
			if (row < 0 || row >= items.Rank())
			{
				return fillValue;
			}
			return items.ItemAt(row);
		}
		if (row != position)
		{
			return fillValue;
		}
		column += offset;
		if (column < 0 || column >= items.Rank())
		{
			return fillValue;
		}
		return items.ItemAt(column);
	}

	/// <summary>
	/// Cells off the item line or outside the buffer cannot hold data, so a write there succeeds
	/// only when the value equals fillValue. In-buffer cells go to TrySet.
	/// </summary>
	public override bool SetElement(int row, int column, FormulaValue2 value)
	{
		if ((atyb & 0x100) != 0)
		{
			if (column != position)
			{
				return fillValue.IsEqualTo(value);
			}
			row += offset;
			if (row < 0 || row >= items.Rank())
			{
				return fillValue.IsEqualTo(value);
			}
			return items.TrySet(row, value);
		}
		if (row != position)
		{
			return fillValue.IsEqualTo(value);
		}
		column += offset;
		if (column < 0 || column >= items.Rank())
		{
			return fillValue.IsEqualTo(value);
		}
		return items.TrySet(column, value);
	}

	/// <summary>
	/// Returns this for a full-size request. A request that misses the item line, or whose shifted
	/// range lies entirely outside the buffer, becomes a constant ArrayRange. Otherwise it returns
	/// a view over the same buffer with the start added to offset and position rebased. For
	/// example, position 2 sliced from row 1 gives new position 1.
	/// </summary>
	public override ArrayViewBase Slice(int row, int rowCount, int column, int columnCount)
	{
		if ((atyb & 0x100) != 0)
		{
			if (row == 0 && column == 0 && columnCount == breadth && rowCount == length)
			{
				return this;
			}
			// Transposed, the item line is the column at position, so a column range that excludes
			// position holds only fill.
			if (column > position || column + columnCount <= position)
			{
				return new ArrayRange(fillValue, rowCount, columnCount, atyg(), atyf(), false);
			}
			row += offset;
			if (row + rowCount <= 0 || row >= items.Rank())
			{
				return new ArrayRange(fillValue, rowCount, columnCount, atyg(), atyf(), false);
			}
			return new ArrayRangeView(items, (atyb & 0x100) != 0, row, rowCount, position - column, columnCount, fillValue, atyg(), atyf(), false);
		}
		if (row == 0 && column == 0 && columnCount == length && rowCount == breadth)
		{
			return this;
		}
		if (row > position || row + rowCount <= position)
		{
			return new ArrayRange(fillValue, rowCount, columnCount, atyg(), atyf(), false);
		}
		column += offset;
		if (column + columnCount <= 0 || column >= items.Rank())
		{
			return new ArrayRange(fillValue, rowCount, columnCount, atyg(), atyf(), false);
		}
		return new ArrayRangeView(items, (atyb & 0x100) != 0, column, columnCount, position - row, rowCount, fillValue, atyg(), atyf(), atye());
	}

	public override ArrayViewBase Copy()
	{
		return new ArrayRangeView(items, (atyb & 0x100) != 0, offset, length, position, breadth, fillValue, atyg(), atyf(), atye());
	}

	/// <summary>
	/// Uses the row (transposed) or the column index directly as a buffer index, with no offset,
	/// position or bounds handling; the next three methods do the same.
	/// </summary>
	internal override FormulaValue2 GetLinearElement(int row, int column)
	{
		return items.ItemAt(((atyb & 0x100) != 0) ? row : column);
	}

	internal override Token2 GetTypedElement(int row, int column, EvalContext2 context)
	{
		return items.Project(((atyb & 0x100) != 0) ? row : column, context);
	}

	internal override object GetObjectElement(int row, int column, EvalContext3 context)
	{
		return items.Evaluate(((atyb & 0x100) != 0) ? row : column, context);
	}

	internal override void AppendElement(int row, int column, StringBuilder builder, FormatOptions options)
	{
		items.Describe(((atyb & 0x100) != 0) ? row : column, builder, options);
	}

	/// <summary>
	/// Stops and returns the writer's current values whenever a writer call returns false.
	/// </summary>
	protected override object Fill(ArrayWriterBase writer)
	{
		if ((atyb & 0x100) != 0)
		{
			int width = breadth;
			int column = position;
			int shift = offset;
			// Transposed, there are length rows, each breadth cells wide, and the item sits in
			// cell position of each row.
			writer.AllocateRows(length);
			int index;
			if (offset < 0)
			{
				index = -offset;
				if (!writer.FillRange(0, index, width))
				{
					return writer.GetValues();
				}
			}
			else
			{
				index = 0;
			}
			// Buffer items exist up to Rank - offset. For example, with offset -2, Rank 3 and
			// length 6, rows 0-1 are filled, rows 2-4 read items 0-2, and row 5 is filled.
			int end = Math.Min(items.Rank() - offset, length);
			if (width > 1)
			{
				int next = column + 1;
				while (index < end)
				{
					if (!writer.BeginRow(index, width))
					{
						return writer.GetValues();
					}
					// Cells before the item column are filled only when column is above 0. The
					// cells after it are filled only when the item was set and the item is not the
					// last cell.
					if ((column <= 0 || writer.FillRow(0, column)) && writer.SetValueFromEngine(column, index + shift, 0) && next < width)
					{
						writer.FillRow(next, width);
					}
					index++;
				}
			}
			else
			{
				for (; index < end; index++)
				{
					if (!writer.BeginRow(index, width))
					{
						return writer.GetValues();
					}
					writer.SetValueFromEngine(column, index + shift, 0);
				}
			}
			if (end < length)
			{
				writer.FillRange(end, length, width);
			}
		}
		else
		{
			// Untransposed, rows before position are all fill, the row at position holds the
			// items, and the rows after it are all fill.
			writer.AllocateRows(breadth);
			if (position > 0 && !writer.FillRange(0, position, length))
			{
				return writer.GetValues();
			}
			if (!writer.BeginRow(position, length))
			{
				return writer.GetValues();
			}
			int index;
			if (offset < 0)
			{
				index = -offset;
				// A negative offset leaves -offset leading cells of the item row with no buffer
				// item, so they are filled first.
				writer.FillRow(0, index);
			}
			else
			{
				index = 0;
			}
			int end = Math.Min(items.Rank() - offset, length);
			int shift = offset;
			while (index < end)
			{
				// Writes grid cell index from buffer item index + offset.
				writer.SetValueFromEngine(index, 0, index + shift);
				index++;
			}
			if (end < length)
			{
				writer.FillRow(end, length);
			}
			if (position + 1 < breadth)
			{
				writer.FillRange(position + 1, breadth, length);
			}
		}
		return writer.GetValues();
	}

	public override AccessKind GetResultKind(EvalContext3 context, int kind)
	{
		// Scalar whenever bqoc(kind) holds or the grid is a single cell; otherwise Array.
		if (!ArrayFormulaHelpers.bqoc(kind) && (length > 1 || breadth > 1))
		{
			return AccessKind.Array;
		}
		return AccessKind.Scalar;
	}

	public override FormulaValue2 GetFirstElement(EvalContext3 context)
	{
		// The top-left cell lies on the item line only when position is 0 and offset is not
		// negative; otherwise it is fill.
		if (offset < 0 || position != 0)
		{
			return fillValue;
		}
		FormulaValue2 first = items.ItemAt(offset);
		if (first == null)
		{
			return NullTypeMarker.NullRef;
		}
		return first.GetFirstElement(context);
	}

	public override Cursor2 CreateIterator(EvalContext3 context, int kind)
	{
		// Under bqoc the whole view is wrapped as one reference. A single line uses MatchCursor,
		// and a wider band uses LeafNode, which also needs position and breadth.
		if (ArrayFormulaHelpers.bqoc(kind))
		{
			return new ArrayReference(this, atyg(), atyf(), false);
		}
		if (breadth == 1)
		{
			return new MatchCursor(atyg(), atyf(), items, (atyb & 0x100) != 0, offset, length, fillValue, 0, false, false);
		}
		return new LeafNode(atyg(), atyf(), items, (atyb & 0x100) != 0, offset, length, position, breadth, fillValue, 0, 0, false, false, false);
	}

	public override bool IsSingleton(EvalContext3 context, int kind)
	{
		if (!ArrayFormulaHelpers.bqoc(kind))
		{
			// Untransposed or transposed, a singleton needs both dimensions to be 1.
			return breadth == 1 && length == 1;
		}
		return true;
	}

	public override bool IsRowVector(EvalContext3 context, int kind)
	{
		if (ArrayFormulaHelpers.bqoc(kind))
		{
			return true;
		}
		if ((atyb & 0x100) != 0)
		{
			// Transposed, the row count is length, so a single row means length 1.
			return length == 1;
		}
		return breadth == 1;
	}

	public override bool IsColumnVector(EvalContext3 context, int kind)
	{
		if (ArrayFormulaHelpers.bqoc(kind))
		{
			return true;
		}
		if ((atyb & 0x100) != 0)
		{
			return breadth == 1;
		}
		return length == 1;
	}

	public override long GetSizeKey(EvalContext3 context, int kind)
	{
		if (context.alwn && ArrayFormulaHelpers.bqoc(kind))
		{
			return 4294967297L;
		}
		if ((atyb & 0x100) == 0)
		{
			// Both branches pass the row count first and the column count second.
			return ExpressionBase2.ajor(breadth, length);
		}
		return ExpressionBase2.ajor(length, breadth);
	}

	/// <summary>
	/// Under bqoc it reports 1x1 and returns itself. Otherwise it writes the grid's row and column
	/// counts into indices and returns the requested cell, where negative coordinates count back
	/// from the end. For example, untransposed with breadth 1 and length 4, the request {0,-1}
	/// becomes column 3, which reads items[3 + offset] when that index is in range.
	/// </summary>
	public override FormulaValue2 Reshape(int[] indices, EvalContext3 context, int kind)
	{
		if (ArrayFormulaHelpers.bqoc(kind))
		{
			indices[0] = 1;
			indices[1] = 1;
			return this;
		}
		int row = indices[0];
		int column = indices[1];
		if ((atyb & 0x100) != 0)
		{
			if (row < 0)
			{
				row += length;
			}
			if (column < 0)
			{
				column += breadth;
			}
			indices[0] = length;
			indices[1] = breadth;
			if (column == position)
			{
				row += offset;
				if (row >= 0 && row < items.Rank())
				{
					return items.ItemAt(row);
				}
			}
			return fillValue;
		}
		if (row < 0)
		{
			row += breadth;
		}
		if (column < 0)
		{
			column += length;
		}
		indices[0] = breadth;
		indices[1] = length;
		if (row == position)
		{
			column += offset;
			if (column >= 0 && column < items.Rank())
			{
				return items.ItemAt(column);
			}
		}
		return fillValue;
	}

	public override bool IsEqualTo(FormulaValue2 other)
	{
		// Only another ArrayRangeView with data type 0 can match.
		if (!(other.GetDataType() == 0) || !(other is ArrayRangeView))
		{
			return false;
		}
		ArrayRangeView view = (ArrayRangeView)other;
		if ((atyb & 0x100) != (view.atyb & 0x100) || length != view.length || position != view.position || breadth != view.breadth)
		{
			return false;
		}
		if (!fillValue.IsEqualTo(view.fillValue))
		{
			return false;
		}
		// A negative offset means leading fill cells, so both views must have the same amount of
		// leading fill.
		if (offset < 0)
		{
			if (offset != view.offset)
			{
				return false;
			}
		}
		else if (view.offset < 0)
		{
			return false;
		}
		// Any overhang past the buffer end is trailing fill, so both views need equal overhang,
		// and the comparison then stops at Rank.
		int end = offset + length;
		if (end > items.Rank())
		{
			if (end - items.Rank() != view.offset + view.length - view.items.Rank())
			{
				return false;
			}
			end = items.Rank();
		}
		else if (view.offset + view.length > view.items.Rank())
		{
			return false;
		}
		// Compares aligned items. For example, offsets 1 and 3 give a shift of 2, so item 1 is
		// compared with the other view's item 3.
		int shift = view.offset - offset;
		for (int i = Math.Max(0, offset); i < end; i++)
		{
			if (!items.ItemAt(i).IsEqualTo(view.items.ItemAt(i + shift)))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// A match on the whole view returns this. Otherwise it returns the first in-range item whose
	/// own FindMatch is non-null, or null when none is found.
	/// </summary>
	public override FormulaValue2 FindMatch(FormulaValue2 value)
	{
		if (IsEqualTo(value))
		{
			return this;
		}
		int end = Math.Min(offset + length, items.Rank());
		for (int i = Math.Max(0, offset); i < end; i++)
		{
			FormulaValue2 match = items.ItemAt(i).FindMatch(value);
			if (match != null)
			{
				return match;
			}
		}
		return null;
	}
}
