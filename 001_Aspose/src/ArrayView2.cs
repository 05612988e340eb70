/// <summary>
/// Presents a one-dimensional source cursor as a row or column vector that is padded with a default
/// value to a fixed length. The source's item count becomes LeadingCount, and the rest of the
/// requested length becomes TrailingCount. Bit 0x80 of vsb selects column orientation, and bit
/// 0x100 puts the padding before the source items instead of after them. Indexing, shape queries
/// and slicing all read these two bits, and Transpose and Reversed only toggle them on a new view
/// rather than moving any items.
/// </summary>
internal abstract class ArrayView2 : ArrayBase
{
    /// <summary>
    /// Number of positions served by the source, taken from its TotalCount at construction.
    /// </summary>
    protected readonly int LeadingCount;

    /// <summary>
    /// Padding positions that return the default value; the two counts together give the view's
    /// length.
    /// </summary>
    protected readonly int TrailingCount;

    protected int CurrentIndex;

    protected int LastIndex;

    /// <summary>
    /// totalCount is the full vector length, so a source of 3 items with a totalCount of 5 gets two
    /// padding positions.
    /// </summary>
    public ArrayView2(ValueKind6 kind, ValueKind4 valueKind, Cursor2 source, FormulaValue2 defaultValue, int totalCount, bool isColumn, bool alignEnd)
        : base(kind, valueKind, source, defaultValue)
    {
        LeadingCount = source.TotalCount();
        TrailingCount = totalCount - LeadingCount;
        if (isColumn)
        {
            vsb |= 128;
        }
        if (alignEnd)
        {
            vsb |= 256;
        }
    }

    protected ArrayView2(int flags, Cursor2 source, FormulaValue2 defaultValue, int totalCount)
        : base(flags, source, defaultValue)
    {
        LeadingCount = source.TotalCount();
        TrailingCount = totalCount - LeadingCount;
    }

    public override FormulaValue2 SelectItem(int row, int column)
    {
        int index = (((vsb & 0x80) != 0) ? row : column);
        return ItemAt(index);
    }

    /// <summary>
    /// With 0x100 set, padding comes first: for 3 source items and 2 padding slots, indices 0 and 1
    /// return bunt and index 2 maps to source item 0. Without it, indices 3 and 4 fall past
    /// LeadingCount and return bunt.
    /// </summary>
    public override FormulaValue2 ItemAt(int index)
    {
        if ((vsb & 0x100) != 0)
        {
            index -= TrailingCount;
            if (index < 0)
            {
                return bunt;
            }
        }
        if (index < LeadingCount)
        {
            return buns.ItemAt(index);
        }
        return bunt;
    }

    public override bool IsEnabled(int row, int column)
    {
        int index = (((vsb & 0x80) != 0) ? row : column);
        return lpg(index);
    }

    public override void Reset()
    {
        buns.Reset();
        LastIndex = -1;
        vsb |= 512;
        CurrentIndex = -1;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int RowCount()
    {
        if ((vsb & 0x80) == 0)
        {
            return 1;
        }
        return LeadingCount + TrailingCount;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int ColumnCount()
    {
        if ((vsb & 0x80) == 0)
        {
            return LeadingCount + TrailingCount;
        }
        return 1;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int TotalCount()
    {
        return LeadingCount + TrailingCount;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int StartIndex()
    {
        if ((vsb & 0x80) == 0)
        {
            return 0;
        }
        return LastIndex;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int EndIndex()
    {
        if ((vsb & 0x80) == 0)
        {
            return LastIndex;
        }
        return 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int GetLastIndex()
    {
        return LastIndex;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsEmpty()
    {
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsRowVector()
    {
        return (vsb & 0x80) == 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsColumnVector()
    {
        return (vsb & 0x80) != 0;
    }

    public override Cursor2 RowSlice(int index)
    {
        if ((vsb & 0x80) != 0)
        {
            return new ArrayReference(SelectItem(index, 0), lpg(), loz(), pco());
        }
        return this;
    }

    public override Cursor2 ColumnSlice(int index)
    {
        if ((vsb & 0x80) != 0)
        {
            return this;
        }
        return new ArrayReference(SelectItem(0, index), lpg(), loz(), pco());
    }

    public override Cursor2 Transpose()
    {
        // Toggling 0x80 on the view returned by loy turns a row vector into a column vector and
        // back again.
        ArrayView2 view = (ArrayView2)loy();
        view.vsb = (ushort)(view.vsb ^ 0x80);
        return view;
    }

    public override Cursor2 Reversed()
    {
        ArrayView2 view = (ArrayView2)uzg(buns.Reversed());
        view.vsb = (ushort)(view.vsb ^ 0x100);
        return view;
    }
}
