/// <summary>
/// Exposes a cursor as a two-dimensional array value for formula evaluation, forwarding element
/// reads, shape queries and conversions to the cursor. Sub-regions, row and column picks and
/// transposes come back as new wrappers over cursor slices. Single cells and blocks outside the
/// cursor's bounds come back as ArrayRange values instead. WriteRuns streams the cursor's items
/// into an array writer and fills the gaps between items so that skipped cells also reach the
/// writer. Many shape queries short-circuit when ArrayFormulaHelpers.bqoc accepts the flags
/// argument.
/// </summary>
internal sealed class ArrayWrapper : ArrayViewBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly Cursor2 cursor;

    public ArrayWrapper(Cursor2 cursor)
        : base(cursor.lpg(), cursor.loz(), false)
    {
        this.cursor = cursor;
    }

    /// <summary>
    /// An empty cursor yields its (0,0) item directly, so this factory never wraps an empty cursor.
    /// </summary>
    public static FormulaValue2 Create(Cursor2 cursor)
    {
        if (cursor.IsEmpty())
        {
            return cursor.SelectItem(0, 0);
        }
        return new ArrayWrapper(cursor);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int GetRowCount()
    {
        return cursor.RowCount();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int GetColumnCount()
    {
        return cursor.ColumnCount();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override FormulaValue2 GetLayout()
    {
        return cursor.pcs();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object GetSource()
    {
        return cursor;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind6 GetStorageType()
    {
        return cursor.lpg();
    }

    public override FormulaValue2 GetSubArray(int row, int col)
    {
        return cursor.SelectItem(row, col);
    }

    /// <summary>
    /// lastRow and lastColumn act as counts here: the full-size check compares them with RowCount
    /// and ColumnCount, and a value of 1 selects the single-row or single-column cases. A block
    /// that ends at or before mol or mon, or starts after mom or moo, becomes an ArrayRange of the
    /// requested size filled with pcs().
    /// </summary>
    public override ArrayViewBase GetSubRegion(int firstRow, int lastRow, int firstColumn, int lastColumn)
    {
        if (firstRow == 0 && firstColumn == 0 && lastColumn == cursor.ColumnCount() && lastRow == cursor.RowCount())
        {
            return this;
        }
        if (firstRow + lastRow <= cursor.mol() || firstRow > cursor.mom() || firstColumn + lastColumn <= cursor.mon() || firstColumn > cursor.moo())
        {
            return new ArrayRange(cursor.pcs(), lastRow, lastColumn, atyg(), atyf(), false);
        }
        if (lastRow == 1)
        {
            if (lastColumn == 1)
            {
                return new ArrayRange(cursor.SelectItem(firstRow, firstColumn), 1, 1, atyg(), atyf(), false);
            }
            return new ArrayWrapper(cursor.loz(firstRow, firstColumn, lastColumn));
        }
        if (lastColumn == 1)
        {
            return new ArrayWrapper(cursor.lpg(firstColumn, firstRow, lastRow));
        }
        return new ArrayWrapper(cursor.loz(firstRow, firstColumn, lastRow, lastColumn));
    }

    public override ArrayViewBase Transpose()
    {
        return new ArrayWrapper(cursor.Transpose());
    }

    internal override FormulaValue2 GetElementRange(int row, int col)
    {
        return cursor.SelectItem(row, col);
    }

    internal override Token2 GetValueAt(int row, int col, EvalContext2 rh)
    {
        return cursor.SelectItem(row, col).nqj(rh);
    }

    internal override object GetObjectAt(int row, int col, EvalContext3 cg)
    {
        return cursor.SelectItem(row, col).ConvertTo(cg);
    }

    internal override void AppendElementTo(int row, int col, System.Text.StringBuilder sb, FormatOptions opr)
    {
        cursor.SelectItem(row, col).AppendFormatted(sb, opr);
    }

    public override object ConvertTo(EvalContext3 cg)
    {
        if (cg.alwi && cursor.IsEmpty())
        {
            return cursor.SelectItem(0, 0).ConvertTo(cg);
        }
        return base.ConvertTo(cg);
    }

    /// <summary>
    /// Keeps (row, column) as the next cell the writer has not yet received, and walks the cursor's
    /// items in order; each item gives its own row through StartIndex and its column through
    /// EndIndex. Skipped cells go to FillRow for the rest of a row and to FillRange for whole rows.
    /// Example on a 3 by 3 cursor with items at (0,0) and (2,1): after (0,0) the column is 1. The
    /// next item fills row 0 from column 1, all of row 1, then column 0 of row 2 before (2,1) is
    /// written. The tail fills columns 2 to 3 of row 2.
    /// </summary>
    protected override object WriteRuns(ArrayWriterBase writer)
    {
        writer.AllocateRows(cursor.RowCount());
        int columnCount = cursor.ColumnCount();
        int row = 0;
        int column = 0;
        // Rewinds the cursor so the walk below starts from its first item.
        cursor.Reset();
        while (cursor.lpe())
        {
            int itemRow = cursor.StartIndex();
            int itemColumn = cursor.EndIndex();
            if (row < itemRow)
            {
                // A partly written row is completed first, so FillRange only receives whole rows
                // here.
                if (column > 0)
                {
                    writer.FillRow(column, columnCount);
                    row++;
                    if (row < itemRow)
                    {
                        if (!writer.FillRange(row, itemRow, columnCount))
                        {
                            return writer.GetValues();
                        }
                        row = itemRow;
                    }
                }
                else
                {
                    if (!writer.FillRange(row, itemRow, columnCount))
                    {
                        return writer.GetValues();
                    }
                    row = itemRow;
                }
                column = 0;
            }
            // BeginRow is called at the first cell written in each row; a false result stops the
            // walk and returns what was written so far.
            if (column == 0 && !writer.BeginRow(itemRow, columnCount))
            {
                return writer.GetValues();
            }
            if (column < itemColumn)
            {
                if (!writer.FillRow(column, itemColumn))
                {
                    row++;
                    column = 0;
                    if (itemColumn >= columnCount - 1 || cursor.IsEnabled(itemRow, columnCount - 1))
                    {
                        continue;
                    }
                    break;
                }
                column = itemColumn;
            }
            // When the writer rejects the item, the rest of that row is abandoned. The walk goes
            // on only if the item sat in the last column or the cursor still reports that row's
            // last column as enabled; otherwise it stops.
            if (!writer.SetValueFromExpression(column, cursor.pcp()))
            {
                row++;
                column = 0;
                if (itemColumn >= columnCount - 1 || cursor.IsEnabled(itemRow, columnCount - 1))
                {
                    continue;
                }
                break;
            }
            column++;
            if (column == columnCount)
            {
                row++;
                column = 0;
            }
        }
        // Pads the rows after the last handled item up to RowCount, finishing a partial row first.
        if (row < cursor.RowCount())
        {
            if (column > 0)
            {
                writer.FillRow(column, columnCount);
                row++;
                if (row < cursor.RowCount())
                {
                    writer.FillRange(row, cursor.RowCount(), columnCount);
                }
            }
            else
            {
                writer.FillRange(row, cursor.RowCount(), columnCount);
            }
        }
        return writer.GetValues();
    }

    public override AccessKind GetAccessFlags(EvalContext3 cg, int ff)
    {
        if (cursor.IsEmpty() || ArrayFormulaHelpers.bqoc(ff))
        {
            return AccessKind.atbl;
        }
        return AccessKind.atea;
    }

    public override FormulaValue2 GetConvertedValue(EvalContext3 cg)
    {
        return cursor.SelectItem(0, 0).GetConvertedValue(cg);
    }

    public override Cursor2 GetIndexedPart(EvalContext3 f, int z)
    {
        if (ArrayFormulaHelpers.bqoc(z))
        {
            return new ArrayReference(this, ValueKind6.atsx, ValueKind4.Array, false);
        }
        return cursor.loz(f);
    }

    /// <summary>
    /// True for an empty cursor; otherwise the answer comes from bqoc on the flags, the same
    /// pattern that IsRowVector and IsColumnVector use below.
    /// </summary>
    public override bool IsEmpty(EvalContext3 cg, int ff)
    {
        if (!cursor.IsEmpty())
        {
            return ArrayFormulaHelpers.bqoc(ff);
        }
        return true;
    }

    public override bool IsRowVector(EvalContext3 cg, int ff)
    {
        if (!cursor.IsRowVector())
        {
            return ArrayFormulaHelpers.bqoc(ff);
        }
        return true;
    }

    public override bool IsColumnVector(EvalContext3 cg, int ff)
    {
        if (!cursor.IsColumnVector())
        {
            return ArrayFormulaHelpers.bqoc(ff);
        }
        return true;
    }

    public override long GetSize(EvalContext3 cg, int ff)
    {
        if (ArrayFormulaHelpers.bqoc(ff))
        {
            return 4294967297L;
        }
        return ExpressionBase2.ajor(cursor.RowCount(), cursor.ColumnCount());
    }

    /// <summary>
    /// c carries the requested row and column in and returns the array's dimensions. Negative
    /// indices count from the end: with 5 rows, a row of -1 becomes 4.
    /// </summary>
    public override FormulaValue2 ResolveRange(int[] c, EvalContext3 cg, int ff)
    {
        if (ArrayFormulaHelpers.bqoc(ff))
        {
            c[0] = 1;
            c[1] = 1;
            return this;
        }
        int row = c[0];
        int column = c[1];
        c[0] = cursor.RowCount();
        c[1] = cursor.ColumnCount();
        if (row < 0)
        {
            row += c[0];
        }
        if (column < 0)
        {
            column += c[1];
        }
        return cursor.SelectItem(row, column);
    }

    /// <summary>
    /// c[0] holds the row index on entry and the row count on return. A column vector yields a
    /// one-cell ArrayRange, since each of its rows is a single item.
    /// </summary>
    public override FormulaValue2 ResolveRow(int[] c, EvalContext3 cg, int ff)
    {
        if (cursor.IsRowVector() || ArrayFormulaHelpers.bqoc(ff))
        {
            c[0] = 1;
            return this;
        }
        int row = c[0];
        c[0] = cursor.RowCount();
        if (row < 0)
        {
            row += c[0];
        }
        if (cursor.IsColumnVector())
        {
            return new ArrayRange(cursor.ItemAt(row), 1, 1, atyg(), atyf(), false);
        }
        return new ArrayWrapper(cursor.RowSlice(row));
    }

    public override FormulaValue2 ResolveColumn(int[] c, EvalContext3 cg, int ff)
    {
        if (cursor.IsColumnVector() || ArrayFormulaHelpers.bqoc(ff))
        {
            c[0] = 1;
            return this;
        }
        int column = c[0];
        c[0] = cursor.ColumnCount();
        if (column < 0)
        {
            column += c[0];
        }
        if (cursor.IsRowVector())
        {
            return new ArrayRange(cursor.ItemAt(column), 1, 1, atyg(), atyf(), false);
        }
        return new ArrayWrapper(cursor.ColumnSlice(column));
    }

    /// <summary>
    /// Two values match only when both report the same source object, compared by reference.
    /// </summary>
    public override bool IsSameType(FormulaValue2 ra)
    {
        return GetSource() == ra.GetSource();
    }

    public override FormulaValue2 Intersect(FormulaValue2 ra)
    {
        if (IsSameType(ra))
        {
            return this;
        }
        return null;
    }
}
