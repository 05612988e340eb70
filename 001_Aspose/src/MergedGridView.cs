/// <summary>
/// Abstract array view that serves the first LeadingSpan columns from Source and fills everything
/// past them. There, GetStyleAt returns Filler, and the region and row methods return a
/// BroadcastArray of ErrorValue.NotAvailable. A region that straddles LeadingSpan takes its inside
/// part from Source.RowRange and widens it to the requested count with ArrayFormulaHelpers.Expand.
/// GetColumn expands a whole Source row to RowCount the same way. IsCellHidden splits a flat index
/// by Source.Columns, so index 7 with 3 columns checks row 2, column 1. CellCount is WholeRows
/// times RowCount plus RemainderCount.
/// </summary>
internal abstract class MergedGridView : TiledBitmapBase
{
    protected int ColumnCount;

    protected int RowCount3;

    public MergedGridView(ValueKind6 layout, ValueKind4 order, Cursor2 source, FormulaValue2 filler, int count)
        : base(layout, order, source, filler, count, false)
    {
    }

    public override FormulaValue2 GetStyleAt(int row, int column)
    {
        if (column < LeadingSpan)
        {
            return Source.GetElement(row, column);
        }
        return Filler;
    }

    public override bool IsCellHidden(int index)
    {
        int count = Source.Columns;
        return HasElement(index / count, index % count);
    }

    public override int RowCount2
    {
        get { return TrailingSpan; }
    }

    public override int ColumnCount2
    {
        get { return RowCount; }
    }

    public override int CellCount
    {
        get { return WholeRows * RowCount + RemainderCount; }
    }

    public override Cursor2 GetColumn(int index)
    {
        return ArrayFormulaHelpers.Expand(Layout(), Order(), Source.Row(index), RowCount);
    }

    public override Cursor2 GetRegion(int row, int start, int count, ValueKind6 layout, ValueKind4 order)
    {
        if (start >= LeadingSpan)
        {
            return new BroadcastArray(ErrorValue.NotAvailable, layout, order, 1, count);
        }
        if (start + count <= LeadingSpan)
        {
            return Source.RowRangeWith(row, start, count, layout, order);
        }
        return ArrayFormulaHelpers.Expand(layout, order, Source.RowRange(row, start, LeadingSpan - start), count);
    }

    public override Cursor2 GetRow(int index)
    {
        if (index < LeadingSpan)
        {
            return Source.ColumnRangeWith(index, 0, Source.Rows, Layout(), Order());
        }
        return new BroadcastArray(ErrorValue.NotAvailable, Layout(), Order(), TrailingSpan, 1);
    }

    public override Cursor2 GetRegionFrom(int index, int start, int count, ValueKind6 layout, ValueKind4 order)
    {
        if (index < LeadingSpan)
        {
            return Source.ColumnRangeWith(index, start, count, layout, order);
        }
        return new BroadcastArray(ErrorValue.NotAvailable, layout, order, count, 1);
    }
}
