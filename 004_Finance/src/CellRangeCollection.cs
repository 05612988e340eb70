/*
 * Keeps merged-cell rectangles with inclusive bounds: glw is the first row, glx the last row, gly
 * the first column and glz the last column. Lookups scan the list in insertion order and use the
 * first rectangle that contains the cell. Adding a rectangle first tests it against every stored
 * one with RectangleMath.Intersect. Stored rectangles that lie wholly inside the new one are
 * dropped, and partial overlaps throw, or in the options variant are absorbed by growing the new
 * rectangle. The block's first non-empty value then moves to the top-left cell, the other cells
 * are cleared, and the rectangle is appended.
 */
using Aspose.Finance.Xbrl;
internal sealed class CellRangeCollection : System.Collections.CollectionBase
{
    public CellRangeCollection() : base()
    {

    }

    /// <summary>
    /// The attribute gives this read-only indexer the CLR name Range; an index outside the list
    /// throws from the underlying ArrayList.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Range")]
    public CellRange2 this[int index]
    {
        get
        {
            return (CellRange2) base.InnerList[index];
        }
    }

    internal void Add(CellRange2 range)
    {
        base.InnerList.Add(range);
    }

    internal void SetAt(int index,CellRange2 range)
    {
        base.InnerList[index] = range;
    }

    /// <summary>
    /// Returns true if any stored rectangle contains the cell, testing all four bounds inclusively.
    /// </summary>
    internal bool ContainsCell(int row,int column)
    {
        for (int index = 0; index < base.InnerList.Count; index++)
        {
            CellRange2 range = (CellRange2) base.InnerList[index];
            if (range.glw <= row && range.glx >= row && range.gly <= column && range.glz >= column)
            {
                return true;
            }
        }
        return false;
    }

    public CellRange FindRange(Worksheet sheet,int row,int column)
    {
        for (int index = 0; index < base.InnerList.Count; index++)
        {
            CellRange2 range = (CellRange2) base.InnerList[index];
            if (range.glw <= row && range.glx >= row && range.gly <= column && range.glz >= column)
            {
                // Counts are rebuilt from the inclusive bounds: rows 2 to 4 and column 1 to 1 give
                // a 3 by 1 range starting at row 2, column 1.
                return sheet.CreateRange(range.glw,range.gly,range.glx - range.glw + 1,range.glz - range.gly + 1);
            }
        }
        return null;
    }

    public void Remove(int firstRow,int firstColumn,int rowCount,int columnCount)
    {
        // A zero count throws here, and the remaining bounds are checked by CheckRangeIndex using
        // the inclusive last row and column.
        if (rowCount == 0 || columnCount == 0)
        {
            throw new System.ArgumentException(StringTable2.fmp(1901557210));
        }
        NumericText.CheckRangeIndex(firstRow,firstColumn,firstRow + rowCount - 1,firstColumn + columnCount - 1);
        // A single cell removes the first rectangle that contains it, whatever that rectangle's
        // size.
        if (rowCount == 1 && columnCount == 1)
        {
            for (int index = 0; index < base.InnerList.Count; index++)
            {
                CellRange2 range = (CellRange2) base.InnerList[index];
                if (range.glw <= firstRow && range.glx >= firstRow && range.gly <= firstColumn && range.glz >= firstColumn)
                {
                    base.InnerList.RemoveAt(index);
                    return;
                }
            }
            return;
        }
        // For larger blocks only a rectangle with exactly these bounds is removed; partial matches
        // leave the list unchanged.
        for (int index = 0; index < base.InnerList.Count; index++)
        {
            CellRange2 range = (CellRange2) base.InnerList[index];
            if (range.glw == firstRow && range.glx == firstRow + rowCount - 1 && range.gly == firstColumn && range.glz == firstColumn + columnCount - 1)
            {
                base.InnerList.RemoveAt(index);
                return;
            }
        }
    }

