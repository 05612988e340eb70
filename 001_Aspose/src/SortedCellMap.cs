/*
 * Keeps long values grouped by row. rowIndexes holds the distinct rows in ascending order, and
 * buckets holds, at the same position, a CellValueBucket with that row's column and value entries.
 * Add and Remove find a row by binary search through BinarySearchHelper.tdd and insert or delete
 * the matching slots in both arrays. The ApplyTo methods locate the affected rows and hand each
 * bucket the columns, the list or sheets, and the flags. Only the first rowCount slots of each
 * array are in use.
 */
using System.IO;
using System;

internal sealed partial class SortedCellMap : ISheetIndex
{
    private sealed partial class CellValueBucket : ISheetIndex
    {
        private int ahxs;

        private short[] ahxt = new short[2];

        private int[] ahxu = new int[2];

        private long[][] ahxv = new long[2][];
    }

    private int rowCount = 0;

    /// <summary>
    /// Both arrays start at 16 slots, grow together and keep the same order, so one index addresses
    /// a row and its bucket.
    /// </summary>
    private int[] rowIndexes = new int[16];

    private CellValueBucket[] buckets = new CellValueBucket[16];

    internal void WriteTo(TextWriter writer, string indent, Aspose.Cells.Worksheet sheet)
    {
        // Writes the row count, then each row index followed by its bucket's output at a deeper
        // indent.
        writer.WriteLine(indent + NumberFormatter.FormatInt(rowCount) + StringTable.xjd(-301451342));
        string prefix = indent + StringTable.xjd(-301394045);
        for (int i = 0; i < rowCount; i++)
        {
            writer.Write(prefix + NumberFormatter.FormatInt(rowIndexes[i]) + StringTable.xjd(-301394131));
            buckets[i].ahxw(writer, prefix + StringTable.xjd(-301394045), sheet);
        }
    }

    /// <summary>
    /// Row indexes are copied into a same-size array, and each used bucket slot is filled with that
    /// bucket's ahxw() result; the remaining slots stay null.
    /// </summary>
    internal SortedCellMap Clone()
    {
        SortedCellMap obj = new SortedCellMap();
        obj.rowCount = rowCount;
        obj.rowIndexes = new int[rowIndexes.Length];
        Array.Copy(rowIndexes, 0, obj.rowIndexes, 0, rowCount);
        obj.buckets = new CellValueBucket[buckets.Length];
        for (int num = rowCount - 1; num > -1; num--)
        {
            obj.buckets[num] = buckets[num].ahxw();
        }
        return obj;
    }

    public int Count()
    {
        return rowCount;
    }

    public int GetValueAt(int index)
    {
        return rowIndexes[index];
    }

    public IAttemptTracker Sheet()
    {
        return new IntArrayEnumerator(this);
    }

    public bool IsHidden()
    {
        return false;
    }

    /// <summary>
    /// Returns a trimmed copy of the stored row indexes, not the backing array.
    /// </summary>
    public int[] Columns()
    {
        int[] array = new int[rowCount];
        Array.Copy(rowIndexes, 0, array, 0, rowCount);
        return array;
    }

    /// <summary>
    /// The first entry fills slot 0 directly. Otherwise a found row gets the value in its existing
    /// bucket, and a miss returns a negative code that -num - 1 turns into the insertion point.
    /// Example: rows 2, 5, 9 and new row 7 give insertion point 2, so row 9 moves to slot 3.
    /// </summary>
    public void Add(int row, int column, long value)
    {
        if (rowCount < 1)
        {
            rowCount++;
            rowIndexes[0] = row;
            buckets[0] = new CellValueBucket();
            buckets[0].ahxw(column, value);
            return;
        }
        int num = BinarySearchHelper.tdd(this, row, 0, rowCount - 1);
        if (num > -1)
        {
            buckets[num].ahxw(column, value);
            return;
        }
        num = -num - 1;
        // When the arrays are full, both are doubled and filled around the gap; otherwise the
        // entries from the insertion point shift up by one.
        if (rowIndexes.Length == rowCount)
        {
            int[] destinationArray = new int[rowCount << 1];
            CellValueBucket[] array = new CellValueBucket[destinationArray.Length];
            if (num > 0)
            {
                Array.Copy(rowIndexes, 0, destinationArray, 0, num);
                Array.Copy(buckets, 0, array, 0, num);
            }
            if (num < rowCount)
            {
                Array.Copy(rowIndexes, num, destinationArray, num + 1, rowCount - num);
                Array.Copy(buckets, num, array, num + 1, rowCount - num);
            }
            rowIndexes = destinationArray;
            buckets = array;
        }
        else if (num < rowCount)
        {
            Array.Copy(rowIndexes, num, rowIndexes, num + 1, rowCount - num);
            Array.Copy(buckets, num, buckets, num + 1, rowCount - num);
        }
        rowCount++;
        rowIndexes[num] = row;
        buckets[num] = new CellValueBucket();
        buckets[num].ahxw(column, value);
    }

