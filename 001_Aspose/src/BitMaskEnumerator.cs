/*
 * Walks an inner cursor but reports only the rows listed in the ascending Positions array, and
 * keeps Current as the index of the matching entry. MoveNext and HasElement both move the inner
 * cursor first. They then step Current forward until the inner row equals a listed row, skipping
 * any listed rows the inner cursor has already passed. When a search finds nothing, they record
 * Limit and LimitInner, the last row and column still worth probing, so later probes beyond that
 * point return false without touching the inner cursor.
 */
using Aspose.Cells;
using Aspose.Cells.Utility;

internal sealed class BitMaskEnumerator : RangeCursor2
{
	internal BitMaskEnumerator(ValueKind6 layout, ValueKind4 order, Cursor2 inner, int[] positions)
		: base(layout, order, inner, positions, false)
	{
	}

	private BitMaskEnumerator(RangeCursor2 source, int flags, Cursor2 inner)
		: base(source, flags, inner)
	{
	}

	/// <summary>
	/// Derived cursors copy this cursor's state. Unless keepFlags is set, bit 0x80 is cleared (-129
	/// is every bit except 0x80), which turns off the MaxIndex and MinIndex checks below.
	/// </summary>
	protected override Cursor2 WrapResult(Cursor2 inner, bool keepFlags)
	{
		return new BitMaskEnumerator(this, keepFlags ? layoutFlags : (layoutFlags & -129), inner);
	}

	public override bool HasElement(int index, int column)
	{
		if ((layoutFlags & 0x80) != 0 && index > MaxIndex)
		{
			return false;
		}

		int position = Positions[index];
		// Probes past the recorded limit are rejected at once; on the limit row itself, only
		// columns up to LimitInner are still possible.
		if (position > Limit || (position == Limit && column > LimitInner))
		{
			return false;
		}

		if (wrapped.HasElement(position, column))
		{
			int row = wrapped.CurrentRow();
			if (row == position)
			{
				Current = index;
				return true;
			}

			// The inner cursor landed on a later row, so Positions is scanned from the next index
			// for that row. Listed rows below it are skipped, and a listed row above it is probed
			// in turn.
			Current = index + 1;
			if (Current == Positions.Length)
			{
				return false;
			}

			while (true)
			{
				position = Positions[Current];
				if (row == position)
				{
					return true;
				}

				if (row > position)
				{
					Current++;
					if (Current >= Positions.Length)
					{
						return false;
					}

					continue;
				}

				if (position > Limit || (position == Limit && column > LimitInner))
				{
					return false;
				}

				if (wrapped.HasElement(position, column))
				{
					row = wrapped.CurrentRow();
					if (row == position)
					{
						break;
					}

					continue;
				}

				if (column == 0)
				{
					Limit = position - 1;
					LimitInner = ((!wrapped.HasCurrent()) ? (wrapped.Columns() - 1) : wrapped.LastColumn());
				}
				else
				{
					Limit = position;
					LimitInner = column - 1;
				}

				return false;
			}

			return true;
		}

		// Nothing exists at or after this cell. With column 0, the previous row becomes the last
		// useful one, ending at the inner cursor's last column; position 0 means no element
		// remains at all.
		if (column == 0)
		{
			Limit = position - 1;
			if (position == 0)
			{
				Invalidate();
			}
			else
			{
				LimitInner = ((!wrapped.HasCurrent()) ? (wrapped.Columns() - 1) : wrapped.LastColumn());
			}
		}
		else
		{
			Limit = position;
			LimitInner = column - 1;
		}

		return false;
	}

	public override bool MoveNext()
	{
		Cursor2 inner = wrapped;
		int[] positions = Positions;
		int position;
		bool found;
		if (Current < 0)
		{
			if ((layoutFlags & 0x80) != 0 && MinIndex < 0)
			{
				return false;
			}

			Current = 0;
			position = positions[0];
			// A first listed row of 0 needs only a reset and one step; any other row is reached by
			// seeking.
			if (position == 0)
			{
				inner.Reset();
				found = inner.MoveNext();
			}
			else
			{
				found = inner.HasElement(position, 0);
			}
		}
		else
		{
			if (Current >= positions.Length)
			{
				return false;
			}

			position = positions[Current];
			if (inner.MoveNext())
			{
				found = true;
			}
			else
			{
				found = false;
				// The inner cursor is exhausted, and bumping position makes the limit set below
				// still include the current row.
				position++;
			}
		}

		if (found)
		{
			int row = inner.CurrentRow();
			if (row == position)
			{
				return true;
			}

			while (true)
			{
				position = positions[Current];
				if (row == position)
				{
					break;
				}

				if (row > position)
				{
					Current++;
					if (Current >= positions.Length)
					{
						return false;
					}

					continue;
				}

				if (position > Limit)
				{
					return false;
				}

				if (inner.HasElement(position, 0))
				{
					row = inner.CurrentRow();
					if (row == position)
					{
						return true;
					}

					continue;
				}

				Limit = position - 1;
				if (position == 0)
				{
					Invalidate();
				}
				else
				{
					LimitInner = ((!inner.HasCurrent()) ? (inner.Columns() - 1) : inner.LastColumn());
				}

				return false;
			}

			return true;
		}

		if (position <= Limit)
		{
			Limit = position - 1;
			if (position == 0)
			{
				Invalidate();
			}
			else
			{
				LimitInner = ((!inner.HasCurrent()) ? (inner.Columns() - 1) : inner.LastColumn());
			}
		}

		return false;
	}

	public override bool HasCurrent()
	{
		return ShouldStop(true);
	}

	protected override void Resolve()
	{
		SelectPositions(true);
	}

	public override Cursor2 AsRowMajor()
	{
		return new RangeCursor3(Layout(), Order(), wrapped.AsRowMajor(), Positions);
	}

	/// <summary>
	/// Rows are mirrored and reversed so the array stays ascending. With Positions {1, 3, 4} and 10
	/// inner rows, lastRow is 9 and the result is {5, 6, 8}.
	/// </summary>
	public override Cursor2 AsColumnMajor()
	{
		int lastRow = wrapped.Rows() - 1;
		int[] positions = Positions;
		int[] reversed = new int[positions.Length];
		int lastIndex = positions.Length - 1;
		for (int k = reversed.Length - 1; k > -1; k--)
		{
			reversed[k] = lastRow - positions[lastIndex - k];
		}

		return new BitMaskEnumerator(Layout(), Order(), wrapped.AsColumnMajor(), reversed);
	}
}
