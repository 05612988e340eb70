/// <summary>
/// Wraps another cursor over array values and caches each element it produces in an ICellRange, so
/// a later read of the same position can be answered from cells. Element reads check cells first.
/// On a miss they pull the value from wrapped, resolve Dynamic values through nql in the stored
/// context (otherwise applying nqh when wrapped is not valid, then nqj(0)), and write the result
/// back. Positioning methods keep the cells position in step with wrapped. Bit 128 of vsb records
/// that the last positive answer came from the cached current value, so MoveNext re-seeks wrapped
/// instead of stepping it. Derived cursors wrap wrapped's derived cursor with a combined cells
/// range.
/// </summary>
internal sealed class ArrayFormulaNode : ForwardingWrapper2
{
    private readonly EvalContext3 context;

    private readonly ICellRange cells;

    public ArrayFormulaNode(Cursor2 cursor, ICellRange cells, EvalContext3 context)
        : base(cursor)
    {
        this.context = context;
        this.cells = cells;
    }

    protected override Cursor2 WrapResult(Cursor2 cursor, bool flag)
    {
        // Results of forwarded operations keep caching: the new node shares context and gets cells
        // united with the new cursor.
        return new ArrayFormulaNode(cursor, cells.Union(cursor), context);
    }

    public override Cursor2 Transpose()
    {
        Cursor2 cursor = wrapped.Diagonal(context);
        return new ArrayFormulaNode(cursor, cells.Union(cursor), context);
    }

    public override Cursor2 Diagonal(EvalContext3 evalContext)
    {
        Cursor2 cursor = wrapped.Diagonal(evalContext);
        // The new node carries the supplied evalContext, not this node's stored context.
        return new ArrayFormulaNode(cursor, cells.Union(cursor), evalContext);
    }

    public override FormulaValue2 GetElement(int row, int column)
    {
        // A non-null cached value ends the lookup; only a miss reaches wrapped and the processing
        // below.
        FormulaValue2 value = cells.GetStyle(row, column);
        if (value != null)
        {
            return value;
        }
        value = wrapped.GetElement(row, column);
        // Only values that are both Dynamic and Array are resolved through nql here; GetEntry and
        // CurrentElement drop the Array test and resolve any Dynamic value.
        if (value.nqj(context, false) == CacheKind.Dynamic && value.ngp() == ValueKind6.Array)
        {
            value = value.nql(context);
        }
        else
        {
            if (!wrapped.IsValid())
            {
                value = value.nqh(2130706432);
            }
            value.nqj(0);
        }
        // The processed value, not the raw one from wrapped, is cached, so the next read of this
        // position skips the branch above.
        cells.FillStyle(row, column, value);
        return value;
    }

    public override FormulaValue2 GetEntry(int index)
    {
        FormulaValue2 value = cells.GetStyleAt(index);
        if (value != null)
        {
            return value;
        }
        value = wrapped.GetEntry(index);
        if (value.nqj(context, false) == CacheKind.Dynamic)
        {
            value = value.nql(context);
        }
        else
        {
            if (!wrapped.IsValid())
            {
                value = value.nqh(2130706432);
            }
            value.nqj(0);
        }
        cells.SetStyleAt(index, value);
        return value;
    }

    public override void Reset()
    {
        // Clearing bit 128 as well as the cache means the next MoveNext steps wrapped rather than
        // re-seeking it.
        cells.Clear();
        wrapped.Reset();
        vsb &= -129;
    }

    public override bool HasElement(int row, int column)
    {
        if (cells.Overlaps(row, column))
        {
            // A cached current value answers without moving wrapped; bit 128 records that wrapped
            // may now lag behind cells.
            if (cells.Style() != null)
            {
                vsb |= 128;
                return true;
            }
            if (wrapped.HasElement(row, column))
            {
                // Cells takes wrapped's actual position, which may lie past the requested one, and
                // the flag is cleared because wrapped is now in step.
                cells.Move(wrapped.CurrentRow(), wrapped.CurrentColumn());
                vsb &= -129;
                return true;
            }
            // Reached when wrapped has no element here; Normalize runs before false is returned.
            cells.Normalize();
        }
        return false;
    }

    public override bool HasIndex(int index)
    {
        if (cells.Contains(index))
        {
            if (cells.Style() != null)
            {
                vsb |= 128;
                return true;
            }
            if (wrapped.HasIndex(index))
            {
                // The linear position reported by wrapped is stored through SetRowCount.
                cells.SetRowCount(wrapped.LinearIndex());
                vsb &= -129;
                return true;
            }
            cells.Normalize();
        }
        return false;
    }