    /// <summary>
    /// A row is dropped only when the bucket's ahxx returns true and the bucket is then empty.
    /// Later slots shift down and the freed last slot is cleared.
    /// </summary>
    public void Remove(int row, int column, long value)
    {
        if (rowCount < 1)
        {
            return;
        }
        int num = BinarySearchHelper.tdd(this, row, 0, rowCount - 1);
        if (num >= 0 && buckets[num].ahxx(column, value) && buckets[num].Count() < 1)
        {
            rowCount--;
            if (num < rowCount)
            {
                Array.Copy(rowIndexes, num + 1, rowIndexes, num, rowCount - num);
                Array.Copy(buckets, num + 1, buckets, num, rowCount - num);
            }
            buckets[rowCount] = null;
        }
    }

    /// <summary>
    /// Compacts in one pass. A row is kept and moved down to position num when its bucket returns
    /// false from ahxw(value) or still has entries. The trailing slots of dropped rows are then
    /// nulled.
    /// </summary>
    public void RemoveMatching(long value)
    {
        if (rowCount >= 1)
        {
            int num = 0;
            for (int i = 0; i < rowCount; i++)
            {
                CellValueBucket obj = buckets[i];
                if (!obj.ahxw(value) || obj.Count() > 0)
                {
                    if (num != i)
                    {
                        rowIndexes[num] = rowIndexes[i];
                        buckets[num] = obj;
                    }
                    num++;
                }
            }
            if (num < rowCount)
            {
                do
                {
                    rowCount--;
                    buckets[rowCount] = null;
                }
                while (rowCount != num);
            }
        }
    }

    /// <summary>
    /// Only an existing row's bucket is affected; an absent row is ignored.
    /// </summary>
    public void ApplyToRow(int row, int column, SortedLongList list, BitFlagSet flags)
    {
        if (rowCount >= 1)
        {
            int num = BinarySearchHelper.tdd(this, row, 0, rowCount - 1);
            if (num >= 0)
            {
                buckets[num].ahxw(column, list, flags);
            }
        }
    }

    public void ApplyToRowWithSheets(int row, int column, Aspose.Cells.WorksheetCollection sheets, BitFlagSet flags)
    {
        if (rowCount >= 1)
        {
            int num = BinarySearchHelper.tdd(this, row, 0, rowCount - 1);
            if (num >= 0)
            {
                buckets[num].ahxw(column, sheets, flags);
            }
        }
    }

    /// <summary>
    /// If StartRow is absent, the search code gives the first stored row after it. Nothing is done
    /// when cbln() is true, when no such row exists, or when it lies beyond EndRow. With StartRow
    /// present and cbln() true, only that row's bucket is touched. Otherwise every stored row up to
    /// EndRow is visited, passing only StartColumn when cblq() is true and the column range
    /// otherwise.
    /// </summary>
    public void ApplyToArea(Aspose.Cells.CellArea area, SortedLongList list, BitFlagSet flags)
    {
        if (rowCount < 1)
        {
            return;
        }
        int index = BinarySearchHelper.tdd(this, area.StartRow, 0, rowCount - 1);
        if (index < 0)
        {
            if (area.cbln() || (index = -index - 1) >= rowCount || rowIndexes[index] > area.EndRow)
            {
                return;
            }
        }
        else if (area.cbln())
        {
            buckets[index].ahxw(area.StartColumn, area.EndColumn, list, flags);
            return;
        }
        do
        {
            if (area.cblq())
            {
                buckets[index].ahxw(area.StartColumn, list, flags);
            }
            else
            {
                buckets[index].ahxw(area.StartColumn, area.EndColumn, list, flags);
            }
            index++;
        }
        while (index < rowCount && rowIndexes[index] <= area.EndRow);
    }

    /// <summary>
    /// Chooses rows exactly as ApplyToArea does, but passes sheets to the buckets instead of a
    /// list.
    /// </summary>
    public void ApplyToAreaWithSheets(Aspose.Cells.CellArea area, Aspose.Cells.WorksheetCollection sheets, BitFlagSet flags)
    {
        if (rowCount < 1)
        {
            return;
        }
        int index = BinarySearchHelper.tdd(this, area.StartRow, 0, rowCount - 1);
        if (index < 0)
        {
            if (area.cbln() || (index = -index - 1) >= rowCount || rowIndexes[index] > area.EndRow)
            {
                return;
            }
        }
        else if (area.cbln())
        {
            buckets[index].ahxw(area.StartColumn, area.EndColumn, sheets, flags);
            return;
        }
        do
        {
            if (area.cblq())
            {
                buckets[index].ahxw(area.StartColumn, sheets, flags);
            }
            else
            {
                buckets[index].ahxw(area.StartColumn, area.EndColumn, sheets, flags);
            }
            index++;
        }
        while (index < rowCount && rowIndexes[index] <= area.EndRow);
    }

    public void ReserveRange(int startRow, int startColumn, int rowNumber, int columnNumber, int shiftType)
    {
    }

    internal void ReleaseRange(int startRow, int startColumn, int rowNumber, int columnNumber, int shiftType)
    {
    }

    internal void ResetArea(Aspose.Cells.CellArea area, bool flag)
    {
    }

}
