/*
 * Indexes formula keys (long values) by cell position in a two-level sorted structure: an outer
 * array of row numbers with a parallel array of RowLeaves, each holding sorted column numbers with
 * a sorted key list per column. AddLeaf and the two RemoveLeaf forms keep every level sorted and
 * free of duplicates, growing arrays by doubling and dropping rows or columns whose lists become
 * empty. The Gather methods binary-search a cell or CellArea down through both levels and append
 * matching keys to a caller's LongArrayList. The keys are filtered either by a SortedLongList of
 * keys already seen or by each FormulaCell's CalculationFlag, looked up through the
 * WorksheetCollection. GetCopy makes an independent deep copy and Output writes a readable dump.
 */
using System;
using System.Text;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Collections;

namespace Aspose.Cells.FormulaModel
{
    /**
      * <summary>Class CellLeaves represents a 2-layer hierarchy of formula leaves. First layer is 
      * row index and second layer is column index. Outer indexed list of rows contains
      * entries of inner indexed lists of columns. All indexed lists are arrays and backing arrays are
      * expanded by doubling them.</summary>
      */
    internal class CellLeaves : Aspose.Cells.Collections.IIndexedList
    {
        // First layer of leaves. Outer indexed list of rows that have formula leaves on them.
        // Actual count of slots filled is mCount, the rest are nulls.
        int mCount = 0;
        /// <summary>
        /// Row numbers are kept in ascending order in slots 0..mCount-1, which is what lets
        /// CollectionUtil.BinarySearch search this object through GetIndex; the array starts at 16
        /// slots and doubles when full.
        /// </summary>
        int[] mRows = new int[16];
        // mLeaves contains RowLeaves objects, the one lying at position i corresponding to mRows[i].
        private RowLeaves[] mLeaves = new RowLeaves[16];
        /// <summary>
        /// Writes the row count, then one line per stored row with its number followed by that
        /// row's column dump, indented two spaces deeper at each level.
        /// </summary>
        internal void Output(TextWriter writer, string lineHeader, Worksheet sheet)
        {
            writer.WriteLine(lineHeader + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(mCount) + " rows:");
            string newHeader = lineHeader + "  ";
            int c = 0;
            for (; c < mCount; c++)
            {
                writer.Write(newHeader + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(mRows[c]) + ": ");
                mLeaves[c].Output(writer, newHeader + "  ", sheet);
            }
        }

        /// <summary>
        /// Deep copy: the new arrays keep this object's capacity, only the first mCount entries are
        /// copied, and each RowLeaves is copied through its own GetCopy so later edits on either
        /// side do not affect the other.
        /// </summary>
        internal CellLeaves GetCopy()
        {
            CellLeaves result = new CellLeaves();
            result.mCount = this.mCount;
            result.mRows = new int[mRows.Length];
            Array.Copy(mRows, 0, result.mRows, 0, mCount);
            result.mLeaves = new RowLeaves[mLeaves.Length];
            for (int i = mCount - 1; i > -1; i--)
                result.mLeaves[i] = mLeaves[i].GetCopy();
            return result;
        }

        #region IIndexedList Members

        public int Count
        {
            get { return mCount; }
        }

        /// <summary>
        /// Returns the row number stored at a slot, not the slot of a row;
        /// CollectionUtil.BinarySearch reads the sorted rows through this.
        /// </summary>
        public int GetIndex(int position)
        {
            return mRows[position];
        }

        public Aspose.Cells.Collections.IIndexEnumerator GetEnumerator()
        {
            return new Aspose.Cells.Collections.IndexEnumeratorOfIndexedList(this);
        }

        public bool ArrayBacked
        {
            get { return false; }
        }

        /// <summary>
        /// Returns only the filled part of mRows, so the result length equals Count.
        /// </summary>
        public int[] ToArray()
        {
            int[] result = new int[mCount];
            Array.Copy(mRows, 0, result, 0, mCount);
            return result;
        }

        #endregion

