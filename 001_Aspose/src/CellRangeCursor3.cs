/*
 * Walks a one-dimensional cache of formula values laid along the rows or the columns of a Cursor2
 * source. Empty slots take a fill value, chosen on first need from the source's ZeroElement
 * through the shared CallCounter, which also tallies every stored value. Callers place the cursor
 * with Clear or Contains and step with IsEmpty, then read Style or write with ApplyStyle. Once the
 * counter reports exhaustion, Resolve turns the tallies into the most compact result it can build.
 * Union and Intersect return cursors over the same values array and counter, Intersect with the
 * direction flipped.
 */
using System;

internal sealed class CellRangeCursor3 : ICellRange
{
	private readonly Cursor2 source;

	/// <summary>
	/// Sized LastIndex - FirstIndex + 1 by the first constructor, and shared with every cursor made
	/// by Union or Intersect.
	/// </summary>
	private readonly FormulaValue2[] values;

	private readonly CallCounter counter;

	private readonly bool byRow;

	private readonly bool followsContext;

	private readonly int length;

	/// <summary>
	/// Context coordinate at which offset was last adjusted; Add shifts offset by how far the
	/// context has moved since then.
	/// </summary>
	private int anchor;

	/// <summary>
	/// Added to an index to get its slot; the first constructor sets -FirstIndex, so with
	/// FirstIndex 5 index 7 maps to slot 2.
	/// </summary>
	private int offset;

	/// <summary>
	/// Exclusive slot bound, min(values.Length, offset + length).
	/// </summary>
	private int end;

	private int position;

	private FormulaValue2 fillValue;

	private FormulaValue2 current;

	/// <summary>
	/// While true, no fill value has been chosen yet, and IsEmpty treats every slot as holding a
	/// real value.
	/// </summary>
	private bool fillPending = true;

	public CellRangeCursor3(Cursor2 source, FormulaValue2 fill)
	{
		this.source = source;
		values = new FormulaValue2[source.LastIndex - source.FirstIndex + 1];
		counter = new CallCounter(values.Length);
		if (fill != null)
		{
			SetFillValue(fill);
		}
		else
		{
			fillPending = true;
		}
		length = source.Count;
		byRow = source.IsRowVector;
		followsContext = false;
		offset = -source.FirstIndex;
		anchor = 0;
		end = Math.Min(values.Length, offset + length);
	}

	public CellRangeCursor3(FormulaValue2[] values, Cursor2 source, FormulaValue2 fill, int offset, int length, int anchor, bool byRow, bool followsContext, CallCounter counter)
	{
		this.values = values;
		this.source = source;
		this.counter = counter;
		if (fill != null)
		{
			SetFillValue(fill);
		}
		else
		{
			fillPending = true;
		}
		this.byRow = byRow;
		this.followsContext = followsContext;
		this.anchor = anchor;
		this.length = length;
		this.offset = offset;
		end = Math.Min(this.values.Length, this.offset + this.length);
	}

	public ICellRange Union(Cursor2 other)
	{
		return new CellRangeCursor3(values, other, fillValue, offset, length, anchor, byRow, followsContext, counter);
	}

	public ICellRange Intersect(Cursor2 other)
	{
		return new CellRangeCursor3(values, other, fillValue, offset, length, anchor, !byRow, followsContext, counter);
	}

	public void Clear()
	{
		// Places the cursor one slot before the range start, clamped at -1, so the next IsEmpty
		// call checks the first slot.
		position = Math.Max(offset - 1, -1);
	}

	/// <summary>
	/// Advances at least one slot and stops at the first slot whose value is not the fill value by
	/// reference, leaving it in current; returns false once end is reached.
	/// </summary>
	public bool IsEmpty()
	{
		position++;
		if (position < end)
		{
			current = values[position];
			if (fillPending || !ReferenceEquals(current, fillValue))
			{
				return true;
			}
			position++;
			if (position < end)
			{
				do
				{
					current = values[position];
					if (fillPending || !ReferenceEquals(current, fillValue))
					{
						return true;
					}
					position++;
				}
				while (position != end);
				return false;
			}
		}
		return false;
	}

	public bool Overlaps(int row, int column)
	{
		return Contains(byRow ? row : column);
	}

