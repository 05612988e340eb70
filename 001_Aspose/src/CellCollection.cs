/*
 * Declares an abstract store of row entries addressed by position, plus shared helpers built on
 * it. The helpers look rows up through LocateIndex and treat a negative result n as an absent row
 * whose insertion position is -n - 1. RegisterCell and InsertRow add entries, while GetRowRange
 * walks positions from a start row to an end row. The virtual members give defaults: writable, not
 * read-only, no locked cells, and an exception for unsupported values.
 */
using System;

internal abstract class CellCollection : RangeIndexSearcher, IDisposable
{
    public abstract CellStore CreateRangeFor(Aspose.Cells.Cells cells);

    public abstract int GetRowCount();

    public abstract void SetRowCount(int count);

    public abstract int GetColumnCount();

    public abstract void SetColumnCount(int count);

    public abstract int InsertCell(int position, BorderStyles cell, int size);

    public abstract int InsertCells(int position, BorderStyles[] cells, int count);

    public abstract int InsertCellRange(int position, BorderStyles cell, int size, int count);

    public abstract TreeNode GetRowAt(int position, bool create);

    public abstract TreeNode GetRowByKey(object key);

    public abstract int GetIndexOf(object key);

    public abstract int FindIndex(object key);

    public abstract int CountOf(object key);

    public abstract void FillRange(int start, int end, int value, int count);

    public abstract BorderStyles ReplaceCell(int position, BorderStyles cell, int size);

    public abstract void SetCell(int position, BorderStyles cell, int size);

    public abstract byte GetByte(int position);

    public abstract void SetByte(int position, byte value);

    public abstract byte GetFlagsByte(int position);

    public abstract void SetFlagsByte(int position, byte value);

    public abstract int GetLevel(int position);

    public abstract void SetLevel(int position, int level);

    public abstract int GetSpan(int position);

    public abstract void SetSpan(int position, int span);

    public abstract int CopyFrom(int position, CellCollection source, int sourceStart, int count, int options);

    protected CellCollection()
    {
    }

    public virtual bool IsReadOnly()
    {
        return false;
    }

    public virtual void SetSuppressed(bool value)
    {
    }

    /// <summary>
    /// Returns null when startRow equals endRow and that row is absent, or when the search finds no
    /// entry between the two rows. If startRow is absent, the walk begins at its insertion
    /// position. The end position comes from searching for endRow, falling back to FindBoundary on
    /// its insertion position when endRow is absent. The array length comes from GetOffsetInRange,
    /// and each step moves on with FindBoundary(start, false).
    /// </summary>
    public TreeNode[] GetRowRange(int startRow, int endRow)
    {
        int start = LocateIndex(startRow);
        if (startRow == endRow)
        {
            if (start < 0)
            {
                return null;
            }
            return new TreeNode[] { GetRowAt(start, true) };
        }
        int end;
        if (start < 0)
        {
            start = -start - 1;
            end = FindPositionWithin(endRow, start, -1);
            if (end < 0)
            {
                end = FindBoundary(-end - 1, true);
                if (end < start)
                {
                    return null;
                }
            }
        }
        else
        {
            // A startRow that is present but has no following entry yields just that one row.
            end = FindBoundary(start, false);
            if (end < 0)
            {
                return new TreeNode[] { GetRowAt(start, true) };
            }
            end = FindPositionWithin(endRow, end, -1);
            if (end < 0)
            {
                end = FindBoundary(-end - 1, true);
            }
        }
        TreeNode[] rows = new TreeNode[GetOffsetInRange(start, end)];
        for (int x = 0; x < rows.Length; x++)
        {
            rows[x] = GetRowAt(start, true);
            start = FindBoundary(start, false);
        }
        return rows;
    }

    /// <summary>
    /// An absent row is inserted at its insertion position with size -1, so a LocateIndex result of
    /// -3 inserts at position 2. A present row is overwritten only when size is not zero; either
    /// way the position is returned.
    /// </summary>
    internal int RegisterCell(BorderStyles cell, int size)
    {
        int index = LocateIndex(cell.RowIndex);
        if (index < 0)
        {
            return InsertCell(-index - 1, cell, -1);
        }
        if (size != 0)
        {
            SetCell(index, cell, size);
        }
        return index;
    }

    /// <summary>
    /// The stored key comes from row.ResolveKey with 31, and the row's contents are gathered into
    /// the stored node only when the row has a positive size.
    /// </summary>
    public virtual int InsertRow(int position, TreeNode row, int options)
    {
        BorderStyles key = row.ResolveKey(new BorderStyles(), 31);
        position = InsertCell(position, key, row.GetSize());
        TreeNode target = GetRowAt(position, true);
        if (row.GetSize() > 0)
        {
            target.Gather(-1, row, -1, row.GetSize(), options);
        }
        return position;
    }

    public virtual RowCollection3 CreateRowsView(Aspose.Cells.Cells cells, Aspose.Cells.RowCollection rows, RangeKind2 kind)
    {
        return new CellRowView(cells, rows);
    }

    public virtual bool CanWrite()
    {
        return true;
    }

    public virtual void Dispose()
    {
    }

    public virtual bool IsCellLocked(int position)
    {
        return false;
    }

    /// <summary>
    /// Always throws a CellsException of type UnsupportedFeature.
    /// </summary>
    public virtual int GetUnsupportedValue(int row, int column)
    {
        throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.UnsupportedFeature, StringTable.xjd(-301395850));
    }
}