        /// <summary>
        /// Adds fcKey under row and column; a key already present for that cell is ignored by
        /// RowLeaves.AddLeaf, so repeated calls leave the structure unchanged.
        /// </summary>
        public void AddLeaf(int row, int column, long fcKey)
        {
            // Empty list: the first row goes straight into slot 0, which always exists because the
            // arrays start at 16 slots and never shrink.
            if (mCount < 1)
            {
                mCount++;
                this.mRows[0] = row;
                this.mLeaves[0] = new RowLeaves();
                this.mLeaves[0].AddLeaf(column, fcKey);
                return;
            }
            // A non-negative result is the slot of an existing row; a negative one encodes the
            // insertion point, recovered below as -p - 1.
            int p = Aspose.Cells.Collections.CollectionUtil.BinarySearch(this, row, 0, mCount - 1);
            if (p > -1)
            {
                mLeaves[p].AddLeaf(column, fcKey);
                return;
            }
            // Example: rows [3, 7, 9] and row 5 give a search result of -2, so p = 1, and 7 and 9
            // move one slot right, yielding [3, 5, 7, 9].
            p = -p - 1;
            // Full arrays: allocate twice the size (16 becomes 32) and copy the parts before and
            // after p around an open slot in one pass, instead of growing first and shifting
            // afterwards.
            if (mRows.Length == mCount)
            {
                int[] newHandles = new int[mCount << 1];
                RowLeaves[] newArray = new RowLeaves[newHandles.Length];
                if (p > 0)
                {
                    Array.Copy(mRows, 0, newHandles, 0, p);
                    Array.Copy(mLeaves, 0, newArray, 0, p);
                }
                if (p < mCount)
                {
                    Array.Copy(mRows, p, newHandles, p + 1, mCount - p);
                    Array.Copy(mLeaves, p, newArray, p + 1, mCount - p);
                }
                this.mRows = newHandles;
                this.mLeaves = newArray;
            }
            else
            {
                // Room left: shift the tail right by one to open slot p; nothing moves when the
                // new row goes at the end.
                if (p < mCount)
                {
                    Array.Copy(mRows, p, mRows, p + 1, mCount - p);
                    Array.Copy(mLeaves, p, mLeaves, p + 1, mCount - p);
                }
            }
            // The count is raised before slot p is filled; p is always inside the arrays because
            // capacity was ensured above.
            mCount++;
            this.mRows[p] = row;
            this.mLeaves[p] = new RowLeaves();
            this.mLeaves[p].AddLeaf(column, fcKey);
        }

        /// <summary>
        /// Removes a leaf assigned some pointer to some area.
        /// </summary>
        /// <param name="row">Row index of the area.</param>
        /// <param name="column">Column index of the area.</param>
        /// <param name="fcKey">Pointer to a formula to be removed.</param>
        public void RemoveLeaf(int row, int column, long fcKey)
        {
            // Nothing to do for an empty list or a row that has no entry.
            if (mCount < 1)
                return;
            int p = Aspose.Cells.Collections.CollectionUtil.BinarySearch(this, row, 0, mCount - 1);
            if (p < 0)
                return;
            // The row entry is dropped only when the key was actually removed and that left its
            // RowLeaves with no columns; the tail then shifts left and the freed last slot is
            // nulled.
            if (mLeaves[p].RemoveLeaf(column, fcKey) && mLeaves[p].Count < 1)
            {
                mCount--;
                if (p < mCount)
                {
                    Array.Copy(mRows, p + 1, mRows, p, mCount - p);
                    Array.Copy(mLeaves, p + 1, mLeaves, p, mCount - p);
                }
                mLeaves[mCount] = null;
            }
        }

