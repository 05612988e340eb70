/*
 * Collects cells and rectangles into two stores: mCols and mRowsOfCols keep isolated cells as
 * sorted row lists per column, and mAreas keeps CellArea rectangles, which InnerAdd inserts by
 * start row. Add(row, col) puts a cell into its column list unless an area already covers it. When
 * the cell completes a vertical or horizontal line of at least five cells, Add replaces them with
 * a one-column or one-row area instead. While no cells are stored, Add also stretches a one-column
 * area the cell touches from above or below. Add(CellArea) first strips covered cells from the
 * lists, and every area passes through InnerAdd, which drops contained areas and joins touching
 * ones. Contains, ContainsRow, ContainsColumn, Intersect and GetBound read both stores, and
 * GetAreas first folds shorter runs of cells into areas before returning areas followed by the
 * remaining cells as 1x1 areas.
 */
namespace Aspose.Cells.CellsSs
{
    /// <summary>
    /// The class helps to collect cell areas.
    /// </summary>
    public class CellAreaCollector
    {
        /// <summary>
        /// Starting length of every backing array: four columns, four areas, or a row list holding
        /// one count slot plus three rows; each array doubles when it fills.
        /// </summary>
        private const int INIT_CAPACITY = 1 << 2;
        /// <summary>
        /// Run threshold for Add: a merge happens when at least four stored cells line up with the
        /// new one, so the smallest area Add builds from single cells has five cells.
        /// </summary>
        private const int LIMIT_NOUNION = 1 << 2;

        /// <summary>
        /// Number of used slots in mCols and mRowsOfCols; slots at and beyond this count may still
        /// hold old entries and get reused.
        /// </summary>
        private int mColCount;
        /// <summary>
        /// Distinct columns that hold single cells, kept sorted ascending so BinarySearch over the
        /// first mColCount entries finds them; every index is cast to short when stored or
        /// searched.
        /// </summary>
        private short[] mCols;
        /// <summary>
        /// Parallel to mCols: element 0 of each array is the count n of stored rows in that column,
        /// and elements 1..n are those rows ascending, so every search passes start index 1 and
        /// length rows[0]; an array of length L holds at most L-1 rows.
        /// </summary>
        private int[][] mRowsOfCols;

        /// <summary>
        /// Number of used slots in mAreas.
        /// </summary>
        private int mAreaCount;
        /// <summary>
        /// Rectangles; InnerAdd inserts a new one before the first area with a greater StartRow,
        /// and the scans that stop once an area starts past a row depend on that order.
        /// </summary>
        private CellArea[] mAreas;

        /// <summary>
        /// Set by Add when it inserts a cell into a row list or opens a further column list, and
        /// cleared by GetAreas after it has folded stored cells into areas.
        /// </summary>
        private bool mCheckCellUnion;

