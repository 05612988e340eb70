/// <summary>
/// Exposes only the rows listed in Positions from a wrapped cursor, so index i of this cursor
/// stands for row Positions[i] of the source. HasElement and MoveNext both walk the array forward
/// from an index, asking the wrapped cursor about each position and using the row it actually lands
/// on to skip positions that cannot match. Both share Limit and LimitInner, a row-then-column bound
/// that is lowered whenever the wrapped cursor reports nothing at a position, so positions past it
/// are skipped without asking again. Bit 0x80 of layoutFlags enables the MinIndex and MaxIndex
/// checks.
/// </summary>
internal sealed class SequenceCursor : RangeCursor2
{
    internal SequenceCursor(ValueKind6 layout, ValueKind4 order, Cursor2 source, int[] positions)
        : base(layout, order, source, positions, true)
    {
    }

    private SequenceCursor(RangeCursor2 other, int flags, Cursor2 source)
        : base(other, flags, source)
    {
    }

    protected override Cursor2 WrapResult(Cursor2 source, bool sorted)
    {
        // -129 is ~0x80, so an unsorted result keeps every flag except the one that enables the
        // index bounds checks.
        return new SequenceCursor(this, sorted ? layoutFlags : (layoutFlags & -129), source);
    }

    public override bool HasElement(int index, int column)
    {
        if ((layoutFlags & 0x80) != 0 && index > MaxIndex)
        {
            return false;
        }
        int position = Positions[index];
        int found;
        // A position is asked about only when (position, column) is not past (Limit, LimitInner),
        // compared row first and then column.
        if (position < Limit || (position == Limit && column <= LimitInner))
        {
            if (wrapped.HasElement(position, column))
            {
                found = wrapped.CurrentRow();
                if (found == position)
                {
                    Current = index;
                    return true;
                }
            }
            else
            {
                found = -1;
                // A miss at column 0 is treated as ruling out this row and all later ones, so
                // Limit drops to the previous row and its last column; a miss at position 0 leaves
                // nothing and invalidates the cursor. A miss at a later column rules out only the
                // rest of this row from that column on.
                if (column == 0)
                {
                    Limit = position - 1;
                    if (position == 0)
                    {
                        Invalidate();
                        return false;
                    }
                    LimitInner = (wrapped.HasCurrent ? wrapped.LastColumn() : (wrapped.Columns() - 1));
                }
                else
                {
                    Limit = position;
                    LimitInner = column - 1;
                }
            }
        }
        else
        {
            found = -1;
        }
        // The walk continues from the next index; reaching the end of Positions means no listed
        // row qualifies.
        Current = index + 1;
        if (Current == Positions.Length)
        {
            return false;
        }
        int previous = position;
        for (; Current < Positions.Length; Current++)
        {
            position = Positions[Current];
            // The wrapped cursor already sits on this row from an earlier lookup, so no new query
            // is needed.
            if (found == position)
            {
                return true;
            }
            // A position at or above previous but below found is also skipped, because the lookup
            // made from previous landed on found.
            if (position > Limit || (position == Limit && column > LimitInner) || (found > position && position >= previous))
            {
                continue;
            }
            if (wrapped.HasElement(position, column))
            {
                found = wrapped.CurrentRow();
                if (found == position)
                {
                    return true;
                }
                previous = position;
            }
            else
            {
                found = -1;
                if (column == 0)
                {
                    Limit = position - 1;
                    if (position == 0)
                    {
                        Invalidate();
                        return false;
                    }
                    LimitInner = (wrapped.HasCurrent ? wrapped.LastColumn() : (wrapped.Columns() - 1));
                }
                else
                {
                    Limit = position;
                    LimitInner = column - 1;
                }
            }
        }
        return false;
    }

    public override bool MoveNext()
    {
        Cursor2 cursor = wrapped;
        int[] positions = Positions;
        int position;
        int found;
        if (Current < 0)
        {
            // With the bounds check enabled, a negative MinIndex ends the walk before it starts.
            if ((layoutFlags & 0x80) != 0 && MinIndex < 0)
            {
                return false;
            }
            Current = 0;
            position = positions[0];
            // Row 0 is reached by resetting the wrapped cursor and taking its first element. If
            // there is none, the cursor is invalidated and Current goes back to -1.
            if (position == 0)
            {
                cursor.Reset();
                if (!cursor.MoveNext())
                {
                    Current = -1;
                    Invalidate();
                    return false;
                }
                found = cursor.CurrentRow();
                if (found == position)
                {
                    return true;
                }
            }
            else if (cursor.HasElement(position, 0))
            {
                found = cursor.CurrentRow();
                if (found == position)
                {
                    return true;
                }
            }
            else
            {
                found = -1;
                if (Limit >= position)
                {
                    Limit = position - 1;
                    LimitInner = (cursor.HasCurrent ? cursor.LastColumn() : (cursor.Columns() - 1));
                }
            }
        }
        else
        {
            if (Current >= positions.Length)
            {
                return false;
            }
            position = positions[Current];
            // On later calls the wrapped cursor simply steps forward. If it is still on the
            // current index's row, Current is kept and true is returned.
            if (cursor.MoveNext())
            {
                found = cursor.CurrentRow();
                if (found == position)
                {
                    return true;
                }
            }
            else
            {
                found = -1;
                // Running out of elements caps Limit at this position, with its last column.
                if (Limit > position)
                {
                    Limit = position;
                    LimitInner = (cursor.HasCurrent ? cursor.LastColumn() : (cursor.Columns() - 1));
                }
            }
        }
        Current++;
        if (Current == positions.Length)
        {
            return false;
        }
        int previous = position;
        for (; Current < positions.Length; Current++)
        {
            position = positions[Current];
            if (found == position)
            {
                return true;
            }
            if (position > Limit || (found > position && position >= previous))
            {
                continue;
            }
            if (cursor.HasElement(position, 0))
            {
                found = cursor.CurrentRow();
                if (found == position)
                {
                    return true;
                }
                previous = position;
            }
            else
            {
                found = -1;
                Limit = position - 1;
                LimitInner = (cursor.HasCurrent ? cursor.LastColumn() : (cursor.Columns() - 1));
            }
        }
        return false;
    }

    public override bool HasCurrent
    {
        get
        {
            return ShouldStop(true);
        }
    }

    protected override void Resolve()
    {
        SelectPositions(true);
    }

    public override Cursor2 AsRowMajor()
    {
        return new PatternWalker(Layout(), Order(), wrapped.AsRowMajor(), Positions);
    }

    public override Cursor2 AsColumnMajor()
    {
        // Reflects each position across the row range and reverses the order, so ascending input
        // stays ascending. With Rows() = 10 and positions {1, 4, 7}, mirrored is {2, 5, 8}.
        int lastRow = wrapped.Rows() - 1;
        int[] positions = Positions;
        int[] mirrored = new int[positions.Length];
        int lastIndex = positions.Length - 1;
        for (int i = mirrored.Length - 1; i > -1; i--)
        {
            mirrored[i] = lastRow - positions[lastIndex - i];
        }
        return new SequenceCursor(Layout(), Order(), wrapped.AsColumnMajor(), mirrored);
    }
}