        /// <summary>
        /// Removes leaves that point to some previously deleted formula. This method is quite slow, as it does not
        /// use any information about which areas objects are removed from. Use it only as a last resort.
        /// </summary>
        /// <param name="fcKey">Pointer being invalid.</param>
        public void RemoveLeaf(long fcKey)
        {
            if (mCount < 1)
                return;
            // d is the write position for compaction: rows that still hold columns are copied down
            // to slot d and rows emptied by the removal are skipped, so order is kept in one pass.
            // Example: rows [2, 4, 6] where only row 4 empties: i = 0 keeps row 2 and d becomes 1,
            // i = 1 is skipped, i = 2 moves row 6 to slot 1 and d becomes 2.
            int d = 0;
            RowLeaves leaf;
            int i = 0;
            for (; i < mCount; i++)
            {
                leaf = mLeaves[i];
                if (leaf.RemoveLeaf(fcKey) && leaf.Count <= 0)
                {
                    // Remove it from list
                    continue;
                }
                else
                {
                    if (!(d == i))
                    {
                        // Shift left!
                        mRows[d] = mRows[i];
                        mLeaves[d] = leaf;
                    }
                    d++;
                }
            }
            // Clear rest of the list to free up references:
            if (d < mCount)
                for (; ; )
                {
                    // Lowers mCount down to d, nulling each freed RowLeaves slot; mRows entries
                    // past the new count are not cleared.
                    mCount--;
                    mLeaves[mCount] = null;
                    if (mCount == d)
                        break;
                }
        }

        /// <summary>
        /// Looks up the exact cell and passes its keys through RowLeaves.GatherLeaves; a missing
        /// row returns without touching either list.
        /// </summary>
        public void GatherLeaves(int row, int column, Aspose.Cells.Collections.SortedLongList processed, Aspose.Cells.Collections.LongArrayList toProcess)
        {
            if (mCount < 1)
                return;
            int p = Aspose.Cells.Collections.CollectionUtil.BinarySearch(this, row, 0, mCount - 1);
            if (p < 0)
                return; // Skip
            mLeaves[p].GatherLeaves(column, processed, toProcess);
        }

        /// <summary>
        /// Same lookup as GatherLeaves for one cell, but keys are selected by each formula's
        /// CalculationFlag rather than by a processed set.
        /// </summary>
        public void GatherOnChange(int row, int column, WorksheetCollection wss, Aspose.Cells.Collections.LongArrayList toProcess)
        {
            if (mCount < 1)
                return;
            int p = Aspose.Cells.Collections.CollectionUtil.BinarySearch(this, row, 0, mCount - 1);
            if (p < 0)
                return; // Skip
            mLeaves[p].GatherOnChange(column, wss, toProcess);
        }

        public void GatherLeaves(CellArea ca, Aspose.Cells.Collections.SortedLongList processed, Aspose.Cells.Collections.LongArrayList toProcess)
        {
            if (mCount < 1)
                return;
            // An exact hit on StartRow starts the walk there; otherwise the insertion point is the
            // first stored row after StartRow, which is still used if it is not past EndRow.
            int p = Aspose.Cells.Collections.CollectionUtil.BinarySearch(this, ca.StartRow, 0, mCount - 1);
            if (p < 0)
            {
                if (ca.IsSingleRow)
                    return;
                p = -p - 1;
                // Example: rows [3, 7, 9] and an area over rows 4 to 8: the search gives p = 1
                // (row 7), which is within EndRow, so row 7 is visited and the loop then stops at
                // row 9.
                if (p >= mCount || mRows[p] > ca.EndRow)
                    return;
            }
            else if (ca.IsSingleRow)
            {
                // Single row - single leaf search
                mLeaves[p].GatherLeaves(ca.StartColumn, ca.EndColumn, processed, toProcess);
                return;
            }
            // Visits each stored row from p up to EndRow; a single-column area uses the one-column
            // lookup in each row instead of the range walk.
            for (; ; )
            {
                if (ca.IsSingleColumn)
                    mLeaves[p].GatherLeaves(ca.StartColumn, processed, toProcess);
                else
                    mLeaves[p].GatherLeaves(ca.StartColumn, ca.EndColumn, processed, toProcess);
                p++;
                if (p >= mCount || mRows[p] > ca.EndRow)
                    break;
            }
        }

