/// <summary>
/// Walks a grid of TrailingSpan rows by LeadingSpan columns in row-major order, giving every cell
/// the shared Value except where the Source cursor currently sits, where Source.Current() is
/// returned instead. MoveTo and MoveNext keep the two cursors in step through two Flags bits: 256
/// means the source still has a position, and 128 means that position equals the current cell. The
/// Clone methods rebuild the node with the same kinds and RowCount, varying only the source or the
/// Value.
/// </summary>
internal sealed class RowArrayNode : MergedGridView
{
    public RowArrayNode(ValueKind6 rowKind, ValueKind4 columnKind, Cursor2 source, FormulaValue2 value, int rowCount) : base(rowKind, columnKind, source, value, rowCount)
    {
    }
    public override Cursor2 CloneDefault()
    {
        // Every copy keeps both kinds and RowCount; CloneDefault and CloneWithRange call the
        // matching clone on the source, while CloneWithSource and CloneWithBounds put in the given
        // source or Value.
        return new RowArrayNode(this.GetRowKind(), this.GetColumnKind(), this.Source.CloneDefault(), this.Value, this.RowCount);
    }
    public override Cursor2 CloneWithRange(EvalContext3 context)
    {
        return new RowArrayNode(this.GetRowKind(), this.GetColumnKind(), this.Source.CloneWithRange(context), this.Value, this.RowCount);
    }
    public override Cursor2 CloneWithSource(Cursor2 source)
    {
        return new RowArrayNode(this.GetRowKind(), this.GetColumnKind(), source, this.Value, this.RowCount);
    }
    public override Cursor2 CloneWithBounds(FormulaValue2 value)
    {
        return new RowArrayNode(this.GetRowKind(), this.GetColumnKind(), this.Source, value, this.RowCount);
    }
    public override bool MoveTo(int row, int column)
    {
        // A column inside the span is used as given. A column at or past LeadingSpan wraps to
        // column 0 of the next row, so LeadingSpan 4 and MoveTo(2, 4) land on (3, 0).
        if (column < this.LeadingSpan)
        {
            this.CurrentRow = row;
            this.CurrentColumn = column;
            if (this.Source.MoveTo(this.CurrentRow, this.CurrentColumn))
            {
                // ColumnCount takes the source's BeginIndex and is compared with CurrentRow;
                // RowCount3 takes its EndIndex and is compared with CurrentColumn.
                this.ColumnCount = this.Source.BeginIndex();
                this.RowCount3 = this.Source.EndIndex();
                if (this.ColumnCount == this.CurrentRow && this.RowCount3 == this.CurrentColumn)
                {
                    this.Flags |= 384;
                }
                else
                {
                    // The source is on some other cell. Keeping 256 while clearing 128 lets
                    // MoveNext set 128 once the walk reaches that cell.
                    this.Flags |= 256;
                    this.Flags &= -129;
                }
            }
            else
            {
                // The source has no position, so both bits are cleared (-385 is ~384) and every
                // later cell reports Value.
                this.Flags &= -385;
            }
        }
        else
        {
            this.CurrentRow = row + 1;
            this.CurrentColumn = 0;
            // Wrapping past the last row leaves the source where it is and clears both bits.
            // MoveTo returns true in every case.
            if (this.CurrentRow < this.TrailingSpan && this.Source.MoveTo(this.CurrentRow, 0))
            {
                this.ColumnCount = this.Source.BeginIndex();
                this.RowCount3 = this.Source.EndIndex();
                if (this.ColumnCount == this.CurrentRow && this.RowCount3 == this.CurrentColumn)
                {
                    this.Flags |= 384;
                }
                else
                {
                    this.Flags |= 256;
                    this.Flags &= -129;
                }
            }
            else
            {
                this.Flags &= -385;
            }
        }
        return true;
    }
    public override bool MoveNext()
    {
        this.CurrentColumn++;
        // With LeadingSpan 3, column 2 of row 0 advances to column 0 of row 1. Reaching
        // TrailingSpan returns false without touching the source.
        if (this.CurrentColumn >= this.LeadingSpan)
        {
            this.CurrentRow++;
            if (this.CurrentRow >= this.TrailingSpan)
            {
                return false;
            }
            this.CurrentColumn = 0;
        }
        // The source advances only while it sits on the current cell; otherwise it waits until
        // the current cell reaches its position.
        if ((this.Flags & 128) != 0)
        {
            if (this.Source.MoveNext())
            {
                this.ColumnCount = this.Source.BeginIndex();
                this.RowCount3 = this.Source.EndIndex();
                // The source has moved past the current cell, so 128 drops while 256 stays set
                // until the walk catches up.
                if (this.RowCount3 != this.CurrentColumn || this.ColumnCount != this.CurrentRow)
                {
                    this.Flags &= -129;
                }
            }
            else
            {
                this.Flags &= -385;
            }
        }
        else if ((this.Flags & 256) != 0 && this.RowCount3 == this.CurrentColumn && this.ColumnCount == this.CurrentRow)
        {
            this.Flags |= 128;
        }
        return true;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override FormulaValue2 Current()
    {
        // When the source is not on the current cell, the shared Value is returned; otherwise
        // Source.Current().
        if ((this.Flags & 128) == 0)
        {
            return this.Value;
        }
        return this.Source.Current();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override FormulaValue2 First()
    {
        // First and Last ignore the source and return the shared Value.
        return this.Value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override FormulaValue2 Last()
    {
        return this.Value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsRowValid()
    {
        return true;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int FirstRow()
    {
        return 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int LastRow()
    {
        // The bounds depend only on the spans: rows run from 0 to TrailingSpan-1 and columns from
        // 0 to LeadingSpan-1.
        return this.TrailingSpan - 1;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int FirstColumn()
    {
        return 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int LastColumn()
    {
        return this.LeadingSpan - 1;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int StartIndex()
    {
        return 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int EndIndex2()
    {
        // This is the linear index of the last cell, with RowCount as the row stride. For example,
        // RowCount 5, TrailingSpan 3 and LeadingSpan 4 give 5*2+3 = 13.
        return this.RowCount * (this.TrailingSpan - 1) + this.LeadingSpan - 1;
    }
}