    public void AddMergedRange(Worksheet sheet,int firstRow,int firstColumn,int rowCount,int columnCount)
    {
        if (rowCount == 0 || columnCount == 0)
        {
            throw new System.ArgumentException(StringTable2.fmp(1901557210));
        }
        NumericText.CheckRangeIndex(firstRow,firstColumn,firstRow + rowCount - 1,firstColumn + columnCount - 1);
        Cell cell;
        System.Text.StringBuilder message;
        // Converts counts to inclusive bounds: first row 3, first column 1, 2 rows and 4 columns
        // give glw 3, glx 4, gly 1 and glz 4.
        CellRange2 range = new CellRange2();
        range.glw = firstRow;
        range.gly = firstColumn;
        range.glx = firstRow + rowCount - 1;
        range.glz = firstColumn + columnCount - 1;
        {
            int index = 0;
            // After RemoveAt the index is decremented, so the increment below revisits the slot
            // that the next rectangle shifted into.
            while (index < base.InnerList.Count)
            {
                CellRange2 existing = (CellRange2) base.InnerList[index];
                object overlap = RectangleMath.Intersect(range,existing);
                if (overlap != null)
                {
                    CellRange2 intersection = (CellRange2) overlap;
                    // An intersection equal to the stored rectangle means it lies fully inside the
                    // new one, so it is discarded in favour of the new range.
                    if (intersection.glw == existing.glw && intersection.gly == existing.gly && intersection.glx == existing.glx && intersection.glz == existing.glz)
                    {
                        base.InnerList.RemoveAt(index--);
                    }
                    else
                    {
                        // Any partial overlap aborts the add. The message names both rectangles by
                        // their two corners from DateConverter.ewy. The cells are left untouched,
                        // but contained rectangles removed earlier in the loop stay removed.
                        message = new System.Text.StringBuilder(StringTable2.fmp(1901520989));
                        message.Append(DateConverter.ewy(range.glw,range.gly));
                        message.Append(':');
                        message.Append(DateConverter.ewy(range.glx,range.glz));
                        message.Append(StringTable2.fmp(1901521011));
                        message.Append(DateConverter.ewy(existing.glw,existing.gly));
                        message.Append(':');
                        message.Append(DateConverter.ewy(existing.glx,existing.glz));
                        message.Append(StringTable2.fmp(1901520899));
                        throw new ProcessingException(ErrorCode.azv, message.ToString());
                    }
                }
                index++;
            }
        }
        bool copied = false;
        // The top-left cell is fetched before the scan, so the identity test below can skip
        // copying when that cell is itself the first non-empty one.
        Cell target = sheet.GetCellIncluding(firstRow,firstColumn,false);
        for (int row = firstRow; row < firstRow + rowCount; row++)
        {
            // Rows for which cad returns null are skipped.
            SheetRow sheetRow = sheet.GetCells().cad(row,true,false);
            if (sheetRow != null)
            {
                for (int column = firstColumn; column < firstColumn + columnCount; column++)
                {
                    cell = sheetRow.FindCell(column);
                    // Cells whose value type is azl are skipped, so they neither supply the value
                    // nor get cleared.
                    if (cell != null && cell.GetValueType() != CellValueType.azl)
                    {
                        // Only the first qualifying cell in row-major order supplies the value.
                        // azi copies a double, azh an int, and azk a shared formula or text, while
                        // the chain index is copied for every type.
                        if (!copied)
                        {
                            if (cell != target)
                            {
                                switch (cell.GetValueType())
                                {
                                    case CellValueType.azi:
                                        target.SetNumber(cell.GetDouble());
                                        break;
                                    case CellValueType.azh:
                                        target.SetInt(cell.GetInt());
                                        break;
                                    case CellValueType.azk:
                                        if (cell.IsShared())
                                        {
                                            target.ShareFormula(cell,null);
                                        }
                                        else
                                        {
                                            target.SetStringValue(cell.GetText());
                                        }
                                        break;
                                }
                                target.SetChainIndex(cell.ResolveSheetIndex());
                            }
                            copied = true;
                        }
                        // Every qualifying cell except the top-left has its value cleared,
                        // including the one whose value was just copied.
                        if (row != firstRow || column != firstColumn)
                        {
                            cell.SetStringValue(null);
                        }
                    }
                }
            }
        }
        // The rectangle is appended only after the overlap check and the value move have
        // succeeded.
        base.InnerList.Add(range);
    }

