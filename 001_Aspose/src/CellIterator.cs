/*
 * Walks a grid of columns by rows, column by column, taking values from the wrapped source cursor
 * buns where it supplies cells and the default value bunt everywhere else. In vsb, bit 128 means
 * the current cell comes from the source, and bit 256 means a next source cell is known, with its
 * column and row kept in minimumColumn and minimumRow. atek and atel hold the current column and
 * row. SetPosition seeds this state and MoveNext advances it, so CurrentValue is meaningful only
 * after one of them.
 */
using System.Runtime.CompilerServices;

internal sealed class CellIterator : TiledGrid
{
    public CellIterator(ValueKind6 kind, ValueKind4 valueKind, Cursor2 source, FormulaValue2 defaultValue, int columnCount, int rowCount)
        : base(kind, valueKind, source, defaultValue, columnCount, rowCount)
    {
    }

    protected CellIterator(int flags, Cursor2 source, FormulaValue2 defaultValue, int columnCount, int rowCount)
        : base(flags, source, defaultValue, columnCount, rowCount)
    {
    }

    /// <summary>
    /// The copies keep flags, default value and grid size; only the source cursor is cloned or,
    /// below, filtered or replaced.
    /// </summary>
    public override Cursor2 Clone()
    {
        return new CellIterator(vsb, buns.Clone(), bunt, columns, rows);
    }

    public override Cursor2 CloneWithFilter(EvalContext3 context)
    {
        return new CellIterator(vsb, buns.CloneWithFilter(context), bunt, columns, rows);
    }

    public override Cursor2 WithSource(Cursor2 source)
    {
        return new CellIterator(vsb, source, bunt, columns, rows);
    }

    /// <summary>
    /// Replaces only the default value returned for cells the source does not supply.
    /// </summary>
    public override Cursor2 WithBounds(FormulaValue2 value)
    {
        return new CellIterator(vsb, buns, value, columns, rows);
    }

    /// <summary>
    /// Always returns true. Inside the source area it positions the source and reads back where it
    /// landed, using BeginIndex as the column and EndIndex as the row.
    /// </summary>
    public override bool SetPosition(int column, int row)
    {
        if (column < sourceColumns)
        {
            if (row < sourceRows)
            {
                if (buns.SetPosition(column, row))
                {
                    minimumColumn = buns.BeginIndex();
                    minimumRow = buns.EndIndex();
                    // If the source landed in the requested column, start on that source cell with
                    // both bits set; otherwise keep it only as pending (bit 256) and start this
                    // column at row sourceRows.
                    if (minimumColumn == column)
                    {
                        vsb |= 384;
                        atek = minimumColumn;
                        atel = minimumRow;
                    }
                    else
                    {
                        vsb |= 256;
                        vsb &= -129;
                        atek = column;
                        atel = sourceRows;
                    }
                }
                else
                {
                    vsb &= -385;
                    atek = column;
                    atel = sourceRows;
                }
            }
            else
            {
                // Past the source rows the cell is a default one, and the source is positioned at
                // the top of the next column to find the next pending cell.
                atek = column;
                atel = row;
                column++;
                if (column < sourceColumns && buns.SetPosition(column, 0))
                {
                    vsb |= 256;
                    vsb &= -129;
                    minimumColumn = buns.BeginIndex();
                    minimumRow = buns.EndIndex();
                }
                else
                {
                    vsb &= -385;
                }
            }
        }
        else
        {
            // Beyond the source columns both bits are cleared and the position is taken as given.
            atek = column;
            atel = row;
            vsb &= -385;
        }

        return true;
    }

    /// <summary>
    /// Returns false only once the column passes columns. Example with sourceRows 3, rows 5 and a
    /// source cell pending at column 2, row 1: from (1,4) the row reaches 5, the column becomes 2,
    /// the row jumps to 1 and bit 128 is set, so the next value comes from the source.
    /// </summary>
    public override bool MoveNext()
    {
        if ((vsb & 128) != 0)
        {
            // Follows the source while it stays in the current column; once it moves on, its
            // position becomes the pending one and the column resumes at row sourceRows.
            if (buns.MoveNext())
            {
                minimumColumn = buns.BeginIndex();
                minimumRow = buns.EndIndex();
                if (minimumColumn == atek)
                {
                    atel = buns.EndIndex();
                }
                else
                {
                    vsb &= -129;
                    atel = sourceRows;
                }
            }
            else
            {
                vsb &= -385;
                atel = sourceRows;
            }
        }
        else
        {
            atel++;
            if (atel >= rows)
            {
                atek++;
                if (atek >= columns)
                {
                    return false;
                }

                if ((vsb & 256) != 0 && atek == minimumColumn)
                {
                    atel = minimumRow;
                    vsb |= 128;
                }
                else
                {
                    atel = sourceRows;
                }
            }
        }

        return true;
    }

    [SpecialName]
    public override FormulaValue2 CurrentValue()
    {
        // Cells not flagged as source cells report the default value.
        if ((vsb & 128) == 0)
        {
            return bunt;
        }

        return buns.CurrentValue();
    }

    [SpecialName]
    public override FormulaValue2 FirstValue()
    {
        return buns.FirstValue();
    }

    [SpecialName]
    public override FormulaValue2 LastValue()
    {
        return buns.LastValue();
    }

    [SpecialName]
    public override bool IsDone()
    {
        return buns.IsDone();
    }

    [SpecialName]
    public override int MinRow()
    {
        return 0;
    }

    [SpecialName]
    public override int MaxRow()
    {
        return columns - 1;
    }

    /// <summary>
    /// A negative start from the source is mapped to sourceRows.
    /// </summary>
    [SpecialName]
    public override int RowStart()
    {
        int start = buns.RowStart();
        if (start < 0)
        {
            return sourceRows;
        }

        return start;
    }

    [SpecialName]
    public override int MaxColumn()
    {
        return rows - 1;
    }

    [SpecialName]
    public override int ColumnStart()
    {
        int start = buns.ColumnStart();
        if (start < 0)
        {
            return sourceRows;
        }

        return start;
    }

    [SpecialName]
    public override int TotalCount()
    {
        return columns * rows - 1;
    }
}