    public override bool MoveNext()
    {
        if (cells.IsEmpty())
        {
            if (cells.Style() != null)
            {
                vsb |= 128;
                return true;
            }
            // After a cache hit wrapped is still at its old position, so it is sought to the cells
            // position instead of being stepped.
            if ((vsb & 128) != 0)
            {
                if (wrapped.HasElement(cells.RowCount(), cells.ColumnCount()))
                {
                    cells.Move(wrapped.CurrentRow(), wrapped.CurrentColumn());
                    vsb &= -129;
                    return true;
                }
            }
            else if (wrapped.MoveNext())
            {
                // Wrapped's new position is compared with cells: behind means re-seek, at or past
                // means accept. For example, with cells at (2,5), landing on (2,3) re-seeks from
                // (2,5), while landing on (2,7) moves cells to (2,7).
                int row = wrapped.CurrentRow();
                int column = wrapped.CurrentColumn();
                if (row == cells.RowCount())
                {
                    if (column < cells.ColumnCount())
                    {
                        if (wrapped.HasElement(cells.RowCount(), cells.ColumnCount()))
                        {
                            cells.Move(wrapped.CurrentRow(), wrapped.CurrentColumn());
                            return true;
                        }
                    }
                    else
                    {
                        // An equal column leaves cells where it is and is still accepted.
                        if (column > cells.ColumnCount())
                        {
                            cells.Move(row, column);
                        }
                        return true;
                    }
                }
                else if (row < cells.RowCount())
                {
                    if (wrapped.HasElement(cells.RowCount(), cells.ColumnCount()))
                    {
                        cells.Move(wrapped.CurrentRow(), wrapped.CurrentColumn());
                        return true;
                    }
                }
                else
                {
                    cells.Move(row, column);
                    return true;
                }
            }
            cells.Normalize();
        }
        return false;
    }

    public override FormulaValue2 CurrentElement()
    {
        // The first call at a position resolves and caches the element; later calls return
        // cells.Style() directly.
        if (cells.Style() == null)
        {
            FormulaValue2 value = wrapped.CurrentElement();
            if (value.nqj(context, false) == CacheKind.Dynamic)
            {
                value = value.nql(context);
            }
            else
            {
                if (!wrapped.IsValid())
                {
                    value = value.nqh(2130706432);
                }
                value.nqj(0);
            }
            cells.ApplyStyle(value);
        }
        return cells.Style();
    }

    public override int CurrentRow()
    {
        return cells.RowCount();
    }

    public override int CurrentColumn()
    {
        return cells.ColumnCount();
    }

    public override int LinearIndex()
    {
        return cells.Index();
    }

    public override Cursor2 Row(int index)
    {
        // A row of a column vector is the vector itself; for a row vector the single element at
        // (index, 0) is wrapped in an ArrayReference.
        if (wrapped.IsColumnVector())
        {
            return this;
        }
        if (wrapped.IsRowVector())
        {
            return new ArrayReference(GetElement(index, 0), lpg(), loz(), IsContiguous());
        }
        // General case: a new node over wrapped's row, with cells.Offset(index) as its range.
        return new ArrayFormulaNode(wrapped.Row(index), cells.Offset(index), context);
    }

    public override Cursor2 Column(int index)
    {
        if (wrapped.IsRowVector())
        {
            return this;
        }
        if (wrapped.IsColumnVector())
        {
            return new ArrayReference(GetElement(0, index), lpg(), loz(), IsContiguous());
        }
        return new ArrayFormulaNode(wrapped.Column(index), cells.Shift(index), context);
    }

    public override Cursor2 Slice(EvalContext3 evalContext)
    {
        // When cells resolves to a cursor of its own, that cursor is returned after moa(true);
        // otherwise this node serves as the slice.
        Cursor2 result = cells.Resolve(evalContext, wrapped.lpg(), wrapped.loz());
        if (result != null)
        {
            ((ArgumentBase)result).moa(true);
            return result;
        }
        return this;
    }

    public override void Prepare(EvalContext3 evalContext)
    {
        base.Prepare(evalContext);
        // base.Prepare runs before cells receives evalContext.
        cells.Add(evalContext);
    }

    public override bool IsEmpty()
    {
        // Reports non-empty whatever wrapped or cells hold.
        return false;
    }

    public override Cursor2 AsRowMajor()
    {
        Cursor2 cursor = wrapped.AsRowMajor();
        // The row-major view narrows the range with Intersect, while the other derived views use
        // Union.
        return new ArrayFormulaNode(cursor, cells.Intersect(cursor), context);
    }
}
