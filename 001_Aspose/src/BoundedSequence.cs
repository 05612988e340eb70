/*
 * Merges several source cursors into one sequence of positions whose length comes from the first
 * cursor's Cycle. AdvanceTo and MoveNext keep the smallest current LinearIndex among the sources.
 * leadIndex names the first source at that minimum, activeFlags marks sources sitting on it, and
 * validFlags marks sources not yet exhausted. Bit 256 of layoutFlags selects the orientation and
 * flips on Inverted. Bit 128 records that lowerBound and upperBound have been computed and cached.
 * When the cached upperBound is negative, Rebind, Inverted and Mirrored return a zero-filled
 * BroadcastArray instead of a copy.
 */
using System;

internal sealed class BoundedSequence : MatrixBase
{
    /// <summary>
    /// Taken from cursors[0], so at least one source cursor is required.
    /// </summary>
    private readonly int length;
    /// <summary>
    /// Meaningful only once bit 128 is set. Both bounds come from ComputeBounds or are copied from
    /// another instance.
    /// </summary>
    private int lowerBound;
    private int upperBound;
    public BoundedSequence(ValueKind6 kind, ValueKind4 order, Cursor2[] sources, IScalable2 scale, EvalContext3 context)
        : base(kind, order, sources, scale, context)
    {
        if (cursors[0].IsDescending())
        {
            layoutFlags |= 256;
        }
        length = cursors[0].Cycle();
    }
    /// <summary>
    /// Does not copy the bounds. Each caller copies or mirrors them itself when bit 128 is set.
    /// </summary>
    private BoundedSequence(BoundedSequence source, int flags, Cursor2[] sources)
        : base((MatrixBase)source, flags, sources)
    {
        length = cursors[0].Cycle();
    }
    public override Cursor2 Rebind(EvalContext3 context)
    {
        // With bounds known and upperBound negative, a zero-filled array stands in. Its shape is
        // length×1 with bit 256 and 1×length without.
        if ((layoutFlags & 128) != 0 && upperBound < 0)
        {
            if ((layoutFlags & 256) != 0)
            {
                return new BroadcastArray(ZeroElement(), Layout(), Order(), length, 1, IsContiguous());
            }
            return new BroadcastArray(ZeroElement(), Layout(), Order(), 1, length, IsContiguous());
        }
        BoundedSequence copy = new BoundedSequence(this, layoutFlags, RebindCursors(context));
        if ((layoutFlags & 128) != 0)
        {
            copy.lowerBound = lowerBound;
            copy.upperBound = upperBound;
        }
        return copy;
    }
    public override Cursor2 Inverted()
    {
        if ((layoutFlags & 128) != 0 && upperBound < 0)
        {
            if ((layoutFlags & 256) != 0)
            {
                return new BroadcastArray(ZeroElement(), Layout(), Order(), 1, length, IsContiguous());
            }
            return new BroadcastArray(ZeroElement(), Layout(), Order(), length, 1, IsContiguous());
        }
        // Toggling bit 256 swaps the orientation while keeping the bounds, and the copy is reset
        // before it is returned.
        BoundedSequence copy = new BoundedSequence(this, layoutFlags ^ 256, cursors);
        if ((layoutFlags & 128) != 0)
        {
            copy.lowerBound = lowerBound;
            copy.upperBound = upperBound;
        }
        copy.Reset();
        return copy;
    }
    public override Cursor2 Mirrored()
    {
        if ((layoutFlags & 128) != 0 && upperBound < 0)
        {
            if ((layoutFlags & 256) != 0)
            {
                return new BroadcastArray(ZeroElement(), Layout(), Order(), length, 1, IsContiguous());
            }
            return new BroadcastArray(ZeroElement(), Layout(), Order(), 1, length, IsContiguous());
        }
        // Cursors are reversed, so each bound maps to length minus the other. Length 10 with
        // bounds 2..5 becomes 5..8.
        BoundedSequence copy = new BoundedSequence(this, layoutFlags, ReverseCursors());
        if ((layoutFlags & 128) != 0)
        {
            copy.lowerBound = length - upperBound;
            copy.upperBound = length - lowerBound;
        }
        copy.Reset();
        return copy;
    }
    public override bool MatchesAt(int row, int column)
    {
        // Bit 256 steps by row; otherwise it steps by column.
        return AdvanceTo((layoutFlags & 256) != 0 ? row : column);
    }
    public override bool AdvanceTo(int index)
    {
        // Fast path when the lead cursor already sits on the requested index.
        if (leadIndex < cursors.Length && index == cursors[leadIndex].LinearIndex())
        {
            return true;
        }
        currentValue = null;
        // Length serves as the starting minimum, so a source at index length or beyond does not
        // become the lead.
        int lowest = length;
        leadIndex = 0;
        for (int slot = 0; slot < cursors.Length; slot++)
        {
            Cursor2 cursor = cursors[slot];
            if (cursor.AdvanceTo(index))
            {
                validFlags[slot] = true;
                // A greater index leaves the source inactive, an equal one joins the active set,
                // and a smaller one becomes the new minimum. Example with length 10 and sources at
                // 4, 2, 2: slot 0 sets the minimum to 4, and slot 1 drops it to 2. SetRange clears
                // the flags from leadIndex and the lead becomes slot 1. Slot 2 ties, so it stays
                // active.
                int delta = cursor.LinearIndex() - lowest;
                if (delta > 0)
                {
                    activeFlags[slot] = false;
                }
                else
                {
                    activeFlags[slot] = true;
                    if (delta < 0)
                    {
                        lowest += delta;
                        if (leadIndex < slot)
                        {
                            activeFlags.SetRange(leadIndex, slot, false);
                            leadIndex = slot;
                        }
                    }
                }
            }
            else
            {
                validFlags[slot] = false;
                activeFlags[slot] = false;
                // Exhausted sources push the lead past themselves. The result is false only when
                // every source is exhausted.
                if (leadIndex == slot)
                {
                    leadIndex++;
                }
            }
        }
        return leadIndex < cursors.Length;
    }
    public override bool MoveNext()
    {
        Cursor2 cursor;
        // A pending index is used once: the sequence moves to that source's position if it is
        // still valid, and otherwise reports the end.
        if (pendingIndex > -1)
        {
            cursor = cursors[pendingIndex];
            if (validFlags[pendingIndex])
            {
                pendingIndex = -1;
                return AdvanceTo(cursor.LinearIndex());
            }
            pendingIndex = -1;
            return false;
        }
        currentValue = null;
        int lowest = length;
        leadIndex = 0;
        for (int slot = 0; slot < cursors.Length; slot++)
        {
            cursor = cursors[slot];
            int delta;
            // Only sources on the previous minimum advance. Others that are still valid are
            // compared where they stand and become active again on a tie or a new minimum.
            if (activeFlags[slot])
            {
                if (cursor.MoveNext())
                {
                    delta = cursor.LinearIndex() - lowest;
                    if (delta > 0)
                    {
                        activeFlags[slot] = false;
                    }
                    else if (delta < 0)
                    {
                        lowest += delta;
                        if (leadIndex < slot)
                        {
                            activeFlags.SetRange(leadIndex, slot, false);
                            leadIndex = slot;
                        }
                    }
                }
                else
                {
                    validFlags[slot] = false;
                    activeFlags[slot] = false;
                    if (leadIndex == slot)
                    {
                        leadIndex++;
                    }
                }
            }
            else if (validFlags[slot])
            {
                delta = cursor.LinearIndex() - lowest;
                if (delta == 0)
                {
                    activeFlags[slot] = true;
                }
                else if (delta < 0)
                {
                    activeFlags[slot] = true;
                    lowest += delta;
                    if (leadIndex < slot)
                    {
                        activeFlags.SetRange(leadIndex, slot, false);
                        leadIndex = slot;
                    }
                }
            }
            else if (leadIndex == slot)
            {
                leadIndex++;
            }
        }
        return leadIndex < cursors.Length;
    }
    public override Cursor2 TrimHead(int row)
    {
        // Only the orientation with bit 256 collapses to one element per row. The other
        // orientation returns this instance unchanged.
        if ((layoutFlags & 256) != 0)
        {
            return new ArrayReference(GetElement(row, 0), Layout(), Order(), IsContiguous());
        }
        return this;
    }
    public override Cursor2 TrimTail(int column)
    {
        if ((layoutFlags & 256) != 0)
        {
            return this;
        }
        return new ArrayReference(GetElement(0, column), Layout(), Order(), IsContiguous());
    }
    public override Cursor2 Anchor(EvalContext3 context)
    {
        // Bounds are computed lazily once. A negative upperBound means there is no range to
        // anchor, so this instance is returned as is.
        if ((layoutFlags & 128) == 0)
        {
            ComputeBounds();
        }
        if (upperBound < 0)
        {
            return this;
        }
        return new ArrayFormulaNode(this, new CellRangeCursor3((Cursor2)this, scale), context);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsAscending()
    {
        return (layoutFlags & 256) == 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsDescending()
    {
        return (layoutFlags & 256) != 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int MinWidth()
    {
        if ((layoutFlags & 256) == 0)
        {
            return 1;
        }
        return length;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int MaxWidth()
    {
        if ((layoutFlags & 256) == 0)
        {
            return length;
        }
        return 1;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int Cycle()
    {
        return length;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool HasRange()
    {
        return (layoutFlags & 128) != 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int MinStart()
    {
        // Start bounds are reported only with bit 256, and end bounds only without it. The other
        // axis always reports 0.
        if ((layoutFlags & 256) == 0)
        {
            return 0;
        }
        if ((layoutFlags & 128) == 0)
        {
            ComputeBounds();
        }
        return lowerBound;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int MaxStart()
    {
        if ((layoutFlags & 256) == 0)
        {
            return 0;
        }
        if ((layoutFlags & 128) == 0)
        {
            ComputeBounds();
        }
        return upperBound;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int MinEnd()
    {
        if ((layoutFlags & 256) != 0)
        {
            return 0;
        }
        if ((layoutFlags & 128) == 0)
        {
            ComputeBounds();
        }
        return lowerBound;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int MaxEnd()
    {
        if ((layoutFlags & 256) != 0)
        {
            return 0;
        }
        if ((layoutFlags & 128) == 0)
        {
            ComputeBounds();
        }
        return upperBound;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int LowerBound()
    {
        return lowerBound;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int UpperBound()
    {
        return upperBound;
    }
    /// <summary>
    /// Sets bit 128 first, so later callers reuse the cache. The lower bound is the smallest
    /// non-negative lower bound and the upper bound is the largest upper bound. Sources (-1,3),
    /// (5,7) and (2,4) give 2..7. If all lower bounds are negative, lowerBound stays negative.
    /// </summary>
    private void ComputeBounds()
    {
        layoutFlags |= 128;
        Cursor2 cursor = cursors[0];
        lowerBound = cursor.LowerBound();
        upperBound = cursor.UpperBound();
        for (int slot = 1; slot < cursors.Length; slot++)
        {
            cursor = cursors[slot];
            if (lowerBound < 0)
            {
                lowerBound = cursor.LowerBound();
            }
            else
            {
                int start = cursor.LowerBound();
                if (start > -1 && start < lowerBound)
                {
                    lowerBound = start;
                }
            }
            upperBound = System.Math.Max(upperBound, cursor.UpperBound());
        }
    }
}