        /// <summary>
        /// Determines whether cell at specified address is contained in area.
        /// </summary>
        /// <param name="row">The zero based row number of specified cell.</param>
        /// <param name="col">The zero based column number of specified cell.</param>
        /// <returns>True if contained.</returns>
        public bool Contains(int row, int col)
        {
            // Single cells first: binary search for the column, then a binary search for the row
            // within elements 1..rows[0] of that column's list.
            if (mColCount > 0)
            {
                int pos = System.Array.BinarySearch(mCols, 0, mColCount, (short)col);
                if (pos > -1)
                {
                    int[] rows = mRowsOfCols[pos];
                    if (System.Array.BinarySearch(rows, 1, rows[0], row) > -1)
                    {
                        return true;
                    }
                }
            }
            if (mAreaCount > 0)
            {
                for (int i = 0; i < mAreaCount; i++)
                {
                    CellArea ca = mAreas[i];
                    // An area starting past the row ends the scan, since later areas are expected
                    // to start at the same row or further down.
                    if (ca.StartRow > row)
                    {
                        return false;
                    }
                    if (ca.EndRow >= row)
                    {
                        if (ca.StartColumn <= col && ca.EndColumn >= col)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether area contains specified row. 
        /// </summary>
        /// <param name="row">The zero based row number of specified row.</param>
        /// <returns>True if contained.</returns>
        public bool ContainsRow(int row)
        {
            if (mColCount > 0)
            {
                // The row can sit in any column, so each stored column list gets its own binary
                // search.
                for (int i = 0; i < mColCount; i++)
                {
                    int[] rows = mRowsOfCols[i];
                    if (System.Array.BinarySearch(rows, 1, rows[0], row) > -1)
                    {
                        return true;
                    }
                }
            }
            if (mAreaCount > 0)
            {
                for (int i = 0; i < mAreaCount; i++)
                {
                    CellArea ca = mAreas[i];
                    // Same early stop as in Contains; otherwise the first area whose row range
                    // reaches the row answers true, whatever its columns.
                    if (ca.StartRow > row)
                    {
                        return false;
                    }
                    if (ca.EndRow >= row)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether area contains specified column.
        /// </summary>
        /// <param name="col">The zero based column number of specified column.</param>
        /// <returns>True if contained.</returns>
        public bool ContainsColumn(int col)
        {
            if (mColCount > 0)
            {
                int pos = System.Array.BinarySearch(mCols, 0, mColCount, (short)col);
                if (pos > -1)
                {
                    return true;
                }
            }
            if (mAreaCount > 0)
            {
                for (int i = 0; i < mAreaCount; i++)
                {
                    // Areas are not ordered by column, so each one is tested and there is no early
                    // exit.
                    CellArea ca = mAreas[i];
                    if (ca.ContainsColumn(col))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a cell area to area.
        /// </summary>
        /// <param name="row">The zero based row number  of a cell to add.</param>
        /// <param name="col">The zero based column number of a cell to add.</param>
        /// <returns>True if added.</returns>
        public bool Add(int row, int col)
        {
            // No single cells yet: first try to grow a one-column area that sits directly above or
            // below the cell, and only when none fits store the cell as the first column list.
            if (mColCount < 1)
            {
                if (mAreaCount > 0)
                {
                    bool addToArea = true;
                    CellArea rel = CellArea.Empty;
                    for (int i = 0; i < mAreaCount; i++)
                    {
                        CellArea ca = mAreas[i];
                        // An area starting below the cell helps only if it begins at row+1 in this
                        // same single column; the scan goes on past such a match and breaks at the
                        // next area that starts below the cell.
                        if (ca.StartRow > row)
                        {
                            if (addToArea)
                            {
                                if (ca.StartRow == row + 1 && ca.IsSingleColumn && ca.StartColumn == col)
                                {
                                    addToArea = false;
                                    rel = CellArea.CreateCellArea(row, col, ca.EndRow, col);
                                    continue;
                                }
                            }
                            break;
                        }
                        // The cell already lies in a stored area, so nothing changes and false is
                        // returned.
                        if (ca.EndRow >= row && ca.StartColumn <= col && ca.EndColumn >= col)
                        {
                            return false;
                        }
                        if (addToArea)
                        {
                            // An area ending at row-1 in this single column is extended down to
                            // the cell, e.g. rows 5..8 in column 2 plus cell (9, 2) gives rows
                            // 5..9; only the first neighbour found is used because addToArea turns
                            // false.
                            if (ca.EndRow == row - 1 && ca.IsSingleColumn && ca.StartColumn == col)
                            {
                                addToArea = false;
                                rel = CellArea.CreateCellArea(ca.StartRow, col, row, col);
                            }
                        }
                    }
                    if (!addToArea)
                    {
                        // rel contains the neighbouring area, so InnerAdd's containment check
                        // replaces that area with rel rather than keeping both.
                        return InnerAdd(rel);
                    }
                }
                // Arrays are created on first use; the row array left in slot 0 by an earlier list
                // is reused if present.
                if (mCols == null)
                {
                    mCols = new short[INIT_CAPACITY];
                    mRowsOfCols = new int[mCols.Length][];
                }
                mColCount = 1;
                mCols[0] = (short)col;
                int[] rows = mRowsOfCols[0];
                if (rows == null)
                {
                    rows = new int[INIT_CAPACITY];
                    mRowsOfCols[0] = rows;
                }
                rows[0] = 1;
                rows[1] = row;
                return true;
            }
            // The column already has cells: search its list for the row, and if the row is there
            // the cell is a duplicate.
            int pos = System.Array.BinarySearch(mCols, 0, mColCount, (short)col);
            if (pos > -1)
            {
                //this column is existed.
                int[] rows = mRowsOfCols[pos];
                int ec = rows[0];
                int rp = System.Array.BinarySearch(rows, 1, ec, row);
                if (rp > -1)
                { //row is existed
                    return false;
                }
                // Turn BinarySearch's complement result into the insertion index rp, which lies in
                // 1..ec+1.
                rp = -rp - 1;
                // startRow walks back from rp-1 over rows row-1, row-2, ... and ends on the first
                // index of that run, or stays rp when the row before rp is not row-1.
                int startRow = rp;
                if (rp > 1)
                {
                    //try to extend up to find consistence rows
                    int nextRow = row - 1;
                    startRow--;
                    if (rows[startRow] == nextRow)
                    {
                        startRow--;
                        for (; startRow > 0; startRow--)
                        {
                            nextRow--;
                            if (rows[startRow] != nextRow)
                            {
                                break;
                            }
                        }
                    }
                    startRow++;
                }
                // endRow walks forward from rp over rows row+1, row+2, ... and ends one past that
                // run, or stays rp when none follows; [startRow, endRow) are the stored rows that
                // form one vertical run with the new cell.
                int endRow = rp;
                if (rp <= ec)
                {
                    if (rows[endRow] == row + 1)
                    {
                        int nextRow = row + 1;
                        endRow++;
                        for (; endRow <= ec; endRow++)
                        {
                            nextRow++;
                            if (rows[endRow] != nextRow)
                            {
                                break;
                            }
                        }
                    }
                }
                // Example: rows 3,4,5,7 stored and row 6 added gives rp=4, startRow=1, endRow=5,
                // so an area of rows 3..7 is made; its bottom is the new row itself when no run
                // follows it (endRow == rp). RemoveRows then drops [startRow, endRow), here the
                // whole column.
                if (endRow - startRow >= LIMIT_NOUNION)
                {
                    //consistence rows is enough to make a new area.
                    CellArea runArea = CellArea.CreateCellArea(
                        rows[startRow],
                        col,
                        endRow == rp ? row : rows[endRow - 1],
                        col);
                    RemoveRows(pos, startRow, endRow);
                    return InnerAdd(runArea);
                }
                // With at least five columns stored, look for the same row in directly
                // neighbouring columns to make a one-row area instead.
                if (mColCount >= LIMIT_NOUNION + 1)
                {
                    //try to gather consider columns to make new area
                    Aspose.Cells.Collections.IntArrayList pos2 = null;
                    // pos2 collects, for each consecutive neighbour column holding this row, the
                    // row's list index there: left neighbours first, nearest outward, then right
                    // ones, nearest outward. startRow is reused here as the number of left
                    // neighbours.
                    if (pos > 0)
                    {
                        if (this.mCols[pos - 1] == col - 1)
                        {
                            pos2 = new Aspose.Cells.Collections.IntArrayList(INIT_CAPACITY);
                            this.GatherColStart(pos - 1, (short)(col - 1), row, pos2);
                            startRow = pos2.Count;
                        }
                    }
                    if (pos < mColCount - 1)
                    {
                        if (mCols[pos + 1] == col + 1)
                        {
                            if (pos2 == null)
                            {
                                pos2 = new Aspose.Cells.Collections.IntArrayList(INIT_CAPACITY);
                                startRow = 0;
                            }
                            GatherColEnd(pos + 1, (short)(col + 1), row, pos2);
                        }
                    }
                    if (pos2 != null && pos2.Count >= LIMIT_NOUNION)
                    {
                        // Area spans col-startRow..col+(pos2.Count-startRow) on this row, e.g. two
                        // neighbours on each side gives startRow=2, Count=4 and columns
                        // col-2..col+2.
                        CellArea ca = CellArea.CreateCellArea(row, col - startRow, row, col + pos2.Count - startRow);
                        // p is the compaction write index: a neighbour whose only row is this one
                        // leaves a hole, and from then on every kept column is copied down to p.
                        int p = -1;
                        if (startRow > 0)
                        {
                            //fore part
                            endRow = pos - startRow;
                            // Left neighbours are columns pos-startRow..pos-1; column endRow's
                            // entry is pos2[pos-endRow-1] because pos2 lists them nearest first.
                            for (; endRow < pos; endRow++)
                            {
                                if (mRowsOfCols[endRow][0] == 1)
                                {
                                    if (p < 0)
                                    {
                                        p = endRow;
                                    }
                                    continue;
                                }
                                RemoveRow(endRow, pos2[pos - endRow - 1]);
                                if (p > -1)
                                {
                                    mCols[p] = mCols[endRow];
                                    mRowsOfCols[p] = mRowsOfCols[endRow];
                                    p++;
                                }
                            }
                            // Here endRow equals pos, so the current column, which keeps its other
                            // rows, moves down into the compacted range too.
                            if (p > -1)
                            {
                                mCols[p] = mCols[endRow];
                                mRowsOfCols[p] = mRowsOfCols[endRow];
                                p++;
                            }
                        }
                        // Right neighbours are columns pos+1..pos+(pos2.Count-startRow), and
                        // startRow now serves as the running index into the right half of pos2.
                        if (startRow < pos2.Count)
                        {
                            //back part.
                            endRow = pos + pos2.Count - startRow;
                            for (int j = pos + 1; j <= endRow; j++)
                            {
                                if (mRowsOfCols[j][0] == 1)
                                {
                                    if (p < 0)
                                    {
                                        p = j;
                                    }
                                }
                                else
                                {
                                    RemoveRow(j, pos2[startRow]);
                                    if (p > -1)
                                    {
                                        mCols[p] = mCols[j];
                                        mRowsOfCols[p] = mRowsOfCols[j];
                                        p++;
                                    }
                                }
                                startRow++;
                            }
                        }
                        if (p > -1)
                        {
                            // endRow is the last gathered column, so the tail copy starts one past
                            // it and mColCount becomes the compacted length.
                            endRow++;
                            if (endRow < mColCount)
                            {
                                for (; endRow < mColCount; endRow++)
                                {
                                    mCols[p] = mCols[endRow];
                                    mRowsOfCols[p] = mRowsOfCols[endRow];
                                    p++;
                                }
                            }
                            mColCount = p;
                        }
                        // The cell is not written to its own column list, because the new area
                        // covers it.
                        return InnerAdd(ca);
                    }
                }
                // Before storing the cell, check that no stored area already covers it.
                if (mAreaCount > 0)
                {
                    //check if row,col is in exist areas.
                    for (int i = 0; i < mAreaCount; i++)
                    {
                        CellArea ca = mAreas[i];
                        if (ca.StartRow > row)
                        {
                            break;
                        }
                        if (ca.EndRow >= row && ca.StartColumn <= col && ca.EndColumn >= col)
                        {
                            return false;
                        }
                    }
                }
                //to add the new row.
                ec++;
                // The count is written before any copy, so when the list grows the copy of
                // elements 0..rp-1 carries the new count along.
                rows[0] = ec;
                // A list of length L holds at most L-1 rows, so a count equal to the length forces
                // doubling; in both branches the old rows from rp onward shift up one slot to free
                // index rp.
                if (ec == rows.Length)
                {
                    int[] newRows = new int[rows.Length << 1];
                    System.Array.Copy(rows, 0, newRows, 0, rp);
                    if (rp < ec)
                    {
                        System.Array.Copy(rows, rp, newRows, rp + 1, ec - rp);
                    }
                    rows = newRows;
                    mRowsOfCols[pos] = rows;
                }
                else if (rp < ec)
                {
                    System.Array.Copy(rows, rp, rows, rp + 1, ec - rp);
                }
                rows[rp] = row;
                // Runs shorter than LIMIT_NOUNION stay as cells here, and the flag lets GetAreas
                // merge them later.
                mCheckCellUnion = true;
                return true;
            }
            // Column not stored yet: pos becomes the index where it must be inserted to keep mCols
            // sorted.
            pos = -pos - 1;//get insert position of new column;
            // With at least four columns stored, the new column may complete a one-row area; the
            // right neighbour is mCols[pos] itself because the new column is not inserted yet.
            if (mColCount >= LIMIT_NOUNION)
            {
                //check if gather the new column to make an area.
                Aspose.Cells.Collections.IntArrayList lst = null;
                int p = 0;
                if (pos > 0)
                {
                    if (mCols[pos - 1] == col - 1)
                    {
                        lst = new Aspose.Cells.Collections.IntArrayList(INIT_CAPACITY);
                        GatherColStart(pos - 1, (short)(col - 1), row, lst);
                        p = lst.Count;
                    }
                }
                if (pos < mColCount)
                {
                    if (mCols[pos] == col + 1)
                    {
                        if (lst == null)
                        {
                            lst = new Aspose.Cells.Collections.IntArrayList(INIT_CAPACITY);
                            p = 0;
                        }
                        GatherColEnd(pos, (short)(col + 1), row, lst);
                    }
                }
                // lst holds left neighbours' row indexes nearest first, then right ones, and p
                // counts the left ones, so the area spans col-p..col+lst.Count-p on this row.
                if (lst != null && lst.Count >= LIMIT_NOUNION)
                {
                    CellArea ca = CellArea.CreateCellArea(row, col - p, row, col + lst.Count - p);
                    // h is the compaction write index, as p is in the branch above, and j ends as
                    // the first column past the gathered range so the tail copy starts there.
                    int h = -1;
                    int j = pos;
                    if (p > 0)
                    {
                        //fore part
                        j = pos - p;
                        for (; j < pos; j++)
                        {
                            int[] rs1 = mRowsOfCols[j];
                            if (rs1[0] == 1)
                            {
                                if (h < 0)
                                {
                                    h = j;
                                }
                                continue;
                            }
                            RemoveRow(j, lst[pos - j - 1]);
                            if (h > -1)
                            {
                                mCols[h] = mCols[j];
                                mRowsOfCols[h] = rs1;
                                h++;
                            }
                        }
                    }
                    // Right neighbours occupy pos..pos+(lst.Count-p)-1 because the new column was
                    // never inserted, and p now steps through the right half of lst.
                    if (p < lst.Count)
                    {
                        //back part
                        j = pos + lst.Count - p;
                        for (int k = pos; k < j; k++)
                        {
                            int[] rs2 = mRowsOfCols[k];
                            if (rs2[0] == 1)
                            {
                                if (h < 0)
                                {
                                    h = k;
                                }
                            }
                            else
                            {
                                RemoveRow(k, lst[p]);
                                if (h > -1)
                                {
                                    mCols[h] = mCols[k];
                                    mRowsOfCols[h] = rs2;
                                    h++;
                                }
                            }
                            p++;
                        }
                    }
                    // Copy the columns after the gathered range over the holes and shrink
                    // mColCount to the compacted length.
                    if (h > -1)
                    {
                        if (j < mColCount)
                        {
                            for (; j < mColCount; j++)
                            {
                                mCols[h] = mCols[j];
                                mRowsOfCols[h] = mRowsOfCols[j];
                                h++;
                            }
                        }
                        mColCount = h;
                    }
                    return InnerAdd(ca);
                }
            }
            // Reject the cell if a stored area already covers it.
            if (mAreaCount > 0)
            {
                //check if row,col is in exist areas.
                for (int i = 0; i < mAreaCount; i++)
                {
                    CellArea ca = mAreas[i];
                    if (ca.StartRow > row)
                    {
                        break;
                    }
                    if (ca.EndRow >= row && ca.StartColumn <= col && ca.EndColumn >= col)
                    {
                        return false;
                    }
                }
            }
            //just add the point to a new column array.
            if (mColCount == mCols.Length)
            {
                // Both parallel arrays double together, and the copy leaves slot pos empty so the
                // new column can be written there.
                short[] newCols = new short[mCols.Length << 1];
                int[][] newRowss = new int[newCols.Length][];
                if (pos > 0)
                {
                    System.Array.Copy(mCols, 0, newCols, 0, pos);
                    System.Array.Copy(mRowsOfCols, 0, newRowss, 0, pos);
                    if (pos < mColCount)
                    {
                        System.Array.Copy(mCols, pos, newCols, pos + 1, mColCount - pos);
                        System.Array.Copy(mRowsOfCols, pos, newRowss, pos + 1, mColCount - pos);
                    }
                }
                else
                {
                    System.Array.Copy(mCols, 0, newCols, 1, mColCount);
                    System.Array.Copy(mRowsOfCols, 0, newRowss, 1, mColCount);
                }

                mCols = newCols;
                mRowsOfCols = newRowss;
            }
            else if (pos < mColCount)
            {
                // Enough room: shift columns from pos upward by one in both arrays to free slot
                // pos.
                System.Array.Copy(mCols, pos, mCols, pos + 1, mColCount - pos);
                System.Array.Copy(mRowsOfCols, pos, mRowsOfCols, pos + 1, mColCount - pos);
            }
            mColCount++;
            mCols[pos] = (short)col;
            // Each new column gets its own row list of INIT_CAPACITY holding count 1 and the row.
            int[] colRows = new int[INIT_CAPACITY];
            mRowsOfCols[pos] = colRows;
            colRows[0] = 1;
            colRows[1] = row;

            mCheckCellUnion = true;

            return true;
        }

        //remove the cels from row pos start to end pos.
        private void RemoveRows(int colPos, int startRowPos, int endRowPos)
        {
            // Removes list entries at indexes startRowPos up to but excluding endRowPos. When that
            // range reaches past the last row the list is cut short, or the whole column is
            // removed if the range began at index 1.
            int[] rows = mRowsOfCols[colPos];
            int ec = rows[0];
            if (endRowPos > ec)
            {
                if (startRowPos == 1)
                {
                    //remove this col.
                    mColCount--;
                    // Removing the column shifts later columns and their lists down one slot.
                    if (colPos < mColCount)
                    {
                        System.Array.Copy(mCols, colPos + 1, mCols, colPos, mColCount - colPos);
                        System.Array.Copy(mRowsOfCols, colPos + 1, mRowsOfCols, colPos, mColCount - colPos);
                    }
                }
                else
                {
                    rows[0] = startRowPos - 1;
                }
                return;
            }
            // Example: count 6 and range [2,4) give ec=2, copy rows[4..6] to rows[2..4], and set
            // the count to 2+2=4; an empty range copies onto itself and leaves the count
            // unchanged.
            ec -= endRowPos;
            System.Array.Copy(rows, endRowPos, rows, startRowPos, ec + 1);
            ec += startRowPos;
            rows[0] = ec;
        }

        //remove the cell at row pos
        private void RemoveRow(int colPos, int rowPos)
        {
            // Removes the entry at rowPos by shifting later rows down; a list left with no rows
            // stays in place, so the callers here test for one-row columns first and drop those
            // columns themselves.
            int[] rows = mRowsOfCols[colPos];
            if (rowPos < rows[0])
            {
                System.Array.Copy(rows, rowPos + 1, rows, rowPos, rows[0] - rowPos);
            }
            rows[0]--;
        }

        //try to get consider columns start with startcol to startPos
        //until reaching the not consider column or not consider row.
        //to store row pos in list.
        private void GatherColStart(int colPos, short col, int row, Aspose.Cells.Collections.IntArrayList list)
        {
            // Walks left while each column equals the expected index, one less per step, and still
            // holds the row, appending the row's list index; it stops at the first column gap or
            // the first column without the row, so the list ends up nearest neighbour first.
            for (; colPos > -1; colPos--)
            {
                //not consider column.
                if (mCols[colPos] != col)
                {
                    return;
                }
                int[] rows = mRowsOfCols[colPos];
                //add row pos to list.
                int rp = System.Array.BinarySearch(rows, 1, rows[0], row);
                if (rp < 0)
                {
                    return;
                }
                list.Add(rp);
                col--;
            }
        }

        //try to get consider columns start with startcol to startPos
        //until reaching the not consider column or not consider row.
        //to store row pos in list.
        private void GatherColEnd(int colPos, short col, int row, Aspose.Cells.Collections.IntArrayList list)
        {
            // Mirror of GatherColStart, walking right with the expected index one greater per
            // step.
            for (; colPos < mColCount; colPos++)
            {
                //not consider column.
                if (mCols[colPos] != col)
                {
                    return;
                }
                int[] rows = mRowsOfCols[colPos];
                //add row pos to list.
                int rp = System.Array.BinarySearch(rows, 1, rows[0], row);
                if (rp < 0)
                {
                    return;
                }
                list.Add(rp);
                col++;
            }
        }

        /// <summary>
        /// Gets all intersected area with given cell area.
        /// </summary>
        /// <param name="ca">The given cell area.</param>
        /// <returns>Result intersected areas, return null if none.</returns>
        public CellArea[] Intersect(CellArea ca)
        {
            // A 1x1 query is answered by Contains alone.
            if (ca.IsSingle)
            {
                CellArea[] cas = { ca };
                return Contains(ca.StartRow, ca.StartColumn) ? cas : null;
            }

            // list is created at the first overlap; caCount is the query's cell count and rc the
            // running total of cells found, and once rc reaches caCount the query itself is
            // returned as the only result.
            System.Collections.ArrayList list = null;
            int caCount = -1;
            int rc = 0;

            if (mAreaCount > 0)
            {
                for (int i = 0; i < mAreaCount; i++)
                {
                    CellArea ca2 = mAreas[i];
                    if (ca2.StartRow > ca.EndRow)
                    {
                        // Areas later in the array start further down, so none after this one can
                        // reach the query.
                        break;
                    }
                    if (ca2.EndRow < ca.StartRow || ca2.StartColumn > ca.EndColumn || ca2.EndColumn < ca.StartColumn)
                    {
                        continue;
                    }
                    if (caCount < 0)
                    {
                        list = new System.Collections.ArrayList(INIT_CAPACITY);
                        caCount = ca.Count;
                    }
                    CellArea ca3 = CellArea.CreateCellArea(
                        System.Math.Max(ca.StartRow, ca2.StartRow),
                        System.Math.Max(ca.StartColumn, ca2.StartColumn),
                        System.Math.Min(ca.EndRow, ca2.EndRow),
                        System.Math.Min(ca.EndColumn, ca2.EndColumn));
                    // Example: query rows 0..1 by columns 0..1 (4 cells) against a stored area
                    // rows 0..5 in column 0 overlaps in 2 cells, so rc becomes 2.
                    rc += ca3.Count;
                    if (rc == caCount)
                    {
                        CellArea[] rcas1 = { ca };
                        return rcas1;
                    }
                    list.Add(ca3);
                }
            }
            if (mColCount > 0)
            {
                //check if exist cells in ca
                int startCol = System.Array.BinarySearch(mCols, 0, mColCount, (short)ca.StartColumn);
                if (startCol < 0)
                {
                    startCol = -startCol - 1;
                }
                if (startCol < mColCount && mCols[startCol] <= ca.EndColumn)
                {
                    // b is the list index where pieces from the current block of consecutive
                    // columns begin, or -1 when no block is open; only pieces from b onward are
                    // compared in the side-by-side check below.
                    int b = -1; //valid block
                    while (startCol < mColCount && mCols[startCol] <= ca.EndColumn)
                    {
                        if (b > 0)
                        {
                            if (mCols[startCol] - 1 != mCols[startCol - 1])
                            {
                                b = -1;
                            }
                        }

                        int[] rs1 = mRowsOfCols[startCol];
                        int c1 = rs1[0];
                        // r1 is the first list index with a row at or after StartRow; if it is
                        // past the count or that row lies beyond EndRow, the column adds nothing
                        // and closes any open block.
                        int r1 = System.Array.BinarySearch(rs1, 1, c1, ca.StartRow);
                        if (r1 < 0)
                        {
                            r1 = -r1 - 1;
                        }
                        if (r1 > c1 || rs1[r1] > ca.EndRow)
                        {
                            b = -1;
                            startCol++;
                            continue;
                        }
                        if (caCount < 0)
                        {
                            list = new System.Collections.ArrayList(INIT_CAPACITY);
                            caCount = ca.Count;
                            b = 0;
                        }
                        else if (b < 0)
                        {
                            b = list.Count;
                        }
                        // Each maximal run of consecutive rows inside the query becomes a
                        // one-column piece; c2 is decremented so it names the column to the left
                        // when earlier pieces are compared.
                        int c2 = mCols[startCol];
                        int r2 = rs1[r1];
                        CellArea ca3 = CellArea.CreateCellArea(r2, c2, r2, c2);
                        c2--;

                        r1++;
                        // Extend the run while the next stored row is r2+1 and r2 is below EndRow;
                        // at a gap the run closes at r2 and a new run starts at the gap's row.
                        while (r1 <= c1 && r2 < ca.EndRow)
                        {
                            r2++;
                            if (rs1[r1] != r2)
                            {
                                r2--;
                                ca3.EndRow = r2;
                                bool ext = true;
                                // The run is appended only if no earlier piece in the block has
                                // the same StartRow and EndRow and ends in the column to the left;
                                // its height is counted in rc either way.
                                if (b < list.Count)
                                {
                                    for (int i = list.Count - 1; i >= b; i--)
                                    {
                                        CellArea ca2 = (CellArea)list[i];
                                        if (ca2.EndRow == r2 && ca2.StartRow == ca3.StartRow && ca2.EndColumn == c2)
                                        {
                                            //union this area with previous one.
                                            ca2.EndColumn++;
                                            ext = false;
                                            break;
                                        }
                                    }
                                }
                                if (ext)
                                {
                                    list.Add(ca3);
                                }

                                rc += ca3.Height;
                                if (rc == caCount)
                                {
                                    CellArea[] rcas2 = { ca };
                                    return rcas2;
                                }

                                // The new run may start beyond EndRow, e.g. rows 2,3,9 with query
                                // rows 0..5: run 2..3 closes, r2 becomes 9, the loop stops, and
                                // the check below skips row 9.
                                r2 = rs1[r1];
                                ca3 = CellArea.CreateCellArea(r2, c2 + 1, r2, c2 + 1);
                            }
                            r1++;

                        }
                        // Close the last run only if it still starts inside the query.
                        if (r2 <= ca.EndRow)
                        {
                            ca3.EndRow = r2;
                            bool ext = true;
                            if (b < list.Count)
                            {
                                for (int i = list.Count - 1; i >= b; i--)
                                {
                                    CellArea ca2 = (CellArea)list[i];
                                    if (ca2.EndRow == r2 && ca2.StartRow == ca3.StartRow && ca2.EndColumn == c2)
                                    {
                                        //union this area with previous one.
                                        ca2.EndColumn++;
                                        ext = false;
                                        break;
                                    }
                                }
                            }
                            if (ext)
                            {
                                list.Add(ca3);
                            }
                            rc += ca3.Height;
                            if (rc == caCount)
                            {
                                CellArea[] rcas3 = { ca };
                                return rcas3;
                            }
                        }
                        startCol++;
                    }
                }
            }
            // Nothing overlapped, so the result is null.
            if (rc < 1 || list == null)
            {
                return null;
            }

            CellArea[] rcs = new CellArea[list.Count];
            for (int i = 0; i < rcs.Length; i++)
            {
                rcs[i] = (CellArea)list[i];
            }
            return rcs;
        }

        private bool InSingle(CellArea ca)
        {
            int colPos = System.Array.BinarySearch(mCols, 0, mColCount, (short)ca.StartColumn);
            if (colPos < 0)
            { //not in singles
                return false;
            }
            if (ca.IsSingleColumn)
            {
                int[] rows = mRowsOfCols[colPos];
                colPos = System.Array.BinarySearch(rows, 1, rows[0], ca.StartRow);
                if (colPos < 0)
                {
                    return false;// not in singles
                }
                colPos += ca.Height;
                colPos--;
                return colPos <= rows[0] && rows[colPos] == ca.EndRow;
            }
            //try to find the consider columns
            int endPos = colPos + ca.Width - 1;
            if (endPos >= mColCount
                || mCols[endPos] != ca.EndColumn)
            {
                return false; // not in singles
            }

            int endRows = ca.Height - 1;
            while (colPos <= endPos)
            {
                int[] rows = mRowsOfCols[colPos];
                int p = System.Array.BinarySearch(rows, 1, rows[0], ca.StartRow);
                if (p < 0)
                {
                    return false; // not in singles
                }
                if (endRows > 0)
                {
                    p += endRows;
                    if (p > rows[0] || rows[p] != ca.EndRow)
                    {
                        return false; // not in singles
                    }
                }
                colPos++;
            }
            return true;
        }

        /// <summary>
        /// Adds a cell area to area.
        /// </summary>
        /// <param name="ca">The zero based cell area.</param>
        /// <returns>True if added.</returns>
        public bool Add(CellArea ca)
        {
            // A 1x1 area takes the single-cell path so it can join neighbouring cells.
            if (ca.IsSingle)
            {
                return Add(ca.StartRow, ca.StartColumn);
            }
            // Cells the area covers are removed from the column lists first, so no cell is held
            // both as a list entry and inside this area.
            if (mColCount > 0)
            {
                RemoveFromSingle(ca);
            }

            // InnerAdd returns false when a stored area already contains ca.
            return InnerAdd(ca);
        }

        //remove cells in area from singles
        private void RemoveFromSingle(CellArea ca)
        {
            // Quick exit when the area's column span misses the stored columns, using the first
            // and last entries of the sorted mCols; the caller ensures mColCount is positive.
            if (mCols[0] > ca.EndColumn || mCols[mColCount - 1] < ca.StartColumn)
            {
                return; // no conflict columns
            }
            int colPos = System.Array.BinarySearch(mCols, 0, mColCount, (short)ca.StartColumn);
            if (ca.IsSingleColumn)
            {
                if (colPos < 0)
                {
                    return; // no conflict with singles.
                }
                int[] rows = mRowsOfCols[colPos];
                // A column with one row is removed outright when the area contains that row.
                if (rows[0] == 1)
                {
                    if (ca.ContainsRow(rows[1]))
                    {
                        mColCount--;
                        System.Array.Copy(mCols, colPos + 1, mCols, colPos, mColCount - colPos);
                        System.Array.Copy(mRowsOfCols, colPos + 1, mRowsOfCols, colPos, mColCount - colPos);
                    }
                    return;
                }
                // A list lying wholly above or below the area's rows is untouched.
                if (rows[1] > ca.EndRow || rows[rows[0]] < ca.StartRow)
                {
                    return; // no conflict with singles
                }
                // p becomes the first list index at or after StartRow, and e, searched from p, the
                // index just past the last row at or before EndRow; RemoveRows deletes [p, e).
                // Example: rows 1,10 and area rows 5..6 pass the check above yet give p=e=2, so
                // nothing is removed.
                int p = System.Array.BinarySearch(rows, 1, rows[0], ca.StartRow);
                int e;
                if (p < 0)
                {
                    p = -p - 1;
                    e = System.Array.BinarySearch(rows, p, rows[0] - p + 1, ca.EndRow);
                }
                else
                {
                    e = System.Array.BinarySearch(rows, p + 1, rows[0] - p, ca.EndRow);
                }
                if (e < 0)
                {
                    e = -e - 1;
                }
                else
                {
                    e++;
                }
                RemoveRows(colPos, p, e);
                return;
            }
            if (colPos < 0)
            {
                colPos = -colPos - 1;
            }

            // fillPos is the compaction write index for columns removed because every row they
            // hold lies in the area; cr marks a one-row area.
            int fillPos = -1;
            bool cr = ca.IsSingleRow;

            for (; colPos < mColCount; colPos++)
            {
                if (mCols[colPos] > ca.EndColumn)
                {
                    break;
                }
                int[] rows = mRowsOfCols[colPos];
                int ec = rows[0];
                if (ec == 1)
                {
                    if (ca.ContainsRow(rows[1]))
                    {
                        if (fillPos < 0)
                        {
                            fillPos = colPos;
                        }
                        continue;
                    }
                }
                else
                {
                    // Every row of the list lies within the area's rows, so the whole column goes.
                    if (
                        rows[1] >= ca.StartRow && rows[ec] <= ca.EndRow)
                    {
                        if (fillPos < 0)
                        {
                            fillPos = colPos;
                        }
                        continue;
                    }
                    // No row overlaps: keep the column, moving it down if holes are open.
                    if (rows[1] > ca.EndRow || rows[ec] < ca.StartRow)
                    {
                        if (fillPos > -1)
                        {
                            mCols[fillPos] = mCols[colPos];
                            mRowsOfCols[fillPos] = rows;
                            fillPos++;
                        }
                        continue;
                    }

                    int p = System.Array.BinarySearch(rows, 1, ec, ca.StartRow);

                    // A one-row area can cover at most one entry in this list, the one equal to
                    // StartRow.
                    if (cr)
                    {
                        //just single cells
                        if (p > -1)
                        {
                            RemoveRow(colPos, p);
                        }
                        if (fillPos > -1)
                        {
                            mCols[fillPos] = mCols[colPos];
                            mRowsOfCols[fillPos] = rows;
                            fillPos++;
                        }
                        continue;
                    }
                    // Cut [p, e) as in the single-column case; full coverage was caught above, so
                    // RemoveRows here never removes the column and colPos still points at it.
                    int e;
                    if (p < 0)
                    {
                        p = -p - 1;
                        e = System.Array.BinarySearch(rows, p, rows[0] - p + 1, ca.EndRow);
                    }
                    else
                    {
                        e = System.Array.BinarySearch(rows, p + 1, rows[0] - p, ca.EndRow);
                    }
                    if (e < 0)
                    {
                        e = -e - 1;
                    }
                    else
                    {
                        e++;
                    }
                    RemoveRows(colPos, p, e);
                }
                if (fillPos > -1)
                {
                    mCols[fillPos] = mCols[colPos];
                    mRowsOfCols[fillPos] = rows;
                    fillPos++;
                }
            }

            // Move the columns past the area's span down to fillPos and set the new count.
            if (fillPos > -1)
            {
                if (colPos < mColCount)
                {
                    mColCount -= colPos;
                    System.Array.Copy(mCols, colPos, mCols, fillPos, mColCount);
                    System.Array.Copy(mRowsOfCols, colPos, mRowsOfCols, fillPos, mColCount);
                    fillPos += mColCount;
                }
                mColCount = fillPos;
            }
        }

        /// <summary>
        /// Merges ca into mAreas. It returns false if a stored area already contains ca. Stored
        /// areas inside ca are replaced by it, the first in place and the rest removed. An area
        /// with ca's rows touching it sideways, or with its columns touching it vertically, is
        /// removed, ca is widened over both, and the scan restarts. Otherwise ca is inserted before
        /// the first area with a greater StartRow.
        /// </summary>
        private bool InnerAdd(CellArea ca)
        {

            if (mAreaCount < 1)
            {
                if (mAreas == null)
                {
                    mAreas = new CellArea[INIT_CAPACITY];
                }
                mAreas[0] = ca;
                mAreaCount = 1;
                return true;
            }
            // prevPos is the compaction write index once ca has replaced one area and more
            // contained areas must go; addPos is the first area starting below ca, where ca will
            // be inserted; add stays true until ca has been written into the array.
            int prevPos = -1;
            int addPos = -1;
            bool add = true;

            for (int i = 0; i < mAreaCount; i++)
            {
                CellArea ca2 = mAreas[i];
                // Same top row: containment either way follows from comparing start columns,
                // bottom rows and end columns.
                if (ca2.StartRow == ca.StartRow)
                {
                    if (ca2.StartColumn == ca.StartColumn)
                    {
                        if (ca2.EndRow == ca.EndRow)
                        {
                            // Same start and same bottom: whichever reaches further right contains
                            // the other.
                            if (ca2.EndColumn >= ca.EndColumn)
                            {
                                return false;
                            }
                            if (add)
                            {
                                //replace
                                mAreas[i] = ca;
                                add = false;
                            }
                            else if (prevPos < 0)
                            {
                                prevPos = i;
                            }
                            continue;
                        }
                        if (ca2.EndRow < ca.EndRow)
                        {
                            if (ca2.EndColumn <= ca.EndColumn)
                            {
                                if (add)
                                {
                                    //replace
                                    mAreas[i] = ca;
                                    add = false;
                                }
                                else if (prevPos < 0)
                                {
                                    prevPos = i;
                                }
                                continue;
                            }
                        }
                        else
                        {
                            if (ca2.EndColumn >= ca.EndColumn)
                            {
                                return false;
                            }
                        }
                    }
                    else if (ca2.StartColumn < ca.StartColumn)
                    {
                        if (ca2.EndRow == ca.EndRow)
                        {
                            if (ca2.EndColumn >= ca.EndColumn)
                            {
                                return false;
                            }
                            // Example: stored row 0 columns 0..2 and new row 0 columns 3..5 touch
                            // because 2 >= 3-1, so the stored area is removed and ca becomes row 0
                            // columns 0..5.
                            if (ca2.EndColumn >= ca.StartColumn - 1)
                            {
                                //union mix expand
                                if (prevPos < 0)
                                {
                                    ShrinkArea(i);
                                }
                                else
                                {
                                    // ShrinkAreas also closes the slots already vacated by earlier
                                    // removals, from prevPos through i.
                                    ShrinkAreas(prevPos, i + 1);
                                }
                                prevPos = -1;
                                addPos = -1;
                                add = true;
                                ca = CellArea.CreateCellArea(ca.StartRow, ca2.StartColumn, ca.EndRow, ca.EndColumn);
                                // Restart from index 0 with the widened ca; any narrower copy of
                                // ca written earlier is then found contained and replaced.
                                i = -1;
                                continue;
                            }
                        }
                        else if (ca2.EndRow > ca.EndRow)
                        {
                            if (ca2.EndColumn >= ca.EndColumn)
                            {
                                return false;
                            }
                        }
                    }
                    else
                    { //not union
                        // ca2 starts right of ca on the same top row.
                        if (ca2.EndRow == ca.EndRow)
                        {
                            if (ca2.EndColumn <= ca.EndColumn)
                            {
                                if (add)
                                {
                                    //replace
                                    mAreas[i] = ca;
                                    add = false;
                                }
                                else if (prevPos < 0)
                                {
                                    prevPos = i;
                                }
                                continue;
                            }
                            // Touching or overlapping from the right: ca is widened to ca2's
                            // EndColumn.
                            if (ca2.StartColumn <= ca.EndColumn + 1)
                            {
                                //union expand
                                if (prevPos < 0)
                                {
                                    ShrinkArea(i);
                                }
                                else
                                {
                                    ShrinkAreas(prevPos, i + 1);
                                }
                                prevPos = -1;
                                addPos = -1;
                                add = true;
                                ca = CellArea.CreateCellArea(ca.StartRow, ca.StartColumn, ca.EndRow, ca2.EndColumn);
                                i = -1;
                                continue;
                            }
                        }
                        else if (ca2.EndRow < ca.EndRow)
                        {
                            if (ca2.EndColumn <= ca.EndColumn)
                            {
                                if (add)
                                {
                                    //replce
                                    mAreas[i] = ca;
                                    add = false;
                                }
                                else if (prevPos < 0)
                                {
                                    prevPos = i;
                                }
                                continue;
                            }
                        }
                    }

                }
                else if (ca2.StartRow < ca.StartRow)
                {
                    // ca2 starts above ca: merge when both span the same columns and ca2 ends no
                    // more than one row above ca's top.
                    if (ca2.EndRow < ca.EndRow)
                    {
                        //union mix shrink.
                        if (ca2.EndRow >= ca.StartRow - 1 && ca2.StartColumn == ca.StartColumn
                            && ca2.EndColumn == ca.EndColumn)
                        {
                            if (prevPos < 0)
                            {
                                ShrinkArea(i);
                            }
                            else
                            {
                                ShrinkAreas(prevPos, i + 1);
                            }
                            prevPos = -1;
                            addPos = -1;
                            add = true;
                            ca = CellArea.CreateCellArea(ca2.StartRow, ca.StartColumn, ca.EndRow, ca.EndColumn);
                            i = -1;
                            continue;
                        }
                    }
                    else
                    {
                        // ca2 reaches from above ca to at least its bottom; if its columns also
                        // cover ca's, ca is contained.
                        if (ca2.StartColumn <= ca.StartColumn && ca2.EndColumn >= ca.EndColumn)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // The first area starting below ca is where ca will be inserted.
                    if (addPos < 0 && add)
                    {
                        addPos = i;
                    }
                    if (ca2.EndRow <= ca.EndRow)
                    {
                        if (ca2.StartColumn >= ca.StartColumn && ca2.EndColumn <= ca.EndColumn)
                        {
                            if (add)
                            {
                                mAreas[i] = ca;
                                add = false;
                            }
                            else if (prevPos < 0)
                            {
                                prevPos = i;
                            }
                            continue;
                        }
                    }
                    else
                    {
                        // ca2 starts below ca and ends further down: merge when the columns match
                        // and ca2 starts no more than one row past ca's bottom.
                        if (ca2.StartRow <= ca.EndRow + 1 && ca2.StartColumn == ca.StartColumn
                            && ca2.EndColumn == ca.EndColumn)
                        {
                            if (prevPos < 0)
                            {
                                ShrinkArea(i);
                            }
                            else
                            {
                                ShrinkAreas(prevPos, i + 1);
                            }
                            prevPos = -1;
                            addPos = -1;
                            add = true;
                            ca = CellArea.CreateCellArea(ca.StartRow, ca.StartColumn, ca2.EndRow, ca.EndColumn);
                            i = -1;
                            continue;
                        }
                    }
                }
                // Any area kept while holes are open moves down to prevPos.
                if (prevPos > -1)
                {
                    mAreas[prevPos] = ca2;
                    prevPos++;
                }
            }
            if (add)
            {
                // No area starts below ca: append, doubling capacity when full.
                if (addPos < 0)
                {
                    if (mAreaCount == mAreas.Length)
                    {
                        CellArea[] newAreas = new CellArea[mAreas.Length << 1];
                        System.Array.Copy(mAreas, 0, newAreas, 0, mAreaCount);
                        mAreas = newAreas;
                    }
                    mAreas[mAreaCount] = ca;
                    mAreaCount++;
                }
                else
                {
                    if (mAreaCount == mAreas.Length)
                    {
                        CellArea[] newAreas = new CellArea[mAreas.Length << 1];
                        System.Array.Copy(mAreas, 0, newAreas, 0, addPos);
                        System.Array.Copy(mAreas, addPos, newAreas, addPos + 1, mAreaCount - addPos);
                        mAreas = newAreas;
                    }
                    else
                    {
                        System.Array.Copy(mAreas, addPos, mAreas, addPos + 1, mAreaCount - addPos);
                    }
                    mAreaCount++;
                    mAreas[addPos] = ca;
                }
            }
            else if (prevPos > -1)
            {
                // ca replaced an area in place, so only the trailing holes need dropping.
                mAreaCount = prevPos;
            }
            return true;

        }

        //shrink the the area of position.
        private void ShrinkArea(int pos)
        {
            // Removes the area at pos by shifting the rest down one slot.
            mAreaCount--;
            if (mAreaCount > pos)
            {
                System.Array.Copy(mAreas, pos + 1, mAreas, pos, mAreaCount - pos);
            }
        }

        //shrink the area list.
        private void ShrinkAreas(int npos, int startPos)
        {
            // Removes slots npos up to but excluding startPos. Example: 6 areas, npos 1, startPos
            // 4 leaves a tail of 2, copies areas 4..5 to 1..2 and sets the count to 3.
            mAreaCount -= startPos;
            if (mAreaCount > 0)
            {
                System.Array.Copy(mAreas, startPos, mAreas, npos, mAreaCount);
            }
            mAreaCount += npos;
        }

        /// <summary>
        /// Gets assigned cell areas.
        /// </summary>
        /// <returns>Result cell areas array, will be null if none.</returns>
        public CellArea[] GetAreas()
        {
            // Deferred merging runs only after Add has stored cells; it turns vertical runs,
            // horizontal runs and cells touching a one-row or one-column area into areas, then
            // clears the flag.
            if (mCheckCellUnion && mColCount > 0)
            {
                // cp is the compaction write index for columns emptied by the merging.
                int cp = -1;
                for (int i = 0; i < mColCount; i++)
                {
                    int[] rs = mRowsOfCols[i];
                    int ec = rs[0];
                    // Two adjacent rows become a two-cell vertical area and the column is dropped.
                    if (ec == 2)
                    {
                        if (rs[1] + 1 == rs[2])
                        {
                            if (cp < 0)
                            {
                                cp = i;
                            }
                            InnerAdd(CellArea.CreateCellArea(rs[1], mCols[i], rs[2], mCols[i]));
                            continue;
                        }
                    }
                    else if (ec > 2)
                    {
                        // Lists of three or more rows are scanned for runs of consecutive rows,
                        // and each run is passed to InnerAdd as a one-column area.
                        int ap = -1;
                        for (int j = 1; j < ec; j++)
                        {
                            int prow = rs[j] + 1;
                            int p = j + 1;
                            if (rs[p] != prow)
                            {
                                if (ap > 0)
                                {
                                    rs[ap++] = prow - 1;
                                }
                                continue;
                            }
                            p++;
                            for (; p <= ec; p++)
                            {
                                prow++;
                                if (rs[p] != prow)
                                {
                                    break;
                                }
                            }
                            // The whole list is one run: it becomes a single area, and ap=1 makes
                            // the column get dropped.
                            if (j == 1 && p > ec)
                            {
                                if (cp < 0)
                                {
                                    cp = i;
                                }
                                ap = 1;
                            }
                            else
                            {
                                RemoveRows(i, j, p);
                                if (ap < 0)
                                {
                                    ap = j;
                                }
                            }
                            p--;
                            InnerAdd(CellArea.CreateCellArea(rs[j], mCols[i], rs[p], mCols[i]));
                            j = p;
                        }
                        if (ap == 1)
                        {
                            continue;
                        }
                        if (ap > 0)
                        {
                            rs[0] = ap - 1;
                        }
                    }
                    // Columns kept while holes are open move down to cp.
                    if (cp > -1)
                    {
                        mCols[cp] = mCols[i];
                        mRowsOfCols[cp] = rs;
                        cp++;
                    }
                }
                if (cp > -1)
                {
                    mColCount = cp;
                }
                // Scanning right to left, a row held by a column and by one or more columns
                // directly to its left becomes a one-row area across them. That row is removed
                // from each of those columns, and any column whose only row it was is dropped.
                if (mColCount > 1)
                {
                    int ce = mColCount - 1;
                    while (ce > 0)
                    {
                        if (mCols[ce - 1] == (short)(mCols[ce] - 1))
                        {
                            int[] rs = mRowsOfCols[ce];
                            int r = rs[0];
                            while (r > 0)
                            {
                                // lst starts with this column's own list index r, so lst[ce-p] is
                                // the row's index in column p.
                                Aspose.Cells.Collections.IntArrayList lst = new Aspose.Cells.Collections.IntArrayList(System.Math.Min(ce, INIT_CAPACITY));
                                lst.Add(r);
                                GatherColStart(ce - 1, (short)(mCols[ce] - 1), rs[r], lst);
                                if (lst.Count >= 2)
                                {
                                    int p = ce - lst.Count + 1;
                                    InnerAdd(CellArea.CreateCellArea(rs[r], mCols[p], rs[r], mCols[ce]));
                                    cp = -1;
                                    for (; p <= ce; p++)
                                    {
                                        if (mRowsOfCols[p][0] == 1)
                                        {
                                            if (cp < 0)
                                            {
                                                cp = p;
                                            }
                                            continue;
                                        }
                                        RemoveRow(p, lst[ce - p]);
                                        if (cp > -1)
                                        {
                                            mCols[cp] = mCols[p];
                                            mRowsOfCols[cp] = mRowsOfCols[p];
                                            cp++;
                                        }
                                    }
                                    if (cp > -1)
                                    {
                                        if (ce < mColCount)
                                        {
                                            ce++;
                                            mColCount -= ce;
                                            System.Array.Copy(mCols, ce, mCols, cp, mColCount);
                                            System.Array.Copy(mRowsOfCols, ce, mRowsOfCols, cp, mColCount);
                                            mColCount += cp;
                                        }
                                        else
                                        {
                                            mColCount = cp;
                                        }
                                        ce = cp - 1;
                                        // Stop scanning this column's rows when compaction moved
                                        // it or left it without a directly adjacent left
                                        // neighbour.
                                        if (ce < 1 || rs != mRowsOfCols[ce] || (short)(mCols[ce] - 1) != mCols[ce - 1])
                                        {
                                            break;
                                        }
                                    }
                                }
                                r--;
                            }
                        }
                        ce--;
                    }
                }
                // Each remaining cell directly above, below, left or right of the end of a
                // one-column or one-row area is merged into that area through InnerAdd and taken
                // out of its list; only the first matching area per cell is used.
                if (mColCount > 0 && mAreaCount > 0)
                {
                    cp = -1;
                    for (int i = 0; i < mColCount; i++)
                    {
                        int[] rs = mRowsOfCols[i];
                        int ec = rs[0];
                        int col = mCols[i];
                        // rp is the list index of the first cell taken out; later kept rows are
                        // copied down from rp, so the final count is rp-1, and rp==1 means every
                        // row went.
                        int rp = -1;
                        for (int r = 1; r <= ec; r++)
                        {
                            bool addRow = true;
                            int row = rs[r];
                            for (int j = 0; j < mAreaCount; j++)
                            {
                                CellArea ca = mAreas[j];
                                if (ca.IsSingleColumn)
                                {
                                    if (ca.StartColumn == col)
                                    {
                                        if (ca.StartRow == row + 1)
                                        {
                                            addRow = false;
                                            InnerAdd(CellArea.CreateCellArea(row, col, ca.EndRow, col));
                                            break;
                                        }
                                        if (ca.EndRow == row - 1)
                                        {
                                            addRow = false;
                                            InnerAdd(CellArea.CreateCellArea(ca.StartRow, col, row, col));
                                            break;
                                        }
                                    }
                                }
                                else if (ca.IsSingleRow)
                                {
                                    if (ca.StartRow == row)
                                    {
                                        if (ca.StartColumn == col + 1)
                                        {
                                            addRow = false;
                                            InnerAdd(CellArea.CreateCellArea(row, col, row, ca.EndColumn));
                                            break;
                                        }
                                        if (ca.EndColumn == col - 1)
                                        {
                                            addRow = false;
                                            InnerAdd(CellArea.CreateCellArea(row, ca.StartColumn, row, col));
                                            break;
                                        }
                                    }
                                }
                            }
                            if (addRow)
                            {
                                if (rp > 0)
                                {
                                    rs[rp++] = row;
                                }
                            }
                            else if (rp < 0)
                            {
                                rp = r;
                            }
                        }
                        // Some rows remain: set the count and keep the column; rp==1 drops the
                        // column; an untouched column is only moved if holes are open.
                        if (rp > 1)
                        {
                            rs[0] = rp - 1;
                            if (cp > -1)
                            {
                                mCols[cp] = (short)col;
                                mRowsOfCols[cp] = rs;
                                cp++;
                            }
                        }
                        else if (rp == 1)
                        {
                            if (cp < 0)
                            {
                                cp = i;
                            }
                        }
                        else if (cp > -1)
                        {
                            mCols[cp] = (short)col;
                            mRowsOfCols[cp] = rs;
                            cp++;
                        }
                    }
                    if (cp > -1)
                    {
                        mColCount = cp;
                    }
                }
                mCheckCellUnion = false;
            }
            if (mColCount > 0)
            {
                // The result holds the areas first, then each remaining single cell as a 1x1 area,
                // column by column with rows ascending.
                int resCount = 0;
                //if cols is used, 
                for (int i = 0; i < mColCount; i++)
                {
                    resCount += mRowsOfCols[i][0];
                }
                CellArea[] res = new CellArea[resCount + mAreaCount];
                if (mAreaCount > 0)
                {
                    System.Array.Copy(mAreas, 0, res, 0, mAreaCount);
                }
                int resPos = mAreaCount;

                for (int i = 0; i < mColCount; i++)
                {
                    int[] rows = mRowsOfCols[i];
                    int c = mCols[i];
                    for (int j = 1, e = rows[0]; j <= e; j++)
                    {
                        int r = rows[j];
                        res[resPos++] = CellArea.CreateCellArea(r, c, r, c);
                    }
                }
                return res;
            }
            // Null when nothing was collected; otherwise a new array, so replacing its entries
            // leaves mAreas unchanged.
            if (mAreaCount < 1)
            {
                return null;
            }
            CellArea[] cas = new CellArea[mAreaCount];
            System.Array.Copy(mAreas, 0, cas, 0, mAreaCount);
            return cas;
        }

        /// <summary>
        /// Gets value indicating whether this instance is empty.
        /// </summary>
        public bool IsEmpty => mColCount == 0 && mAreaCount == 0;

        /// <summary>
        /// Gets the bound of all areas. 
        /// </summary>
        /// <returns>Result cell area.</returns>
        public CellArea GetBound()
        {
            // Nothing collected gives CellArea.Empty.
            if (mColCount < 1 && mAreaCount < 1)
            {
                return CellArea.Empty;
            }
            // Start values begin at int.MaxValue so any real index replaces them; the end values
            // begin at 0, which no zero-based index is below.
            int startRow = int.MaxValue;
            int endRow = 0;
            int startCol = int.MaxValue;
            int endCol = 0;

            if (mColCount > 0)
            {
                // Sorted columns give the column span directly, and each sorted list gives its
                // column's top rows[1] and bottom rows[rows[0]].
                startCol = mCols[0];
                endCol = mCols[mColCount - 1];
                for (int i = 0; i < mColCount; i++)
                {
                    int[] rs = mRowsOfCols[i];
                    startRow = System.Math.Min(startRow, rs[1]);
                    endRow = System.Math.Max(endRow, rs[rs[0]]);
                }

            }
            if (mAreaCount > 0)
            {

                // Only mAreas[0] supplies the top row from the areas, so the result depends on the
                // first area having the smallest StartRow.
                CellArea ca = mAreas[0];
                startRow = System.Math.Min(startRow, ca.StartRow);
                for (int i = 0; i < mAreaCount; i++)
                {
                    ca = mAreas[i];
                    endRow = System.Math.Max(ca.EndRow, endRow);

                    startCol = System.Math.Min(ca.StartColumn, startCol);

                    endCol = System.Math.Max(ca.EndColumn, endCol);
                }
            }
            return CellArea.CreateCellArea(startRow, startCol, endRow, endCol);

        }

        /// <summary>
        /// Builds data view strings.
        /// </summary>
        /// <param name="sb">The string buffer to store the view strings.</param>
        public void BuildDataView(System.Text.StringBuilder sb)
        {
            // One line per column: its index, its name in parentheses, then each row followed by a
            // comma.
            if (mColCount > 0)
            {
                sb.Append("Cell list:\n");
                for (int i = 0; i < mColCount; i++)
                {
                    sb.Append(mCols[i]);
                    sb.Append('(');
                    CellsHelper.ColumnIndexToName(sb, mCols[i]);
                    sb.Append("): ");
                    int[] rows = mRowsOfCols[i];
                    for (int j = 1, e = rows[0]; j <= e; j++)
                    {
                        sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(rows[j]));
                        sb.Append(',');
                    }
                    sb.Append('\n');
                }
            }
            else
            {
                sb.Append("No cell.\n");
            }
            // All areas on one line, each as a cell name or a start:end pair followed by a comma.
            if (mAreaCount > 0)
            {
                sb.Append("Area list: ");
                for (int i = 0; i < mAreaCount; i++)
                {
                    CellArea ca = mAreas[i];
                    CellsHelper.CellIndexToName(sb, ca.StartRow, ca.StartColumn);
                    if (!ca.IsSingle)
                    {
                        sb.Append(':');
                        CellsHelper.CellIndexToName(sb, ca.EndRow, ca.EndColumn);
                    }
                    sb.Append(',');
                }
                sb.Append('\n');
            }
            else
            {
                sb.Append("No area.\n");
            }
        }
    }
}