        /// <summary>
        /// Same row walk as the CellArea form of GatherLeaves, combined with the flag-based
        /// selection of RowLeaves.GatherOnChange.
        /// </summary>
        public void GatherOnChange(CellArea ca, WorksheetCollection wss, Aspose.Cells.Collections.LongArrayList toProcess)
        {
            if (mCount < 1)
                return;
            int p = Aspose.Cells.Collections.CollectionUtil.BinarySearch(this, ca.StartRow, 0, mCount - 1);
            if (p < 0)
            {
                if (ca.IsSingleRow)
                    return;
                p = -p - 1;
                if (p >= mCount || mRows[p] > ca.EndRow)
                    return;
            }
            else if (ca.IsSingleRow)
            {
                // Single row - single leaf search
                mLeaves[p].GatherOnChange(ca.StartColumn, ca.EndColumn, wss, toProcess);
                return;
            }
            for (; ; )
            {
                if (ca.IsSingleColumn)
                    mLeaves[p].GatherOnChange(ca.StartColumn, wss, toProcess);
                else
                    mLeaves[p].GatherOnChange(ca.StartColumn, ca.EndColumn, wss, toProcess);
                p++;
                if (p >= mCount || mRows[p] > ca.EndRow)
                    break;
            }
        }

        public void OnInsertRows(int sheetIndex, int rowIndex, int count, int startCol, int endCol)
        {
            return;
        }

        internal void OnInsertColumns(int sheetIndex, int colIndex, int count, int startRow, int endRow)
        {
            return;
        }

        internal void OnDelete(CellArea deleteRange, bool shiftUp)
        {
            return;
        }

        // Leaves assigned to each row in list mRows.
        class RowLeaves : Aspose.Cells.Collections.IIndexedList
        {
            // Amount of columns with leaves in this row. Actual length of arrays mColumns, and
            // mFormulaCells may be greater therefore. The rest of slots is filled with null values.
            int mCount = 0;
            // Columns array of dimension 1 with count in mCount. 
            short[] mColumns = new short[2];
            // Count of formulas (leaves) on each column.
            int[] mFormulaCount = new int[2];
            // Formulas at each column. First dimension corresponds to mCount.
            long[][] mFormulaCells = new long[2][];
            /// <summary>
            /// Writes the column count, then one line per column with its letter name, its formula
            /// count and a description of its keys built by FormulaRelCache.BuildFormulasInfo; the
            /// buffer is emptied after each line.
            /// </summary>
            internal void Output(TextWriter writer, string lineHeader, Worksheet sheet)
            {
                writer.WriteLine(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(mCount) + " columns");
                StringBuilder buf = new StringBuilder();
                for (int c = 0; c < mCount; c++)
                {
                    buf.Append(lineHeader);
                    CellsHelper.ColumnIndexToName(buf, mColumns[c]);
                    buf.Append(": ").Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(mFormulaCount[c])).Append(" formulas, ");
                    FormulaRelCache.BuildFormulasInfo(mFormulaCells[c], 0, mFormulaCount[c], buf, ",", lineHeader + "  ", 128 - buf.Length, 128, sheet.Sheets, false);
                    writer.WriteLine(buf.ToString());
                    buf.Length = 0;
                }
            }
            /// <summary>
            /// Deep copy that keeps each array's capacity and copies only live entries, including
            /// only the first mFormulaCount[i] keys of each column's list.
            /// </summary>
            internal RowLeaves GetCopy()
            {
                RowLeaves result = new RowLeaves();
                result.mCount = this.mCount;
                result.mColumns = new short[mColumns.Length];
                Array.Copy(mColumns, 0, result.mColumns, 0, mCount);
                result.mFormulaCount = new int[mFormulaCount.Length];
                Array.Copy(mFormulaCount, 0, result.mFormulaCount, 0, mCount);
                result.mFormulaCells = new long[mFormulaCells.Length][];
                for (int i = mCount - 1; i > -1; i--)
                {
                    long[] row = mFormulaCells[i];
                    long[] newRow = new long[row.Length];
                    Array.Copy(row, 0, newRow, 0, mFormulaCount[i]);
                    result.mFormulaCells[i] = newRow;
                }
                return result;
            }

            #region IIndexedList Members

            public int Count
            {
                get { return mCount; }
            }

            /// <summary>
            /// Column number at a slot, widened from short; BinarySearch walks the sorted columns
            /// through it.
            /// </summary>
            public int GetIndex(int position)
            {
                return mColumns[position];
            }

            public Aspose.Cells.Collections.IIndexEnumerator GetEnumerator()
            {
                return new Aspose.Cells.Collections.IndexEnumeratorOfIndexedList(this);
            }

            public bool ArrayBacked
            {
                get { return false; }
            }

