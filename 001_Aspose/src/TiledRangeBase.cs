/// <summary>
/// An array view whose first LeadingSpan rows come from buns; rows below that give bunt or an
/// ErrorValue.agrx broadcast, up to RowCount rows of TrailingSpan columns. HasIndex splits a linear
/// index using buns's column count; for example, 3 columns and index 7 give row 2, column 1.
/// LinearIndex is row-major, atek * TrailingSpan + atel. Column ranges that lie wholly past
/// LeadingSpan are error broadcasts, and ranges wholly inside it come from buns. A straddling range
/// takes the rows from buns and lets bqoc extend them to count; for example, LeadingSpan 5, start 3
/// and count 4 take 2 rows from buns.
/// </summary>
internal abstract class TiledRangeBase : TiledBitmapBase
{
    public TiledRangeBase(ValueKind6 layout, ValueKind4 order, Cursor2 source, FormulaValue2 filler, int rowCount) : base(layout, order, source, filler, rowCount, true)
    {
    }

    public override FormulaValue2 GetElement(int row, int column)
    {
        if (row < LeadingSpan)
        {
            return buns.GetElement(row, column);
        }
        return bunt;
    }

    public override bool HasIndex(int index)
    {
        int columns = buns.Columns();
        return HasElement(index / columns, index % columns);
    }

    public override int Rows()
    {
        return RowCount;
    }

    public override int Columns()
    {
        return TrailingSpan;
    }

    public override int LinearIndex()
    {
        return atek * TrailingSpan + atel;
    }

    public override Cursor2 Row(int row)
    {
        if (row < LeadingSpan)
        {
            return buns.RowRangeWith(row, 0, buns.Columns(), Layout(), Order());
        }
        return new BroadcastArray(ErrorValue.agrx, Layout(), Order(), 1, TrailingSpan);
    }

    public override Cursor2 RowRangeWith(int row, int start, int count, ValueKind6 layout, ValueKind4 order)
    {
        if (row < LeadingSpan)
        {
            return buns.RowRangeWith(row, start, count, layout, order);
        }
        return new BroadcastArray(ErrorValue.agrx, layout, order, 1, count);
    }

    public override Cursor2 Column(int column)
    {
        return ArrayFormulaHelpers.bqoc(Layout(), Order(), buns.Column(column), RowCount);
    }

    public override Cursor2 ColumnRangeWith(int column, int start, int count, ValueKind6 layout, ValueKind4 order)
    {
        if (start >= LeadingSpan)
        {
            return new BroadcastArray(ErrorValue.agrx, layout, order, count, 1);
        }
        if (start + count <= LeadingSpan)
        {
            return buns.ColumnRangeWith(column, start, count, layout, order);
        }
        return ArrayFormulaHelpers.bqoc(layout, order, buns.ColumnRange(column, start, LeadingSpan - start), count);
    }
}