	public bool Contains(int index)
	{
		// Maps the index to a slot and rescans from there, so true means a non-fill value exists
		// at or after that slot; asking for the current position only checks that it is below end.
		index += offset;
		if (index <= 0)
		{
			position = -1;
		}
		else if (index == position)
		{
			return position < end;
		}
		else if (index >= end)
		{
			position = end;
			return false;
		}
		else
		{
			position = index - 1;
		}
		return IsEmpty();
	}

	public FormulaValue2 Style
	{
		get
		{
			return current;
		}
	}

	public int RowCount
	{
		get
		{
			if (!byRow)
			{
				return 0;
			}
			// Position relative to the range start when laid along rows, otherwise 0.
			return position - offset;
		}
	}

	public int ColumnCount
	{
		get
		{
			if (!byRow)
			{
				return position - offset;
			}
			return 0;
		}
	}

	public int Index
	{
		get
		{
			return position - offset;
		}
	}

	/// <summary>
	/// Returns null until the counter is exhausted; needed starts at length and may grow by
	/// context.alwr values minus one, depending on direction and source shape.
	/// </summary>
	public Cursor2 Resolve(EvalContext3 context, ValueKind6 kind, ValueKind4 valueKind)
	{
		if (!counter.IsExhausted())
		{
			return null;
		}
		FormulaValue2 value = null;
		int first;
		int last;
		int needed = length;
		if (context.alwm)
		{
			if (byRow)
			{
				if (source.IsSparse && !context.alwr.cbln())
				{
					needed += context.alwr.cblr() - 1;
				}
			}
			else if (source.IsDense && !context.alwr.cblq())
			{
				needed += context.alwr.cbls() - 1;
			}
		}
		int available;
		// Slots beyond the counter limit are counted as fill: limit 10, needed 12 and 3 counted
		// fill slots give available 5.
		if (needed > counter.GetLimit())
		{
			if (fillValue == null)
			{
				fillValue = source.OneElement;
				if (fillValue == null)
				{
					return null;
				}
			}
			value = fillValue;
			available = needed - counter.GetLimit() + counter.GetCount(value);
		}
		else
		{
			value = counter.GetMostUsed();
			if (value == null)
			{
				value = fillValue;
			}
			available = counter.GetCount(value);
		}
		// One value covers the whole range, so it is broadcast as length×1 by row or 1×length by
		// column.
		if (available >= needed)
		{
			if (byRow)
			{
				return new BroadcastArray(value, kind, valueKind, length, 1);
			}
			return new BroadcastArray(value, kind, valueKind, 1, length);
		}
		FormulaValue2[] slice;
		// When TRUE and FALSE together cover the range, bqoc builds the result from the two
		// booleans.
		if (ReferenceEquals(value, BoolValue.TrueInstance))
		{
			int falseCount = counter.GetCount(BoolValue.FalseInstance);
			if (available + falseCount >= needed)
			{
				return ArrayFormulaHelpers.bqoc(kind, valueKind, values, BoolValue.FalseInstance, BoolValue.TrueInstance, falseCount, 0, values.Length, offset, length, byRow, anchor, followsContext);
			}
		}
		else if (ReferenceEquals(value, BoolValue.FalseInstance))
		{
			int trueCount = counter.GetCount(BoolValue.TrueInstance);
			if (available + trueCount >= needed)
			{
				return ArrayFormulaHelpers.bqoc(kind, valueKind, values, BoolValue.TrueInstance, BoolValue.FalseInstance, trueCount, 0, values.Length, offset, length, byRow, anchor, followsContext);
			}
		}
		// Trims leading and trailing slots equal to value: with [v, a, b, v] first is 1 and last
		// is 2, so the slice [a, b] goes to a MatchCursor whose offset is shifted by first.
		for (first = 0; first < values.Length; first++)
		{
			if (!ReferenceEquals(values[first], value))
			{
				for (last = values.Length - 1; last > first; last--)
				{
					if (!ReferenceEquals(values[last], value))
					{
						slice = new FormulaValue2[last - first + 1];
						for (; last >= first; last--)
						{
							slice[last - first] = values[last];
						}
						return new MatchCursor(kind, valueKind, ValueConverter2.BuildArrayFromRange(slice, 0, slice.Length, null), byRow, offset - first, length, value, anchor, followsContext, false);
					}
				}
				// Only the slot at first differs, so a CellRange3 holds that single value against
				// value.
				if (byRow)
				{
					return new CellRange3(kind, valueKind, values[first], value, length, 1, first - offset, 0, anchor, 0, followsContext, false, false);
				}
				return new CellRange3(kind, valueKind, values[first], value, 1, length, 0, first - offset, 0, anchor, false, followsContext, false);
			}
		}
		if (byRow)
		{
			return new BroadcastArray(value, kind, valueKind, length, 1);
		}
		return new BroadcastArray(value, kind, valueKind, 1, length);
	}