            /// <summary>
            /// Widens the live short columns into a new int array of length Count.
            /// </summary>
            public int[] ToArray()
            {
                int[] result = new int[mCount];
                for (int i = 0; i < result.Length; i++)
                    result[i] = mColumns[i];
                return result;
            }

            #endregion

            /// <summary>
            /// Adds fcKey to the sorted, duplicate-free key list of column, creating the column
            /// entry at its sorted position if it is absent.
            /// </summary>
            public void AddLeaf(int column, long fcKey)
            {
                int p;
                if (mCount < 1)
                {
                    mCount++;
                    // The first column goes to slot 0, which always exists since the arrays start
                    // with two slots; the shared code at the end fills it.
                    p = 0; // Create new column
                }
                else
                {
                    p = Aspose.Cells.Collections.CollectionUtil.BinarySearch(this, column, 0, mCount - 1);
                    if (p > -1)
                    {
                        long[] row = mFormulaCells[p];
                        int cnt = mFormulaCount[p];
                        // Keys in a column are sorted ascending, so Array.BinarySearch either
                        // finds the key or yields its insertion point.
                        int r = Array.BinarySearch(row, 0, cnt, fcKey);
                        if (r > -1)
                            return; // Already there
                        r = -r - 1;
                        // A full key list doubles (2 becomes 4), and the key's slot is left open
                        // while copying.
                        if (cnt == row.Length)
                        {
                            // Expand
                            long[] newRow = new long[cnt << 1];
                            if (r > 0)
                                Array.Copy(row, 0, newRow, 0, r);
                            if (r < cnt)
                                Array.Copy(row, r, newRow, r + 1, cnt - r);
                            mFormulaCells[p] = newRow;
                            row = newRow;
                        }
                        else
                        {
                            // Shift right if needed
                            if (r < cnt)
                                Array.Copy(row, r, row, r + 1, cnt - r);
                        }
                        // Example: keys [10, 30] with room for four and fcKey 20: r = 1, 30 moves
                        // to slot 2, the count becomes 3 and 20 goes into slot 1.
                        mFormulaCount[p] = cnt + 1;
                        row[r] = fcKey;
                        return;
                    }
                    p = -p - 1;
                    // Same doubling and gap-opening scheme as CellLeaves.AddLeaf, applied to the
                    // three parallel arrays together so columns, counts and key lists stay aligned
                    // slot for slot.
                    if (mColumns.Length == mCount)
                    {
                        // Expand all arrays
                        short[] newHandles = new short[mCount << 1];
                        int[] newCounts = new int[newHandles.Length];
                        long[][] newArray = new long[newHandles.Length][];
                        if (p > 0)
                        {
                            Array.Copy(mColumns, 0, newHandles, 0, p);
                            Array.Copy(mFormulaCount, 0, newCounts, 0, p);
                            Array.Copy(mFormulaCells, 0, newArray, 0, p);
                        }
                        if (p < mCount)
                        {
                            Array.Copy(mColumns, p, newHandles, p + 1, mCount - p);
                            Array.Copy(mFormulaCount, p, newCounts, p + 1, mCount - p);
                            Array.Copy(mFormulaCells, p, newArray, p + 1, mCount - p);
                        }
                        this.mColumns = newHandles;
                        this.mFormulaCount = newCounts;
                        this.mFormulaCells = newArray;
                    }
                    else
                    {
                        // Shift right if needed
                        if (p < mCount)
                        {
                            Array.Copy(mColumns, p, mColumns, p + 1, mCount - p);
                            Array.Copy(mFormulaCount, p, mFormulaCount, p + 1, mCount - p);
                            Array.Copy(mFormulaCells, p, mFormulaCells, p + 1, mCount - p);
                        }
                    }
                    mCount++;
                }
                // A new column starts with one key in a two-slot array, so its next key fits
                // without growing.
                this.mColumns[p] = (short)column;
                mFormulaCount[p] = 1;
                mFormulaCells[p] = new long[] { fcKey, 0 };
                return;
            }

