/*
 * Walks a rectangular grid of LeadingSpan rows by TrailingSpan columns and lays a sparser inner
 * cursor over it. Every cell is visited, including cells the inner cursor has no entry for. Two
 * bits in dataIndex record the inner cursor's state. 256 means the inner cursor still has a
 * position. 128 means that position is the current cell. Selection uses these bits to return
 * either the inner cursor's value or its Origin as filler. The copy methods rebuild the cursor
 * with one part replaced, and the base class holds the shared state.
 */
using System.Runtime.CompilerServices;

internal sealed class GridCursor : TiledRangeBase
{
    /// <summary>
    /// These hold the inner cursor's last BeginIndex and EndIndex. MoveNext compares them with the
    /// grid position to see when the two cursors line up again.
    /// </summary>
    private int row;
    private int column;

    public GridCursor(ValueKind6 kind, ValueKind4 subKind, Cursor2 inner, FormulaValue2 geometry, int rowCount)
        : base(kind, subKind, inner, geometry, rowCount)
    {
    }

    public override Cursor2 CopyShallow()
    {
        Cursor2 range = innerCursor.CopyShallow();
        if (range == null)
        {
            return null;
        }

        // Returns null when the inner cursor cannot be copied.
        return new GridCursor(GetKind(), GetSubKind(), range, geometry, RowCount);
    }

    public override Cursor2 CopyWithFilter(EvalContext3 sheetIndex)
    {
        return new GridCursor(GetKind(), GetSubKind(), innerCursor.CopyWithFilter(sheetIndex), geometry, RowCount);
    }

    public override Cursor2 WithInner(Cursor2 range)
    {
        return new GridCursor(GetKind(), GetSubKind(), range, geometry, RowCount);
    }

    public override Cursor2 WithGeometry(FormulaValue2 comparator)
    {
        return new GridCursor(GetKind(), GetSubKind(), innerCursor, comparator, RowCount);
    }

    /// <summary>
    /// cellRow and cellColumn are stored even when false is returned for a row past the grid. -129
    /// clears bit 128, and -385 clears both 128 and 256.
    /// </summary>
    public override bool MoveTo(int nRow, int nCol)
    {
        cellRow = nRow;
        cellColumn = nCol;

        if (nRow >= LeadingSpan)
        {
            return false;
        }

        // A successful inner move that lands on a later cell keeps bit 256 and clears bit 128. The
        // inner cursor then waits until MoveNext reaches its cell.
        if (innerCursor.MoveTo(nRow, nCol))
        {
            row = innerCursor.BeginIndex();
            column = innerCursor.EndIndex();

            if (row == cellRow && column == cellColumn)
            {
                dataIndex |= 128 | 256;
            }
            else
            {
                dataIndex |= 256;
                dataIndex &= -129;
            }
        }
        else
        {
            dataIndex &= -385;
        }

        return true;
    }

    /// <summary>
    /// The column is compared with TrailingSpan before it is reset. With 3 rows and 4 columns, the
    /// move after (0,3) goes to (1,0), and the move after (2,3) returns false.
    /// </summary>
    public override bool MoveNext()
    {
        cellColumn++;
        if (cellColumn >= TrailingSpan)
        {
            cellRow++;
            if (cellRow >= LeadingSpan)
            {
                return false;
            }

            cellColumn = 0;
        }

        // Once aligned, the inner cursor is stepped along with the grid. If it lands elsewhere the
        // match bit is dropped, and if it is exhausted both bits are dropped.
        if ((dataIndex & 128) != 0)
        {
            if (innerCursor.MoveNext())
            {
                row = innerCursor.BeginIndex();
                column = innerCursor.EndIndex();

                if (column != cellColumn || row != cellRow)
                {
                    dataIndex &= -129;
                }
            }
            else
            {
                dataIndex &= -385;
            }
        }
        else if ((dataIndex & 256) != 0 && column == cellColumn && row == cellRow)
        {
            dataIndex |= 128;
        }

        return true;
    }

    [SpecialName]
    public override FormulaValue2 Selection()
    {
        if ((dataIndex & 128) == 0)
        {
            return innerCursor.Origin();
        }

        return innerCursor.Selection();
    }

    [SpecialName]
    public override FormulaValue2 Origin()
    {
        return geometry;
    }

    [SpecialName]
    public override FormulaValue2 Extent()
    {
        return geometry;
    }

    [SpecialName]
    public override bool IsValid()
    {
        return true;
    }

    [SpecialName]
    public override int MinRow()
    {
        return 0;
    }

    [SpecialName]
    public override int MaxRow()
    {
        return LeadingSpan - 1;
    }

    [SpecialName]
    public override int MinColumn()
    {
        return 0;
    }

    [SpecialName]
    public override int MaxColumn()
    {
        return TrailingSpan - 1;
    }

    [SpecialName]
    public override int MinIndex()
    {
        return 0;
    }

    [SpecialName]
    public override int MaxIndex()
    {
        return LeadingSpan * TrailingSpan - 1;
    }
}
