/*
 * Joins several cursors side by side into one matrix with the row count of the first part and the
 * summed column count. A global column is mapped to a part plus a local column by binary search
 * over the cumulative end array. MoveNext walks each row across all parts before moving to the
 * next row, keeping per-part exhausted flags. Layout bit 0x100 marks a sparse walk inside the
 * current part, and bit 0x80 marks cached bounds. Transposed, diagonal and sliced views wrap the
 * transformed parts through the private copy constructor.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class CompositeRangeIterator : ArrayView
{
	private readonly Cursor2[] parts;

	private readonly FormulaValue2 emptyValue;

	private readonly int rowCount;

	private readonly int columnCount;

	/// <summary>
	/// Cumulative column ends, one per part. For widths 2, 3 and 1 this is {2,5,6}, and part i
	/// covers columns columnEnds[i-1] through columnEnds[i]-1.
	/// </summary>
	private readonly int[] columnEnds;

	/// <summary>
	/// Set for a part once its own cursor has no further entry to move to.
	/// </summary>
	private readonly FlagSet2 exhausted;

	/// <summary>
	/// Index of the part the walk is in; -1 once the walk has passed the last row.
	/// </summary>
	private int partIndex;

	private int row = -1;

	/// <summary>
	/// Column local to the current part; -1 means the walk has not started, which makes the next
	/// MoveNext prime every part.
	/// </summary>
	private int column = -1;

	private int firstRow = -1;

	private int lastRow = -1;

	private int firstColumn = -1;

	private int lastColumn = -1;

	internal CompositeRangeIterator(ValueKind6 layoutKind, ValueKind4 order, Cursor2[] parts, FormulaValue2 emptyValue)
		: base(layoutKind, order)
	{
		this.parts = parts;
		this.emptyValue = emptyValue;
		// Only parts[0] supplies the row count, so parts must hold at least one cursor.
		rowCount = parts[0].Rows();
		columnEnds = new int[parts.Length];
		int total = 0;
		for (int i = 0; i < parts.Length; i++)
		{
			int width = parts[i].Columns();
			total += width;
			columnEnds[i] = total;
		}
		columnCount = total;
		exhausted = FlagSet2.ajss(parts.Length);
	}

	/// <summary>
	/// Copies shared settings from source. keepPosition also carries over the walk position and
	/// cached bounds. Without it, the row count and column ends come from the new parts and the
	/// cached-bounds and sparse-walk flags are cleared.
	/// </summary>
	private CompositeRangeIterator(CompositeRangeIterator source, Cursor2[] parts, bool keepPosition)
		: base(source.layoutFlags)
	{
		this.parts = parts;
		exhausted = (FlagSet2)source.exhausted.ajsw();
		emptyValue = source.emptyValue;
		columnCount = source.columnCount;
		// The source's array is shared here; the else branch replaces it when positions are not
		// kept.
		columnEnds = source.columnEnds;
		if (keepPosition)
		{
			rowCount = source.rowCount;
			partIndex = source.partIndex;
			row = source.row;
			column = source.column;
			firstRow = source.firstRow;
			lastRow = source.lastRow;
			firstColumn = source.firstColumn;
			lastColumn = source.lastColumn;
		}
		else
		{
			rowCount = parts[0].Rows();
			columnEnds = new int[parts.Length];
			for (int i = 0, total = 0; i < parts.Length; i++)
			{
				total += parts[i].Columns();
				columnEnds[i] = total;
			}
			// -385 is ~0x180, which clears both the cached-bounds bit (0x80) and the sparse-walk
			// bit (0x100).
			layoutFlags &= -385;
		}
	}

	public override Cursor2 Transpose()
	{
		Cursor2[] result = new Cursor2[parts.Length];
		for (int i = result.Length - 1; i > -1; i--)
		{
			result[i] = parts[i].Transpose();
		}
		return new CompositeRangeIterator(this, result, true);
	}

	public override Cursor2 Diagonal(EvalContext3 context)
	{
		Cursor2[] result = new Cursor2[parts.Length];
		for (int i = result.Length - 1; i > -1; i--)
		{
			result[i] = parts[i].Diagonal(context);
		}
		return new CompositeRangeIterator(this, result, true);
	}

	public override Cursor2 AsColumnMajor()
	{
		Cursor2[] result = new Cursor2[parts.Length];
		for (int i = result.Length - 1; i > -1; i--)
		{
			// The column-major view is reversed, so the parts are put in reverse order here.
			result[i] = parts[result.Length - i - 1].AsColumnMajor();
		}
		// Reset sets column to -1, so the first MoveNext on the reordered view re-primes every
		// part.
		CompositeRangeIterator iterator = new CompositeRangeIterator(this, result, false);
		iterator.Reset();
		return iterator;
	}

	public override Cursor2 AsRowMajor()
	{
		Cursor2[] result = new Cursor2[parts.Length];
		for (int i = result.Length - 1; i > -1; i--)
		{
			result[i] = parts[i].AsRowMajor();
		}
		// Row-major conversion produces a MatrixRange over the converted parts in their original
		// order, not another composite.
		return new MatrixRange(Layout(), Order(), result, emptyValue);
	}

	[SpecialName]
	public override bool IsContiguous()
	{
		Cursor2[] array = parts;
		// The composite counts as contiguous when any one part is.
		foreach (Cursor2 part in array)
		{
			if (part.IsContiguous())
			{
				return true;
			}
		}
		return false;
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

	[SpecialName]
	public override int Count()
	{
		return rowCount * columnCount;
	}

	[SpecialName]
	public override bool IsScalar()
	{
		return false;
	}

	[SpecialName]
	public override bool IsColumnVector()
	{
		return rowCount < 2;
	}

	[SpecialName]
	public override bool IsRowVector()
	{
		return false;
	}

	[SpecialName]
	public override int CurrentRow()
	{
		return row;
	}

	[SpecialName]
	public override int CurrentColumn()
	{
		// Turns the local column into a global one. With ends {2,5,6}, partIndex 1 and column 2,
		// the result is 2+2=4.
		if (partIndex != 0)
		{
			return columnEnds[partIndex - 1] + column;
		}
		return column;
	}

	public override FormulaValue2 GetElement(int rowIndex, int columnIndex)
	{
		// Columns before the first end go straight to part 0, which also keeps the later
		// columnEnds[-index-2] from reading index -1. With ends {2,5,6}, column 3 is not found,
		// the search returns -2, and the lookup uses part 1 at local 3-2=1. An exact hit such as
		// column 5 is the first column of part 2, at local 0.
		if (columnIndex < columnEnds[0])
		{
			return parts[0].GetElement(rowIndex, columnIndex);
		}
		int index = Array.BinarySearch(columnEnds, columnIndex);
		if (index < 0)
		{
			return parts[-index - 1].GetElement(rowIndex, columnIndex - columnEnds[-index - 2]);
		}
		return parts[index + 1].GetElement(rowIndex, 0);
	}

	public override void Reset()
	{
		// Row is not reset here; the next MoveNext sees column -1 and sets row to 0.
		column = -1;
		partIndex = 0;
	}

	public override bool MoveNext()
	{
		if (partIndex < 0)
		{
			return false;
		}
		// On the first call, every part is reset and moved to its first entry, and a part with
		// none is flagged exhausted. partIndex -1 lets AdvancePart step onto part 0.
		if (column < 0)
		{
			for (int i = 0; i < parts.Length; i++)
			{
				parts[i].Reset();
				exhausted[i] = !parts[i].MoveNext();
			}
			partIndex = -1;
			row = 0;
			return AdvancePart();
		}
		Cursor2 part = parts[partIndex];
		// In a dense walk, the column advances one cell at a time. The part's cursor moves only
		// when it sits on the current column, so cells between stored entries are reported by
		// CurrentElement as the part's zero element.
		if ((layoutFlags & 0x100) == 0)
		{
			if (!exhausted[partIndex] && column == part.CurrentColumn() && !part.MoveNext())
			{
				exhausted[partIndex] = true;
			}
			column++;
			if (column < part.Columns())
			{
				return true;
			}
		}
		else if (!part.MoveNext())
		{
			exhausted[partIndex] = true;
		}
		else if (part.CurrentRow() == row)
		{
			// In a sparse walk, the part's cursor jumps to its next stored entry. That entry is
			// used only while it is still on the current row.
			column = part.CurrentColumn();
			return true;
		}
		// Reached when the part is past its last column or has nothing more on this row.
		return AdvancePart();
	}

	[SpecialName]
	public override FormulaValue2 CurrentElement()
	{
		Cursor2 part = parts[partIndex];
		// A position the part's cursor is not on has no stored entry, so the part's zero element
		// stands in.
		if (column != part.CurrentColumn() || row != part.CurrentRow())
		{
			return part.ZeroElement();
		}
		return part.CurrentElement();
	}

	public override bool HasIndex(int index)
	{
		// Flat indices are row-major. With 6 columns, index 14 is row 2, column 2.
		return HasElement(index / columnCount, index % columnCount);
	}

	public override bool HasElement(int rowIndex, int columnIndex)
	{
		// Fast path: the current cell answers directly, and the next column is reached by a single
		// MoveNext.
		if (partIndex > -1 && rowIndex == row)
		{
			if (columnIndex == CurrentColumn())
			{
				return true;
			}
			if (columnIndex == CurrentColumn() + 1)
			{
				return MoveNext();
			}
		}
		int index = Array.BinarySearch(columnEnds, columnIndex);
		// Maps the global column to a part. An exact hit on an end belongs to the next part, and a
		// miss takes the insertion point.
		index = ((index < 0) ? (-index - 1) : (index + 1));
		partIndex = index;
		Cursor2[] array = parts;
		FlagSet2 flags = exhausted;
		if (index > 0)
		{
			columnIndex -= columnEnds[index - 1];
			// Parts left of the target have finished this row, so they are positioned at column 0
			// of the following row when one exists.
			if (rowIndex + 1 < rowCount)
			{
				for (int i = 0; i < index; i++)
				{
					flags[i] = !array[i].HasElement(rowIndex + 1, 0);
				}
			}
			else
			{
				flags.ajsu(0, index, true);
			}
		}
		Cursor2 part = array[index];
		// The target part is positioned at the local column, and every later part at column 0 of
		// the same row.
		flags[index] = !part.HasElement(rowIndex, columnIndex);
		if (index + 1 < array.Length)
		{
			for (int j = index + 1; j < array.Length; j++)
			{
				flags[j] = !array[j].HasElement(rowIndex, 0);
			}
		}
		// A zero element that differs from emptyValue means every cell counts, so the dense walk
		// is chosen (-257 clears 0x100) and the requested position is taken as is.
		if (!part.ZeroElement().IsNullCompatible(emptyValue))
		{
			layoutFlags &= -257;
			row = rowIndex;
			column = columnIndex;
			return true;
		}
		// In a sparse part, the cell exists only if the part's cursor landed on this row;
		// otherwise the walk moves on to the next part that has content.
		if (flags[index] || part.CurrentRow() != rowIndex)
		{
			return AdvancePart();
		}
		layoutFlags |= 256;
		row = rowIndex;
		column = part.CurrentColumn();
		return true;
	}

	/// <summary>
	/// Steps to the next part, wrapping to part 0 of the next row. It returns false with partIndex
	/// -1 once row reaches rowCount. Parts that EnterPart rejects are skipped, possibly across
	/// several rows.
	/// </summary>
	private bool AdvancePart()
	{
		partIndex++;
		if (partIndex >= parts.Length)
		{
			row++;
			if (row >= rowCount)
			{
				partIndex = -1;
				return false;
			}
			partIndex = 0;
		}
		if (EnterPart())
		{
			return true;
		}
		do
		{
			partIndex++;
			if (partIndex == parts.Length)
			{
				row++;
				if (row >= rowCount)
				{
					partIndex = -1;
					return false;
				}
				partIndex = 0;
			}
		}
		while (!EnterPart());
		return true;
	}

	/// <summary>
	/// Dense parts are entered at column 0. Sparse parts are entered only when not exhausted and
	/// when their cursor is on the current row, starting at the cursor's column.
	/// </summary>
	private bool EnterPart()
	{
		Cursor2 part = parts[partIndex];
		if (!part.ZeroElement().IsNullCompatible(emptyValue))
		{
			layoutFlags &= -257;
			column = 0;
			return true;
		}
		if (exhausted[partIndex] || row != part.CurrentRow())
		{
			return false;
		}
		layoutFlags |= 256;
		column = part.CurrentColumn();
		return true;
	}

	[SpecialName]
	public override FormulaValue2 ZeroElement()
	{
		return emptyValue;
	}

	[SpecialName]
	public override FormulaValue2 OneElement()
	{
		return emptyValue;
	}

	public override Cursor2 Row(int rowIndex)
	{
		// When a single row is requested, an all-scalar result collapses into a MatchCursor over
		// the parts' values; otherwise a new composite over each part's row is built and reset.
		if (rowCount == 1)
		{
			return this;
		}
		Cursor2[] rows = new Cursor2[parts.Length];
		bool allScalar = true;
		for (int i = rows.Length - 1; i > -1; i--)
		{
			Cursor2 part = parts[i].Row(rowIndex);
			rows[i] = part;
			if (allScalar && !part.IsScalar())
			{
				allScalar = false;
			}
		}
		if (allScalar)
		{
			FormulaValue2[] values = new FormulaValue2[rows.Length];
			for (int j = rows.Length - 1; j > -1; j--)
			{
				values[j] = rows[j].GetElement(0, 0);
			}
			return new MatchCursor((ValueKind6)96, ValueKind4.Function, new TermList(values), false, NullTypeMarker.NullRef);
		}
		CompositeRangeIterator iterator = new CompositeRangeIterator(this, rows, false);
		iterator.Reset();
		return iterator;
	}

	public override Cursor2 RowRangeWith(int rowIndex, int start, int count, ValueKind6 layoutKind, ValueKind4 order)
	{
		if (rowCount == 1)
		{
			if (HasLayout(layoutKind, order))
			{
				return this;
			}
			CompositeRangeIterator copy = (CompositeRangeIterator)Transpose();
			copy.SetLayout(layoutKind, order);
			return copy;
		}
		int first;
		// Finds the part holding start and makes start local to it; an exact hit on an end starts
		// the next part at local 0.
		if (start < columnEnds[0])
		{
			first = 0;
		}
		else
		{
			first = Array.BinarySearch(columnEnds, start);
			if (first < 0)
			{
				first = -first - 1;
				start -= columnEnds[first - 1];
			}
			else
			{
				first++;
				start = 0;
			}
		}
		if (start + count <= parts[first].Columns())
		{
			return parts[first].RowRangeWith(rowIndex, start, count, layoutKind, order);
		}
		// The global end is the global start plus count. With ends {2,5,6}, start 1 and count 3,
		// this gives first 0 and a search for 4 from index 1, so last is 1. The slices then take 1
		// column from part 0 and 4-2=2 from part 1.
		int last = Array.BinarySearch(columnEnds, first + 1, columnEnds.Length - first - 1, ((first == 0) ? start : (start + columnEnds[first - 1])) + count);
		if (last < 0)
		{
			last = -last - 1;
		}
		Cursor2[] slices = new Cursor2[last - first + 1];
		slices[0] = parts[first].RowRangeWith(rowIndex, start, parts[first].Columns() - start, layoutKind, order);
		slices[slices.Length - 1] = parts[last].RowRangeWith(rowIndex, 0, ((first == 0) ? start : (start + columnEnds[first - 1])) + count - columnEnds[last - 1], layoutKind, order);
		if (first + 1 < last)
		{
			for (int i = first + 1; i < last; i++)
			{
				slices[i - first] = parts[i].RowRangeWith(rowIndex, 0, parts[i].Columns(), layoutKind, order);
			}
		}
		return new CompositeRangeIterator(layoutKind, order, slices, emptyValue);
	}

	public override Cursor2 Column(int columnIndex)
	{
		if (columnIndex < columnEnds[0])
		{
			// Uses the same column-to-part mapping as GetElement.
			return parts[0].Column(columnIndex);
		}
		int index = Array.BinarySearch(columnEnds, columnIndex);
		if (index < 0)
		{
			return parts[-index - 1].Column(columnIndex - columnEnds[-index - 2]);
		}
		return parts[index + 1].Column(0);
	}

	public override Cursor2 ColumnRangeWith(int columnIndex, int start, int count, ValueKind6 layoutKind, ValueKind4 order)
	{
		if (columnIndex < columnEnds[0])
		{
			return parts[0].ColumnRangeWith(columnIndex, start, count, layoutKind, order);
		}
		int index = Array.BinarySearch(columnEnds, columnIndex);
		if (index < 0)
		{
			return parts[-index - 1].ColumnRangeWith(columnIndex - columnEnds[-index - 2], start, count, layoutKind, order);
		}
		return parts[index + 1].ColumnRangeWith(0, start, count, layoutKind, order);
	}

	public override Cursor2 Slice(EvalContext3 context)
	{
		// Copy-on-write: the result array is allocated only when a part actually changes, copying
		// the unchanged parts before it. If nothing changes, this instance is returned.
		Cursor2[] result = null;
		for (int i = 0; i < parts.Length; i++)
		{
			Cursor2 part = parts[i];
			if (part == null)
			{
				continue;
			}
			Cursor2 sliced = ((ArrayRangeView2)part).Slice(context);
			if (sliced != part)
			{
				if (result == null)
				{
					result = new Cursor2[parts.Length];
					if (i > 0)
					{
						Array.Copy(parts, 0, result, 0, i);
					}
				}
				result[i] = sliced;
			}
			else if (result != null)
			{
				result[i] = sliced;
			}
		}
		if (result != null)
		{
			return new CompositeRangeIterator(this, result, true);
		}
		return this;
	}

	[SpecialName]
	public override bool IsReversed()
	{
		// True only if every non-null part is reversed, so an array whose parts are all null also
		// yields true.
		for (int i = 0; i < parts.Length; i++)
		{
			if (parts[i] != null && !((ArgumentBase)parts[i]).IsReversed())
			{
				return false;
			}
		}
		return true;
	}

	[SpecialName]
	public override void IsReversed(bool value)
	{
		for (int i = 0; i < parts.Length; i++)
		{
			if (parts[i] != null)
			{
				((ArgumentBase)parts[i]).IsReversed(value);
			}
		}
	}

	[SpecialName]
	public override bool IsSparse()
	{
		for (int i = 0; i < parts.Length; i++)
		{
			if (parts[i] != null && !parts[i].IsSparse())
			{
				return true;
			}
		}
		return false;
	}

	[SpecialName]
	public override bool IsDense()
	{
		for (int i = 0; i < parts.Length; i++)
		{
			if (parts[i] != null && !parts[i].IsDense())
			{
				return true;
			}
		}
		return false;
	}

	[SpecialName]
	public override bool HasCurrent()
	{
		// Bit 0x80 is the flag ComputeBounds sets once it has cached the bounds.
		return (layoutFlags & 0x80) != 0;
	}

	[SpecialName]
	public override int FirstRow()
	{
		// Bounds are computed on first use and reused until a copy made without keepPosition
		// clears the bit.
		if ((layoutFlags & 0x80) == 0)
		{
			ComputeBounds();
		}
		return firstRow;
	}

	[SpecialName]
	public override int LastRow()
	{
		if ((layoutFlags & 0x80) == 0)
		{
			ComputeBounds();
		}
		return lastRow;
	}

	[SpecialName]
	public override int FirstColumn()
	{
		if ((layoutFlags & 0x80) == 0)
		{
			ComputeBounds();
		}
		return firstColumn;
	}

	[SpecialName]
	public override int LastColumn()
	{
		if ((layoutFlags & 0x80) == 0)
		{
			ComputeBounds();
		}
		return lastColumn;
	}

	[SpecialName]
	public override int FirstIndex()
	{
		if ((layoutFlags & 0x80) == 0)
		{
			ComputeBounds();
		}
		if (lastRow >= 0)
		{
			// Row-major index of the first cell. For firstRow 1, 6 columns and firstColumn 2, this
			// is 8. With no content, lastRow stays -1 and the result is -1.
			return firstRow * columnCount + firstColumn;
		}
		return -1;
	}

	[SpecialName]
	public override int LastIndex()
	{
		if ((layoutFlags & 0x80) == 0)
		{
			ComputeBounds();
		}
		if (lastRow >= 0)
		{
			return lastRow * columnCount + lastColumn;
		}
		return -1;
	}

	/// <summary>
	/// firstRow starts at rowCount as a sentinel and becomes -1 if no part contributes. A part with
	/// no stored entries still spans all rows and its whole column range when its zero element
	/// differs from emptyValue. firstColumn comes from the first contributing part, and lastColumn
	/// from the last.
	/// </summary>
	private void ComputeBounds()
	{
		layoutFlags |= 128;
		firstRow = rowCount;
		for (int i = 0; i < parts.Length; i++)
		{
			Cursor2 part = parts[i];
			if (part.LastRow() < 0)
			{
				if (!part.ZeroElement().IsNullCompatible(emptyValue))
				{
					firstRow = 0;
					lastRow = rowCount - 1;
					if (firstColumn < 0)
					{
						firstColumn = ((i > 0) ? columnEnds[i - 1] : 0);
					}
					lastColumn = columnEnds[i] - 1;
				}
				continue;
			}
			if (firstColumn < 0)
			{
				firstColumn = part.FirstColumn() + ((i > 0) ? columnEnds[i - 1] : 0);
			}
			lastColumn = part.LastColumn() + ((i > 0) ? columnEnds[i - 1] : 0);
			firstRow = Math.Min(firstRow, part.FirstRow());
			lastRow = Math.Max(lastRow, part.LastRow());
		}
		if (firstRow == rowCount)
		{
			firstRow = -1;
		}
	}
}