    /// <summary>
    /// With checkOverlap false no overlap handling runs, so the new rectangle can coexist with
    /// rectangles it crosses.
    /// </summary>
    public void AddMergedRangeWithOptions(Worksheet sheet,int firstRow,int firstColumn,int rowCount,int columnCount,bool checkOverlap,bool expandOverlap)
    {
        if (rowCount == 0 || columnCount == 0)
        {
            throw new System.ArgumentException(StringTable2.fmp(1901557210));
        }
        NumericText.CheckRangeIndex(firstRow,firstColumn,firstRow + rowCount - 1,firstColumn + columnCount - 1);
        CellRange2 range = new CellRange2();
        range.glw = firstRow;
        range.gly = firstColumn;
        range.glx = firstRow + rowCount - 1;
        range.glz = firstColumn + columnCount - 1;
        if (checkOverlap)
        {
            for (int index = 0; index < base.InnerList.Count; index++)
            {
                CellRange2 existing = (CellRange2) base.InnerList[index];
                object overlap = RectangleMath.Intersect(range,existing);
                if (overlap != null)
                {
                    CellRange2 intersection = (CellRange2) overlap;
                    if (intersection.glw == existing.glw && intersection.gly == existing.gly && intersection.glx == existing.glx && intersection.glz == existing.glz)
                    {
                        base.InnerList.RemoveAt(index--);
                    }
                    else if (expandOverlap)
                    {
                        if (range.glw > existing.glw)
                        {
                            range.glw = existing.glw;
                        }
                        if (range.gly > existing.gly)
                        {
                            range.gly = existing.gly;
                        }
                        if (range.glz < existing.glz)
                        {
                            range.glz = existing.glz;
                        }
                        if (range.glx < existing.glx)
                        {
                            range.glx = existing.glx;
                        }
                        base.InnerList.RemoveAt(index--);
                    }
                    else
                    {
                        System.Text.StringBuilder message = new System.Text.StringBuilder(StringTable2.fmp(1901520989));
                        message.Append(DateConverter.ewy(range.glw,range.gly));
                        message.Append(':');
                        message.Append(DateConverter.ewy(range.glx,range.glz));
                        message.Append(StringTable2.fmp(1901521011));
                        message.Append(DateConverter.ewy(existing.glw,existing.gly));
                        message.Append(':');
                        message.Append(DateConverter.ewy(existing.glx,existing.glz));
                        message.Append(StringTable2.fmp(1901520899));
                        throw new ProcessingException(ErrorCode.azv, message.ToString());
                    }
                }
            }
        }
        bool copied = false;
        // The value move still walks the requested block from firstRow and firstColumn, not any
        // bounds grown above.
        for (int row = firstRow; row < firstRow + rowCount; row++)
        {
            SheetRow sheetRow = sheet.GetCells().cad(row,true,false);
            if (sheetRow != null)
            {
                for (int column = firstColumn; column < firstColumn + columnCount; column++)
                {
                    Cell cell = sheetRow.FindCell(column);
                    if (cell != null && cell.GetValueType() != CellValueType.azl)
                    {
                        if (!copied)
                        {
                            // Unlike AddMergedRange, this compares positions rather than cell
                            // objects, and it fetches the top-left cell only when a copy is
                            // needed.
                            if (row != firstRow || column != firstColumn)
                            {
                                Cell target = sheet.GetCellIncluding(firstRow,firstColumn,false);
                                switch (cell.GetValueType())
                                {
                                    case CellValueType.azi:
                                        target.SetNumber(cell.GetDouble());
                                        break;
                                    case CellValueType.azh:
                                        target.SetInt(cell.GetInt());
                                        break;
                                    case CellValueType.azk:
                                        if (cell.IsShared())
                                        {
                                            target.ShareFormula(cell,null);
                                        }
                                        else
                                        {
                                            target.SetStringValue(cell.GetText());
                                        }
                                        break;
                                }
                                target.SetChainIndex(cell.ResolveSheetIndex());
                            }
                            copied = true;
                        }
                        if (row != firstRow || column != firstColumn)
                        {
                            cell.SetStringValue(null);
                        }
                    }
                }
            }
        }
        base.InnerList.Add(range);
    }

    internal System.Collections.ArrayList ToArrayList()
    {
        // Returns a new ArrayList holding the same elements, so adding to or reordering it does
        // not change this collection.
        System.Collections.ArrayList list = new System.Collections.ArrayList();
        list.AddRange(base.InnerList);
        return list;
    }

    internal void ClampToLimits()
    {
        // Walks backwards so that RemoveAt does not shift entries that have not been visited yet.
        for (int index = base.InnerList.Count - 1; index >= 0; index--)
        {
            CellRange2 range = (CellRange2) base.InnerList[index];
            // The limits are row 65535 and column 255. Rows 65000 to 70000 with columns 10 to 300
            // become rows 65000 to 65535 and columns 10 to 255, while a rectangle starting past
            // either limit is removed.
            if (range.glw > 65535 || range.gly > 255)
            {
                base.InnerList.RemoveAt(index);
            }
            else if (range.glx > 65535)
            {
                range.glx = 65535;
                if (range.glz > 255)
                {
                    range.glz = 255;
                }
                // The adjusted range is stored back in its slot.
                base.InnerList[index] = range;
            }
            else if (range.glz > 255)
            {
                range.glz = 255;
                base.InnerList[index] = range;
            }
        }
    }
}