	/// <summary>
	/// Offset and Shift leave the cursor unchanged.
	/// </summary>
	public ICellRange Offset(int amount)
	{
		return this;
	}

	public ICellRange Shift(int amount)
	{
		return this;
	}

	public void Add(EvalContext3 context)
	{
		// Only context-following cursors move: with anchor 3 and context.adrq 5, offset grows by 2
		// and end is recomputed.
		if (followsContext)
		{
			if (byRow)
			{
				if (context.adrq != anchor)
				{
					offset += context.adrq - anchor;
					anchor = context.adrq;
					end = Math.Min(values.Length, offset + length);
				}
			}
			else if (context.adrr != anchor)
			{
				offset += context.adrr - anchor;
				anchor = context.adrr;
				end = Math.Min(values.Length, offset + length);
			}
		}
	}

	public void Move(int row, int column)
	{
		SetRowCount(byRow ? row : column);
	}

	/// <summary>
	/// Stores the fill value at the current slot, then in each null slot up to the target, ticking
	/// the counter for each one, and leaves position and current at the target slot.
	/// </summary>
	public void SetRowCount(int index)
	{
		index += offset;
		if (index > position)
		{
			if (fillPending)
			{
				SetFillValue(source.ZeroElement);
			}
			values[position] = fillValue;
			counter.Tick();
			position++;
			if (index > position)
			{
				do
				{
					if (values[position] == null)
					{
						values[position] = fillValue;
						counter.Tick();
					}
					position++;
				}
				while (position != index);
			}
			current = values[index];
		}
	}

	/// <summary>
	/// Fills the same way as SetRowCount, but up to end.
	/// </summary>
	public void Normalize()
	{
		if (position < end)
		{
			if (fillPending)
			{
				SetFillValue(source.ZeroElement);
			}
			values[position] = fillValue;
			counter.Tick();
			position++;
			if (position < end)
			{
				do
				{
					if (values[position] == null)
					{
						values[position] = fillValue;
						counter.Tick();
					}
					position++;
				}
				while (position != end);
			}
		}
	}

	/// <summary>
	/// The value passes through counter.RecordKey, and the result is kept both in current and at
	/// the current slot.
	/// </summary>
	public void ApplyStyle(FormulaValue2 value)
	{
		current = counter.RecordKey(value);
		values[position] = current;
	}

	public FormulaValue2 GetStyle(int row, int column)
	{
		return GetStyleAt(byRow ? row : column);
	}

	/// <summary>
	/// Indices outside the range read as the fill value, which is chosen here if still pending.
	/// </summary>
	public FormulaValue2 GetStyleAt(int index)
	{
		index += offset;
		if (index < 0 || index >= end)
		{
			if (fillPending)
			{
				SetFillValue(source.ZeroElement);
			}
			return fillValue;
		}
		return values[index];
	}

	public void Resize(int row, int column)
	{
		SetStyle(byRow ? row : column);
	}

	/// <summary>
	/// Overwrites the slot with the fill value whatever it held and ticks the counter.
	/// </summary>
	public void SetStyle(int index)
	{
		if (fillPending)
		{
			SetFillValue(source.ZeroElement);
		}
		values[index + offset] = fillValue;
		counter.Tick();
	}

	public void FillStyle(int row, int column, FormulaValue2 value)
	{
		if (byRow)
		{
			values[row + offset] = counter.RecordKey(value);
			return;
		}
		values[column + offset] = counter.RecordKey(value);
	}

	public void SetStyleAt(int index, FormulaValue2 value)
	{
		values[index + offset] = counter.RecordKey(value);
	}

	/// <summary>
	/// The fill value is stored as returned by counter.SelectKey; from then on IsEmpty skips slots
	/// holding it.
	/// </summary>
	private void SetFillValue(FormulaValue2 value)
	{
		fillPending = false;
		fillValue = counter.SelectKey(value);
	}
}