            /// <summary>
            /// Removes fcKey from column and returns true only when it was found and removed. A
            /// column holding a single key is removed entirely, lowering Count so that CellLeaves
            /// can drop the row once it reaches zero.
            /// </summary>
            public bool RemoveLeaf(int column, long fcKey)
            {
                int p = Aspose.Cells.Collections.CollectionUtil.BinarySearch(this, column, 0, mCount - 1);
                if (p < 0)
                    return false; // Ignore
                int cnt = mFormulaCount[p];
                // With two or more keys, the key is removed from the list and the column stays,
                // even if just one key is left.
                if (cnt > 1)
                {
                    long[] row = mFormulaCells[p];
                    int r = Array.BinarySearch(row, 0, cnt, fcKey);
                    if (r > -1)
                    {
                        cnt--;
                        mFormulaCount[p] = cnt;
                        if (r < cnt)
                            Array.Copy(row, r + 1, row, r, cnt - r);
                        return true;
                    }
                }
                else
                {
                    // A single-key column only needs slot 0 checked; on a match the whole column
                    // entry shifts out and its freed key-list slot is nulled.
                    if (mFormulaCells[p][0] == fcKey)
                    {
                        mCount--;
                        if (p < mCount)
                        {
                            Array.Copy(mColumns, p + 1, mColumns, p, mCount - p);
                            Array.Copy(mFormulaCells, p + 1, mFormulaCells, p, mCount - p);
                            Array.Copy(mFormulaCount, p + 1, mFormulaCount, p, mCount - p);
                        }
                        mFormulaCells[mCount] = null;
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Removes fcKey from every column of the row in one compacting pass, with newPos as
            /// the write slot. Columns with several keys lose the key but stay, while single-key
            /// columns holding fcKey are skipped and so disappear. Returns true only when at least
            /// one column was dropped, which is the case CellLeaves checks for.
            /// </summary>
            public bool RemoveLeaf(long fcKey)
            {
                int cnt;
                long[] row;
                int newPos = 0;
                bool success;
                for (int c = 0; c < mCount; c++)
                {
                    cnt = mFormulaCount[c];
                    row = mFormulaCells[c];
                    if (cnt > 1)
                    {
                        int r = Array.BinarySearch(row, 0, cnt, fcKey);
                        if (r > -1)
                        {
                            cnt--;
                            // The reduced count is written at newPos, where this column ends up
                            // after the move below.
                            mFormulaCount[newPos] = cnt;
                            if (r < cnt)
                                Array.Copy(row, r + 1, row, r, cnt - r);
                            if (newPos != c)
                            {
                                mColumns[newPos] = mColumns[c];
                                mFormulaCells[newPos] = row;
                            }
                        }
                        else if (newPos != c)
                        {
                            mColumns[newPos] = mColumns[c];
                            mFormulaCount[newPos] = cnt;
                            mFormulaCells[newPos] = row;
                        }
                        newPos++;
                    }
                    else
                    {
                        if (row[0] != fcKey)
                        {
                            if (newPos != c)
                            {
                                mColumns[newPos] = mColumns[c];
                                mFormulaCount[newPos] = cnt;
                                mFormulaCells[newPos] = row;
                            }
                            newPos++;
                        }
                    }
                }
                // Trims mCount down to newPos, nulling each freed key-list slot.
                success = newPos < mCount;
                if (success)
                    for (; ; )
                    {
                        mCount--;
                        mFormulaCells[mCount] = null;
                        if (mCount == newPos)
                            break;
                    }
                return success;
            }

            /// <summary>
            /// Appends to toProcess each key of column that the processed set did not already hold,
            /// adding it to that set at the same time.
            /// </summary>
            public void GatherLeaves(int column, Aspose.Cells.Collections.SortedLongList processed, Aspose.Cells.Collections.LongArrayList toProcess)
            {
                if (mCount < 1)
                    return;
                int p = Aspose.Cells.Collections.CollectionUtil.BinarySearch(this, column, 0, mCount - 1);
                if (p < 0)
                    return; // Skip
                long[] fcs = mFormulaCells[p];
                // processed.Add returns a negative value when the key was already present and a
                // position otherwise. That position is fed into the next call, and since keys are
                // visited from largest to smallest, each next key sorts at or before it.
                int pos = processed.Count;
                int cnt = mFormulaCount[p] - 1;
                for (; cnt > -1; cnt--)
                {
                    pos = processed.Add(fcs[cnt], 0, pos);
                    if (pos < 0)
                        pos = -pos - 1;
                    else
                        toProcess.Add(fcs[cnt]);
                }
            }

            public void GatherLeaves(int start, int end, Aspose.Cells.Collections.SortedLongList processed, Aspose.Cells.Collections.LongArrayList toProcess)
            {
                if (mCount < 1)
                    return;
                // Range form: if start itself has no column, the first stored column after start
                // is used as long as it is not past end; a one-column range with no hit returns at
                // once.
                int p = Aspose.Cells.Collections.CollectionUtil.BinarySearch(this, start, 0, mCount - 1);
                if (p < 0)
                {
                    if (start == end)
                        return; // Skip
                    // Look for a truncated column in range (most likely second index in a range)
                    p = -p - 1;
                    if (p >= mCount || mColumns[p] > end)
                        return; // Ignore
                }
                // Collects every stored column from p through end with the same de-duplication as
                // the single-column form; the position hint restarts at processed.Count for each
                // column because its keys form a separate sorted run.
                for (; ; )
                {
                    long[] fcs = mFormulaCells[p];
                    int pos = processed.Count;
                    int cnt = mFormulaCount[p] - 1;
                    for (; cnt > -1; cnt--)
                    {
                        pos = processed.Add(fcs[cnt], 0, pos);
                        if (pos < 0)
                            pos = -pos - 1;
                        else
                            toProcess.Add(fcs[cnt]);
                    }
                    p++;
                    if (p >= mCount || mColumns[p] > end)
                        break;
                }
            }

            /// <summary>
            /// Finds each key's FormulaCell through the sheet index and pool index taken from the
            /// key. Only formulas with CalculationFlag 2 are queued, and setting the flag to 0
            /// keeps a later call that checks the same flag from queuing them again.
            /// </summary>
            public void GatherOnChange(int column, WorksheetCollection wss, Aspose.Cells.Collections.LongArrayList toProcess)
            {
                if (mCount < 1)
                    return;
                int p = Aspose.Cells.Collections.CollectionUtil.BinarySearch(this, column, 0, mCount - 1);
                if (p < 0)
                    return; // Skip
                long[] fcs = mFormulaCells[p];
                long fcKey;
                int cnt = mFormulaCount[p] - 1;
                for (; cnt > -1; cnt--)
                {
                    fcKey = fcs[cnt];
                    FormulaCell fc = wss[FormulaCell.GetSheetFromKey(fcKey)].Cells.FormulaPool[FormulaCell.GetIndexFromKey(fcKey)];
                    if (fc.CalculationFlag == 2)
                    {
                        fc.CalculationFlag = 0;
                        toProcess.Add(fcKey);
                    }
                }
            }

            /// <summary>
            /// Range form of GatherOnChange, using the same start-column fallback and column walk
            /// as the range GatherLeaves.
            /// </summary>
            public void GatherOnChange(int start, int end, WorksheetCollection wss, Aspose.Cells.Collections.LongArrayList toProcess)
            {
                if (mCount < 1)
                    return;
                int p = Aspose.Cells.Collections.CollectionUtil.BinarySearch(this, start, 0, mCount - 1);
                if (p < 0)
                {
                    if (start == end)
                        return; // Skip
                    // Look for a truncated column in range (most likely second index in a range)
                    p = -p - 1;
                    if (p >= mCount || mColumns[p] > end)
                        return; // Ignore
                }
                long[] fcs;
                long fcKey;
                for (; ; )
                {
                    fcs = mFormulaCells[p];
                    for (int cnt = mFormulaCount[p] - 1; cnt > -1; cnt--)
                    {
                        fcKey = fcs[cnt];
                        FormulaCell fc = wss[FormulaCell.GetSheetFromKey(fcKey)].Cells.FormulaPool[FormulaCell.GetIndexFromKey(fcKey)];
                        if (fc.CalculationFlag == 2)
                        {
                            fc.CalculationFlag = 0;
                            toProcess.Add(fcKey);
                        }
                    }
                    p++;
                    if (p >= mCount || mColumns[p] > end)
                        break;
                }
            }
        }
    }
}
