/// <summary>
/// Iterates the cells of a range row by row, taking values from a nested cursor where it has them.
/// </summary>
sealed class CellRangeIterator : MergedGridView
{
    public CellRangeIterator(ValueKind6 indiceP, ValueKind4 calCtx, Cursor2 baseCalc, FormulaValue2 calcedItem, int steps)
        : base(indiceP, calCtx, baseCalc, calcedItem, steps)
    {
    }

    /// <summary>
    /// Unlike WithBounds, this passes the nested cursor's Duplicate() result instead of buns
    /// itself, while the shared value and RowCount carry over unchanged.
    /// </summary>
    public override Cursor2 Duplicate()
    {
        return new CellRangeIterator(lpg(), loz(), buns.Duplicate(), bunt, RowCount);
    }

    public override Cursor2 DuplicateWith(EvalContext3 culture)
    {
        return new CellRangeIterator(lpg(), loz(), buns.DuplicateWith(culture), bunt, RowCount);
    }

    public override Cursor2 WithNested(Cursor2 baseCalc)
    {
        return new CellRangeIterator(lpg(), loz(), baseCalc, bunt, RowCount);
    }

    public override Cursor2 WithBounds(FormulaValue2 item)
    {
        return new CellRangeIterator(lpg(), loz(), buns, item, RowCount);
    }

    /// <summary>
    /// Bit 128 of vsb means the current cell (atek, atel) is read from the nested cursor. Bit 256
    /// means the nested cursor holds a cell at row ColumnCount, column RowCount3 that is not yet
    /// reached. Columns before LeadingSpan belong to the nested cursor, and the method returns true
    /// on every path.
    /// </summary>
    public override bool SetPosition(int row, int column)
    {
        if (column < LeadingSpan)
        {
            if (buns.SetPosition(row, column))
            {
                ColumnCount = buns.BeginIndex();
                RowCount3 = buns.EndIndex();
                if (ColumnCount == row)
                {
                    // The nested cursor's cell is on the requested row, so it becomes the current
                    // cell and both bits are set (384 = 128 | 256).
                    atek = ColumnCount;
                    atel = RowCount3;
                    vsb |= 384;
                }
                else
                {
                    // The nested cell lies on a later row, so this row starts at LeadingSpan and
                    // that cell stays pending.
                    atek = row;
                    atel = LeadingSpan;
                    vsb |= 256;
                    vsb &= ~128;
                }
            }
            else
            {
                vsb &= ~384;
                atek = row;
                atel = LeadingSpan;
            }
        }
        else
        {
            atek = row;
            atel = column;
            // Probe the next row's nested cells so MoveNext knows where to switch back; past
            // TrailingSpan both bits are cleared.
            row++;
            if (row < TrailingSpan && buns.SetPosition(row, 0))
            {
                vsb |= 256;
                vsb &= ~128;
                ColumnCount = buns.BeginIndex();
                RowCount3 = buns.EndIndex();
            }
            else
            {
                vsb &= ~384;
            }
        }
        return true;
    }

    public override bool MoveNext()
    {
        // The nested cursor advances only while the current cell comes from it.
        if ((vsb & 128) != 0)
        {
            // Here atek stays put. The nested cursor's next cell either continues the current row
            // at its EndIndex column, or it lies on a later row and is left pending while this row
            // resumes at LeadingSpan.
            if (buns.MoveNext())
            {
                ColumnCount = buns.BeginIndex();
                RowCount3 = buns.EndIndex();
                if (ColumnCount == atek)
                {
                    atel = buns.EndIndex();
                }
                else
                {
                    vsb &= ~128;
                    atel = LeadingSpan;
                }
            }
            else
            {
                vsb &= ~384;
                atel = LeadingSpan;
            }
        }
        else
        {
            atel++;
            // RowCount acts as the column limit here. With LeadingSpan 2, RowCount 5 and
            // TrailingSpan 3, stepping from (0, 4) makes the column 5, so the row becomes 1. The
            // walk then resumes at RowCount3 if a nested cell is pending on row 1, otherwise at
            // column 2. Stepping from (2, 4) returns false.
            if (atel >= RowCount)
            {
                atek++;
                if (atek >= TrailingSpan)
                {
                    return false;
                }
                if ((vsb & 256) != 0 && atek == ColumnCount)
                {
                    atel = RowCount3;
                    vsb |= 128;
                }
                else
                {
                    atel = LeadingSpan;
                }
            }
        }
        return true;
    }

    public override FormulaValue2 Current
    {
        get
        {
            // Cells not taken from the nested cursor report the shared value.
            if ((vsb & 128) == 0) return bunt;
            return buns.Current;
        }
    }

    public override FormulaValue2 Start
    {
        get { return buns.Start; }
    }

    public override FormulaValue2 End
    {
        get { return buns.End; }
    }

    public override bool IsEmpty
    {
        get { return buns.IsEmpty; }
    }

    public override int MinimumRow
    {
        get { return 0; }
    }

    public override int MaximumRow
    {
        get { return TrailingSpan - 1; }
    }

    public override int MinimumColumn
    {
        get
        {
            int first;
            first = buns.MinimumColumn;
            return first < 0 ? LeadingSpan : first;
        }
    }

    public override int MaximumColumn
    {
        get { return RowCount - 1; }
    }

    public override int MinimumInnerColumn
    {
        get
        {
            int first;
            first = buns.MinimumInnerColumn;
            return first < 0 ? LeadingSpan : first;
        }
    }

    /// <summary>
    /// Cells are counted row by row, with RowCount columns and TrailingSpan rows; for 5 and 3 the
    /// last index is 14.
    /// </summary>
    public override int MaximumCellIndex
    {
        get { return RowCount * TrailingSpan - 1; }
    }
}
