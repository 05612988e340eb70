/*
 * Keeps a two-way reference map for one sheet's formula pool: for each formula, the cells and
 * ranges it refers to, and for each cell or range of this sheet, the formulas that refer to it.
 * AddCellLeaf and AddRangeLeaf write both sides at once, putting the dependent entry into the leaf
 * pool of the sheet holding the referenced cell, so pools of different sheets update each other.
 * Formulas are named by keys of sheet index and pool index; GetCellLeaves and OnCellChange pop
 * such keys from a work list to follow dependents across sheets. OnFormulaRemove undoes both
 * sides.
 */
using Aspose.Cells.Collections;
using Aspose.Cells.Drawing;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Aspose.Cells.CellsSs
{
    /// <summary>
    /// 公式引线池。
    /// </summary>
    internal class FormulaLeafPool
    {
        #region DataMembers
        /// <summary>
        /// One slot per formula index in the pool's Table, null until that formula records a
        /// reference; SyncForPool grows the array when the Table outgrows it.
        /// </summary>
        private FormulaPrecedent[] mPrecedents; //1-1 Relationship. 前驱
        /// <summary>
        /// Holds, for cells of this sheet, the keys of formulas on any sheet that refer to them;
        /// pools of other sheets write here through AddCellLeaf.
        /// </summary>
        private CellLeaves mCellsDependents;    //1-* Relationship. 单元格依赖
        /// <summary>
        /// Same as the cell dependents but for referenced ranges lying on this sheet, filled by
        /// AddRangeLeaf from any sheet's pool.
        /// </summary>
        private RangeLeaves mRangeDependents;   //1-* Relationship. 范围依赖
        /// <summary>
        /// Owning pool: supplies this sheet's index, name and sibling sheets, and the Table whose
        /// indices address mPrecedents.
        /// </summary>
        [CXXRawPointerMember]
        private readonly FormulaPool mFormulaPool;
        #endregion

        #region Constructor
        internal FormulaLeafPool(FormulaPool fp)
        {
            mFormulaPool = fp;
            // Sized to the Table at construction time; formulas added later are handled by
            // SyncForPool.
            mPrecedents = new FormulaPrecedent[fp.Table.Length];
            mCellsDependents = new CellLeaves();
            mRangeDependents = new RangeLeaves();
        }
        #endregion

        #region Outputs
        /// <summary>
        /// Writes a readable dump: a sheet header, then each formula that has precedents under its
        /// cell name, then both dependent maps.
        /// </summary>
        internal void Output(TextWriter writer)
        {
            writer.WriteLine("[" + PalFormatter.IntToStr(mFormulaPool.Sheet.Index) + "]" + mFormulaPool.Sheet.Name + ":");

            writer.WriteLine("  Precedents:");
            for (int i = 0; i < mPrecedents.Length; i++)
            {
                // Null slots belong to formulas that never recorded a reference or were removed,
                // and are skipped.
                if (mPrecedents[i] != null)
                {
                    FormulaCell fc = mFormulaPool.Table[i];
                    writer.WriteLine("    " + CellsHelper.CellIndexToName(fc.CellRow, fc.CellColumn) + ": ");
                    mPrecedents[i].Output(writer, "      ", mFormulaPool.Sheet);
                }
            }

            writer.WriteLine("  CellDependents:");
            mCellsDependents.Output(writer, "    ", mFormulaPool.Sheet);

            writer.WriteLine("  RangeDependents:");
            mRangeDependents.Output(writer, "    ", mFormulaPool.Sheet);
        }
        #endregion

        #region Copy
        /// <summary>
        /// Deep-copies precedents and dependents from another pool while this pool keeps its own
        /// mFormulaPool; the precedent array takes the source's length, not this Table's, so later
        /// growth again goes through SyncForPool.
        /// </summary>
        internal void Copy(FormulaLeafPool source)
        {
            mPrecedents = new FormulaPrecedent[source.mPrecedents.Length];
            for (int i = mPrecedents.Length - 1; i > -1; i--)
            {
                if (source.mPrecedents[i] != null)
                    mPrecedents[i] = source.mPrecedents[i].GetCopy();
            }
            mCellsDependents = source.mCellsDependents.GetCopy();
            mRangeDependents = source.mRangeDependents.GetCopy();
        }
        #endregion

        #region AddLeaf
        /// <summary>
        /// Records that formula fcIndex of this sheet refers to one cell: the dependent entry goes
        /// to the pool of the cell's sheet and the precedent key to this formula's slot. Example: a
        /// formula at index 3 on sheet 0 referring to a cell on sheet 2 adds key ToKey(0, 3) under
        /// that cell in sheet 2's cell dependents.
        /// </summary>
        internal void AddCellLeaf(int fcIndex, int leafSheet, int leafRow, int leafColumn)
        {
            // Must come first: the precedent slot written at the end may not exist yet.
            SyncForPool(fcIndex);

            // Both branches build the formula key from this sheet's index; in the first branch
            // leafSheet equals it.
            if (leafSheet == mFormulaPool.Sheet.Index)
                mCellsDependents.AddLeaf(leafRow, leafColumn, FormulaCell.ToKey(leafSheet, fcIndex));
            else
                mFormulaPool.Sheet.Sheets[leafSheet].Cells.FormulaPool.LeafPool.mCellsDependents.AddLeaf(leafRow, leafColumn, FormulaCell.ToKey(mFormulaPool.Sheet.Index, fcIndex));

            // AddCell keeps keys sorted and drops duplicates, so a repeated reference leaves the
            // precedent list unchanged.
            mPrecedents[fcIndex].AddCell(Cell.ToKey(leafSheet, leafRow, leafColumn));
        }

        /// <summary>
        /// Range counterpart of AddCellLeaf; columns are narrowed to short for the range
        /// dependents.
        /// </summary>
        internal void AddRangeLeaf(int fcIndex, int leafSheet, int leafStartRow, int leafStartColumn, int leafEndRow, int leafEndColumn)
        {
            SyncForPool(fcIndex);

            FormulaLeafRange fr;
            long key;
            if (leafSheet == mFormulaPool.Sheet.Index)
            {
                fr = mRangeDependents.AddLeaf(leafStartRow, (short)leafStartColumn, leafEndRow, (short)leafEndColumn);
                key = FormulaCell.ToKey(leafSheet, fcIndex);
            }
            else
            {
                fr = mFormulaPool.Sheet.Sheets[leafSheet].Cells.FormulaPool.LeafPool.mRangeDependents.AddLeaf(leafStartRow, (short)leafStartColumn, leafEndRow, (short)leafEndColumn);
                key = FormulaCell.ToKey(mFormulaPool.Sheet.Index, fcIndex);
            }

            // The range is added to the formula's precedents only when AddRef reports true for
            // this key; the precedent keeps the same FormulaLeafRange object the dependents hold,
            // which OnRemove relies on.
            if (fr.AddRef(key))
                mPrecedents[fcIndex].AddRange(leafSheet, leafStartRow, fr);
        }
        #endregion

        #region OnChange (Public)
        /// <summary>
        /// Unlinks a removed formula from every dependent map it was registered in, then clears its
        /// slot; an index beyond the array or an empty slot does nothing.
        /// </summary>
        internal void OnFormulaRemove(FormulaCell fc)
        {
            if ((fc.Index < mPrecedents.Length) && (mPrecedents[fc.Index] != null))
            {
                mPrecedents[fc.Index].OnRemove(this, fc);
                mPrecedents[fc.Index] = null;
            }
        }

        /// <summary>
        /// Returns the sorted keys of formulas depending on a cell, or null when this sheet has no
        /// dependents or nothing matched. With recursive set, keys pushed onto toProcess are
        /// resolved to their formula cells and those cells' dependents are gathered too, across
        /// sheets.
        /// </summary>
        internal SortedLongList GetCellLeaves(int row, int column, bool recursive)
        {
            if ((mCellsDependents.Count < 1) && (mRangeDependents.Count < 1))
                return null;

            SortedLongList leaves = new SortedLongList(8);
            LongArrayList toProcess = new LongArrayList(8);

            // Both maps feed the same result list and the same work list.
            mCellsDependents.GatherLeaves(row, column, leaves, toProcess);
            mRangeDependents.GatherLeaves(row, (short)column, leaves, toProcess);

            if (recursive && (toProcess.Count > 0))
            {
                WorksheetCollection wss = mFormulaPool.Sheet.Sheets;
                do
                {
                    // Each popped key names a formula by sheet and pool index; that formula's own
                    // cell is then treated as the referenced cell.
                    long key = toProcess.Pop();
                    FormulaPool fp = wss[FormulaCell.GetSheetFromKey(key)].Cells.FormulaPool;
                    // A sheet whose pool has no leaf pool contributes no further dependents.
                    if (fp.LeafPool != null)
                    {
                        FormulaCell fc = fp[FormulaCell.GetIndexFromKey(key)];
                        fp.LeafPool.mCellsDependents.GatherLeaves(fc.CellRow, fc.CellColumn, leaves, toProcess);
                        fp.LeafPool.mRangeDependents.GatherLeaves(fc.CellRow, fc.CellColumn, leaves, toProcess);
                    }
                } while (toProcess.Count > 0);
            }
            return (leaves.Count == 0) ? null : leaves;
        }

        /// <summary>
        /// Null when fcIndex has no slot or no recorded precedents; FormulaPrecedent.GetEnumerator
        /// also returns null when both its lists are empty.
        /// </summary>
        internal IEnumerator GetPrecedentEnumerator(FormulaCalcRelInfo relInfo, int fcIndex)
        {
            return ((fcIndex >= mPrecedents.Length) || (mPrecedents[fcIndex] == null)) ? null : mPrecedents[fcIndex].GetEnumerator(relInfo);
        }
        #endregion

        #region OnChange (private)

        /// <summary>
        /// Propagates a change of one cell: gathers the formulas depending on it and hands them to
        /// the private overload, which follows the chain. Returns at once when this sheet has no
        /// dependents.
        /// </summary>
        internal void OnCellChange(int row, int column, LongArrayList processed)
        {
            if ((mCellsDependents.Count < 1) && (mRangeDependents.Count < 1))
                return;

            LongArrayList toProcess = new LongArrayList(8);
            mCellsDependents.GatherOnChange(row, column, mFormulaPool.Sheet.Sheets, toProcess);
            mRangeDependents.GatherOnChange(row, (short)column, mFormulaPool.Sheet.Sheets, toProcess);

            if (toProcess.Count > 0)
                OnCellChange(toProcess, processed);
        }

        /// <summary>
        /// Same as the cell overload but for every cell of an area.
        /// </summary>
        internal void OnCellChange(CellArea ca, LongArrayList processed)
        {
            if ((mCellsDependents.Count < 1) && (mRangeDependents.Count < 1))
                return;

            LongArrayList toProcess = new LongArrayList(8);
            mCellsDependents.GatherOnChange(ca, mFormulaPool.Sheet.Sheets, toProcess);
            mRangeDependents.GatherOnChange(ca, mFormulaPool.Sheet.Sheets, toProcess);

            if (toProcess.Count > 0)
                OnCellChange(toProcess, processed);
        }

        /// <summary>
        /// Drains the work list; every popped formula key is appended to processed when one is
        /// given, and the dependents of that formula's cell are pushed back onto the same list so
        /// the change spreads transitively across sheets.
        /// </summary>
        private void OnCellChange(LongArrayList toProcess, LongArrayList processed)
        {
            WorksheetCollection wss = mFormulaPool.Sheet.Sheets;
            bool isProcessed = processed != null;
            CellVisitorOnArrayFormulaChange visitor = new CellVisitorOnArrayFormulaChange(wss, toProcess);

            do
            {
                long key = toProcess.Pop();
                if (isProcessed)
                    processed.Add(key);

                Cells cs = wss[FormulaCell.GetSheetFromKey(key)].Cells;
                FormulaPool fp = cs.FormulaPool;
                FormulaCell fc = fp[FormulaCell.GetIndexFromKey(key)];

                // An array formula spanning several cells is reached through its header, so each
                // cell of its range is visited to reach formulas depending on those cells as well.
                if (fc.IsArrayFormulaHeader)
                {
                    CellArea ca = ((FormulaCellExp)fc).FormulaRange; //ca.TotalCount > 1
                    if (!ca.IsSingle)
                    {
                        // The visitor gathers through the leaf pool of the sheet holding the array
                        // formula, which may differ from this one, so it is reassigned for each
                        // header.
                        visitor.m_LeafPool = fp.LeafPool;
                        cs.VisitCellByRow(ca, ca.StartRow, ca.StartColumn, visitor, false, false);
                    }
                }

                // Dependents of the formula's own cell; none when that sheet has no leaf pool.
                if (fp.LeafPool != null)
                {
                    fp.LeafPool.mCellsDependents.GatherOnChange(fc.CellRow, fc.CellColumn, wss, toProcess);
                    fp.LeafPool.mRangeDependents.GatherOnChange(fc.CellRow, fc.CellColumn, wss, toProcess);
                }
            } while (toProcess.Count > 0);
        }
        #endregion

        #region Notifications
        internal void OnInsertRows(int rowIndex, int count, int startCol, int endCol)
        {
            //skip
        }

        internal void OnInsertColumns(int colIndex, int count, int startRow, int endRow)
        {
            //skip
        }

        internal void OnDelete(CellArea deleteRange, bool shiftUp)
        {
            //skip
        }
        #endregion

        /// <summary>
        /// Ensures a FormulaPrecedent exists at fcIndex. When fcIndex is past the array, the array
        /// is grown to the pool's current Table length, so fcIndex must be smaller than that
        /// length. Example: 4 slots, Table now 8, fcIndex 5 gives 8 slots with 0 to 3 kept and slot
        /// 5 new.
        /// </summary>
        private void SyncForPool(int fcIndex)
        {
            if (fcIndex < mPrecedents.Length)
            {
                if (mPrecedents[fcIndex] == null)
                    mPrecedents[fcIndex] = new FormulaPrecedent();
            }
            else
            {
                FormulaPrecedent[] temp = new FormulaPrecedent[mFormulaPool.Table.Length];
                Array.Copy(mPrecedents, 0, temp, 0, mPrecedents.Length);
                mPrecedents = temp;
                mPrecedents[fcIndex] = new FormulaPrecedent();
            }
        }

        /// <summary>
        /// Precedents of one formula: cell keys in ascending order without duplicates, plus range
        /// entries in insertion order. Only the first mCellCount and mRangeCount entries are valid;
        /// capacity starts at 2 and doubles.
        /// </summary>
        private class FormulaPrecedent
        {
            private long[] mCells;
            private FormulaRangePrecedent[] mRanges;
            private int mCellCount;
            private int mRangeCount;

            /// <summary>
            /// Prints the cell count and cell list on one line, then each range on its own line, or
            /// a "No ..." line for an empty list.
            /// </summary>
            internal void Output(TextWriter writer, string lineHeader, Worksheet sheet)
            {
                if (mCellCount > 0)
                {
                    StringBuilder line = new StringBuilder();
                    line.Append(lineHeader).Append(PalFormatter.IntToStr(mCellCount)).Append(" cells: ");
                    FormulaRelCache.BuildCellsInfo(this.mCells, 0, this.mCellCount, line, ",", lineHeader + "  ", 128 - line.Length, 128, null);
                    writer.WriteLine(line.ToString());
                }
                else
                    writer.WriteLine(lineHeader + "No cells.");

                if (mRangeCount > 0)
                {
                    writer.WriteLine(lineHeader + PalFormatter.IntToStr(mRangeCount) + " ranges: ");
                    string rangeLineHeader = lineHeader + "  ";
                    for (int i = 0; i < mRangeCount; i++)
                        mRanges[i].Output(writer, rangeLineHeader, sheet);
                }
                else
                    writer.WriteLine(lineHeader + "No range.");
            }

            internal FormulaPrecedent GetCopy()
            {
                FormulaPrecedent result = new FormulaPrecedent();
                result.Copy(this);
                return result;
            }

            /// <summary>
            /// Arrays get the source's capacity but only used entries are copied; each range entry
            /// is rebuilt with its own FormulaLeafRange copy, so it no longer shares that object
            /// with any dependent map.
            /// </summary>
            internal void Copy(FormulaPrecedent source)
            {
                this.mCellCount = source.mCellCount;
                this.mRangeCount = source.mRangeCount;
                if (this.mCellCount > 0)
                {
                    this.mCells = new long[source.mCells.Length];
                    Array.Copy(source.mCells, 0, this.mCells, 0, this.mCellCount);
                }
                if (this.mRangeCount > 0)
                {
                    this.mRanges = new FormulaRangePrecedent[source.mRanges.Length];
                    for (int i = this.mRangeCount - 1; i > -1; i--)
                        this.mRanges[i] = new FormulaRangePrecedent(source.mRanges[i]);
                }
            }

            /// <summary>
            /// Inserts a cell key keeping mCells sorted and free of duplicates, which the binary
            /// searches in this class rely on.
            /// </summary>
            public void AddCell(long key)
            {
                switch (this.mCellCount)
                {
                    // First key: capacity 2 so the one-key case below can write index 1 without
                    // growing.
                    case 0:
                        this.mCells = new long[2] { key, 0 };
                        this.mCellCount = 1;
                        break;
                    // Two keys placed in order; an equal key matches neither branch and is
                    // ignored.
                    case 1:
                        if (this.mCells[0] > key)
                        {
                            this.mCells[1] = this.mCells[0];
                            this.mCells[0] = key;
                            this.mCellCount = 2;
                        }
                        else if (this.mCells[0] < key)
                        {
                            this.mCells[1] = key;
                            this.mCellCount = 2;
                        }
                        break;
                    default:
                        //a simple binary search (we don't need know the index, but the position where to insert is required)
                        int pos = Array.BinarySearch(this.mCells, 0, this.mCellCount, key);
                        if (pos > -1) // ignore existing key
                            break;

                        // The complement of a negative search result is the insertion point.
                        // Example: keys 10, 20, 30 and new key 25 give pos 2.
                        pos = ~pos;
                        // Full: copy into an array of twice the size, leaving a gap at pos.
                        // Example: capacity 4 holding 10, 20, 25, 30, adding 15 gives capacity 8
                        // holding 10, 15, 20, 25, 30.
                        if (this.mCellCount == this.mCells.Length)
                        {
                            long[] temp = new long[this.mCellCount << 1];
                            if (pos > 0) //copy first portion
                                Array.Copy(this.mCells, 0, temp, 0, pos);

                            if (pos < this.mCellCount)
                                Array.Copy(this.mCells, pos, temp, pos + 1, this.mCellCount - pos);

                            temp[pos] = key;

                            this.mCells = temp;
                            this.mCellCount++;
                        }
                        else
                        {
                            // Room left: shift the tail right by one in place; when pos equals the
                            // count the key is simply appended.
                            if (pos < this.mCellCount)
                                Array.Copy(this.mCells, pos, this.mCells, pos + 1, this.mCellCount - pos);

                            this.mCells[pos] = key;
                            this.mCellCount++;
                        }
                        break;
                }
            }

            /// <summary>
            /// Appends a range entry with no sorting or duplicate check; AddRangeLeaf filters
            /// repeats through AddRef before calling this.
            /// </summary>
            public void AddRange(int sheetIndex, int startRow, FormulaLeafRange fr)
            {
                switch (this.mRangeCount)
                {
                    case 0:
                        this.mRanges = new FormulaRangePrecedent[2]
                                       { new FormulaRangePrecedent(sheetIndex, startRow, fr),null };
                        this.mRangeCount = 1;
                        break;
                    case 1:
                        this.mRanges[1] = new FormulaRangePrecedent(sheetIndex, startRow, fr);
                        this.mRangeCount = 2;
                        break;
                    // Doubles capacity when full, for example 4 entries in a 4-slot array grow to
                    // 8 slots.
                    default:
                        if (this.mRangeCount == this.mRanges.Length)
                        {
                            FormulaRangePrecedent[] temp = new FormulaRangePrecedent[this.mRangeCount << 1];
                            Array.Copy(this.mRanges, 0, temp, 0, this.mRangeCount);
                            this.mRanges = temp;
                        }
                        this.mRanges[this.mRangeCount] = new FormulaRangePrecedent(sheetIndex, startRow, fr);
                        this.mRangeCount++;
                        break;
                }
            }

            /// <summary>
            /// Removes this formula's key from the dependents of every cell and range it refers to,
            /// looking up the pool of each precedent's own sheet.
            /// </summary>
            public void OnRemove(FormulaLeafPool leafPool, FormulaCell fc)
            {
                int itemSheetIndex = leafPool.mFormulaPool.Sheet.Index;
                WorksheetCollection wss = leafPool.mFormulaPool.Sheet.Sheets;
                // Must match the key used when registering, which AddCellLeaf and AddRangeLeaf
                // build from the formula's own sheet index.
                long key = FormulaCell.ToKey(itemSheetIndex, fc.Index);

                if (this.mCellCount > 0)
                {
                    long itemKey;
                    int sheetIndex;
                    for (int i = this.mCellCount - 1; i > -1; i--)
                    {
                        itemKey = this.mCells[i];
                        sheetIndex = Cell.GetSheetFromKey(itemKey);
                        if (itemSheetIndex == sheetIndex)
                            leafPool.mCellsDependents.RemoveLeaf(Cell.GetRowFromKey(itemKey), Cell.GetColumnFromKey(itemKey), key);
                        else
                            wss[sheetIndex].Cells.FormulaPool.LeafPool.mCellsDependents.RemoveLeaf(Cell.GetRowFromKey(itemKey), Cell.GetColumnFromKey(itemKey), key);
                    }
                }

                if (this.mRangeCount > 0)
                {
                    FormulaRangePrecedent frp;
                    for (int i = this.mRangeCount - 1; i > -1; i--)
                    {
                        frp = this.mRanges[i];
                        // The shared FormulaLeafRange drops this formula's key; when RemoveLeaf
                        // reports true the range itself is removed from its sheet's range
                        // dependents, located by the stored start row.
                        if (frp.mRange.RemoveLeaf(key))
                            wss[frp.mSheetIndex].Cells.FormulaPool.LeafPool.mRangeDependents.RemoveRange(frp.mRowIndex, frp.mRange);
                    }
                }
            }

            /// <summary>
            /// Null when empty so callers can skip enumeration; the enumerator holds references to
            /// these arrays and counts.
            /// </summary>
            public IEnumerator GetEnumerator(FormulaCalcRelInfo relInfo)
            {
                return ((this.mCellCount < 1) && (this.mRangeCount < 1)) ? null :
                       new PrecedentEnumerator(this.mCells, this.mCellCount, this.mRanges, this.mRangeCount, relInfo);
            }

            /// <summary>
            /// Moves row numbers of stored cell keys on one sheet by count after rows are inserted
            /// at rowIndex. A negative startCol means whole rows: every key from the first one at
            /// or after (sheet, rowIndex, 0) to the end of that sheet's keys is moved. Otherwise
            /// only keys whose column lies in startCol to endCol move, and CollectionUtil.Shift
            /// rearranges blocks of moved and unmoved keys.
            /// </summary>
            internal void OnInsertRows(int sheetIndex, int rowIndex, int count, int startCol, int endCol)
            {
                if (this.mCellCount > 0)
                {
                    // Starts at the first key not below row rowIndex on this sheet; returns when
                    // no key of this sheet lies there.
                    int pos = Array.BinarySearch(this.mCells, 0, this.mCellCount, Cell.ToKey(sheetIndex, rowIndex, (startCol < 0) ? 0 : startCol));
                    if (pos < 0)
                    {
                        pos = ~pos;
                        if ((pos == this.mCellCount) || (Cell.GetSheetFromKey(this.mCells[pos]) != sheetIndex)) //not found
                            return; //not found
                    }

                    long key = this.mCells[pos];
                    if (startCol < 0) //whole row
                    {
                        do
                        {
                            this.mCells[pos] = Cell.ToKey(sheetIndex, Cell.GetRowFromKey(key) + count, Cell.GetColumnFromKey(key));
                            pos++;
                            if (pos == this.mCellCount)
                                break;

                            key = this.mCells[pos];
                        } while (Cell.GetSheetFromKey(key) == sheetIndex);
                    }
                    else //merge cell
                    {
                        // startIndex marks the start of the current run of moved keys, idleIndex
                        // the first unmoved key after it, or -1 when there is none.
                        int startIndex = pos;
                        int idleIndex = -1;
                        do
                        {
                            int r = Cell.GetRowFromKey(key);
                            int c = Cell.GetColumnFromKey(key);
                            if ((c >= startCol) && (c <= endCol))
                            {
                                this.mCells[pos] = Cell.ToKey(sheetIndex, r + count, c);

                                if (idleIndex > -1)
                                {
                                    if (idleIndex > startIndex)
                                        CollectionUtil.Shift<long>(this.mCells, startIndex, idleIndex - startIndex, pos - idleIndex);

                                    startIndex = pos;
                                    idleIndex = -1;
                                }
                            }
                            else if (idleIndex < 0)
                                idleIndex = pos;

                            pos++;
                            if (pos == this.mCellCount)
                                break;

                            key = this.mCells[pos];
                        } while (Cell.GetSheetFromKey(key) == sheetIndex);

                        if (idleIndex > startIndex)
                            CollectionUtil.Shift<long>(this.mCells, startIndex, idleIndex - startIndex, pos - idleIndex);
                    }
                }
            }

            /// <summary>
            /// Moves column numbers by count for keys on one sheet with column at or after
            /// colIndex, within rows startRow to endRow, or all rows from 0 when startRow is
            /// negative. Each key keeps its row, so keys of the same row stay ordered.
            /// </summary>
            internal void OnInsertColumns(int sheetIndex, int colIndex, int count, int startRow, int endRow)
            {
                if (this.mCellCount > 0)
                {
                    // Lookup starts at (sheet, first row, colIndex); the method returns when the
                    // insertion point is past the end, on another sheet, or beyond endRow.
                    int pos = Array.BinarySearch(this.mCells, 0, this.mCellCount, Cell.ToKey(sheetIndex, (startRow < 0) ? 0 : startRow, colIndex));
                    if (pos < 0)
                    {
                        pos = ~pos;
                        if ((pos == this.mCellCount) ||              //not found
                            (Cell.GetSheetFromKey(this.mCells[pos]) != sheetIndex) || //sheet changed
                            ((startRow > -1) && (Cell.GetRowFromKey(this.mCells[pos]) > endRow)))
                            return;
                    }

                    long key = this.mCells[pos];
                    int r = Cell.GetRowFromKey(key);
                    do
                    {
                        int c = Cell.GetColumnFromKey(key);
                        if (c >= colIndex)
                            this.mCells[pos] = Cell.ToKey(sheetIndex, r, c + count);
                        pos++;
                        if (pos == this.mCellCount)
                            break;

                        key = this.mCells[pos];
                        if (Cell.GetSheetFromKey(key) != sheetIndex)
                            break;

                        r = Cell.GetRowFromKey(key);
                    } while ((startRow < 0) || (r <= endRow));
                }
            }

            /// <summary>
            /// Handles rows startRow to startRow + count - 1 being deleted on one sheet: cell keys
            /// in that band are cut out of mCells and range entries lying wholly inside it are
            /// dropped.
            /// </summary>
            internal void OnDeleteUp(int sheetIndex, int startRow, int count, int startCol, int endCol)
            {
                int endRow = startRow + count - 1;

                if (this.mCellCount > 0)
                {
                    int pos = Array.BinarySearch(this.mCells, 0, this.mCellCount, Cell.ToKey(sheetIndex, endRow, (startCol < 0) ? 16383 : endCol));
                    bool fitRange = true;
                    if (pos < 0)
                    {
                        pos = ~pos - 1;
                        if ((pos < 0) || (Cell.GetSheetFromKey(this.mCells[pos]) != sheetIndex))
                            fitRange = false;
                    }

                    if (fitRange)
                    {
                        long key = this.mCells[pos];
                        int endIndex = -1;
                        if (startCol < 0)
                        {
                            do
                            {
                                int r = Cell.GetRowFromKey(key);
                                if (r > endRow)
                                    this.mCells[pos] = Cell.ToKey(sheetIndex, r - count, Cell.GetColumnFromKey(key));
                                else if (r >= startRow)
                                {
                                    if (endIndex < 0)
                                        endIndex = pos + 1;
                                }
                                else
                                    break;
                                pos--;
                                if (pos < 0)
                                    break;

                                key = this.mCells[pos];
                                if (Cell.GetSheetFromKey(key) != sheetIndex)
                                    break;
                            } while (true);

                            // Removes the block of deleted keys from pos + 1 to endIndex - 1 by
                            // moving the tail down. Example: keys with rows 1, 3, 4, 7 and rows 3
                            // to 4 deleted: the scan stops at pos 0 with endIndex 3, so the key at
                            // index 3 moves to index 1 and the count drops by 2.
                            if (endIndex > -1)
                            {
                                Array.Copy(this.mCells, endIndex, this.mCells, pos + 1, this.mCellCount - endIndex);
                                this.mCellCount -= endIndex - pos - 1;
                            }
                        }
                        else
                        {
                            endIndex = pos;
                            int startIndex = -1;
                            do
                            {
                                int r = Cell.GetRowFromKey(key);
                                int c = Cell.GetColumnFromKey(key);
                                if ((c >= startCol) && (c <= endCol))
                                {
                                    this.mCells[pos] = Cell.ToKey(sheetIndex, r - count, c);
                                    if (startIndex > -1)
                                    {
                                        if (startIndex > endIndex)
                                            CollectionUtil.Shift<long>(this.mCells, endIndex, startIndex - endIndex, pos - startIndex);

                                        endIndex = pos;
                                        startIndex = -1;
                                    }
                                }
                                else if (startIndex < 0)
                                    startIndex = pos;

                                pos++;
                                if (pos == this.mCellCount)
                                    break;

                                key = this.mCells[pos];
                            } while (Cell.GetSheetFromKey(key) == sheetIndex);

                            if (startIndex > endIndex)
                                CollectionUtil.Shift<long>(this.mCells, endIndex, startIndex - endIndex, pos - startIndex);
                        }
                    }
                }

                // Range entries are compacted from the end: endIndex marks one past a run of
                // entries to drop, and the run is removed as soon as a kept entry is met before
                // it.
                if (this.mRangeCount > 0)
                {
                    int endIndex = -1;
                    FormulaRangePrecedent rp;
                    for (int i = this.mRangeCount - 1; i > -1; i--)
                    {
                        rp = this.mRanges[i];
                        // Dropped only when on this sheet, starting at or after startRow, ending
                        // at or before endRow and, for a partial-column delete, lying within
                        // startCol to endCol.
                        if ((rp.mSheetIndex == sheetIndex) && (rp.mRowIndex >= startRow) &&
                            (rp.mRange.mEndRow <= endRow) && ((startCol < 0) || ((startCol <= rp.mRange.mStartColumn) &&
                            (endCol >= rp.mRange.mEndColumn))))
                        {
                            if (endIndex < 0)
                                endIndex = i + 1;
                        }
                        else if (endIndex > -1)
                        {
                            Array.Copy(this.mRanges, endIndex, this.mRanges, i + 1, this.mRangeCount - endIndex);
                            this.mRangeCount -= endIndex - i - 1;
                            endIndex = -1;
                        }
                    }
                    // A run reaching index 0 is removed here. Example: entries A, B, C with A and
                    // B inside the deleted band give endIndex 2, so C moves to index 0 and the
                    // count becomes 1.
                    if (endIndex > -1)
                    {
                        Array.Copy(this.mRanges, endIndex, this.mRanges, 0, this.mRangeCount - endIndex);
                        this.mRangeCount -= endIndex;
                    }
                }
            }
        }

        /// <summary>
        /// One range a formula refers to: sheet index and start row are stored here, the remaining
        /// bounds are read from the FormulaLeafRange.
        /// </summary>
        private class FormulaRangePrecedent
        {
            internal readonly int mSheetIndex;
            /// <summary>
            /// When built through AddRangeLeaf, the same object the sheet's range dependents hold,
            /// so OnRemove can detach this formula from it.
            /// </summary>
            internal readonly FormulaLeafRange mRange;
            internal int mRowIndex;

            internal void Output(TextWriter writer, string lineHeader, Worksheet sheet)
            {
                StringBuilder header = new StringBuilder();
                header.Append(lineHeader).Append("[").Append(PalFormatter.IntToStr(mSheetIndex)).Append("]!");
                writer.Write(header.ToString());

                mRange.Output(writer, lineHeader, sheet, mRowIndex);
            }

            internal FormulaRangePrecedent(int sheetIndex, int rowIndex, FormulaLeafRange fr)
            {
                this.mSheetIndex = sheetIndex;
                this.mRowIndex = rowIndex;
                this.mRange = fr;
            }

            /// <summary>
            /// The copy gets its own FormulaLeafRange rather than sharing the source's.
            /// </summary>
            internal FormulaRangePrecedent(FormulaRangePrecedent source)
            {
                mSheetIndex = source.mSheetIndex;
                mRowIndex = source.mRowIndex;
                mRange = new FormulaLeafRange(source.mRange);
            }
        }

        /// <summary>
        /// Yields a formula's precedent cells first, then its ranges, each as a ReferredArea whose
        /// sheet is resolved through the calculation info's external sheet lookup.
        /// </summary>
        private class PrecedentEnumerator : IEnumerator
        {
            [CXXRawPointerMember]
            private FormulaCalcRelInfo mRelInfo;
            private long[] mCells;
            private FormulaRangePrecedent[] mRanges;
            private int mCellCount;
            private int mRangeCount;
            private bool mUseCell;
            private int mPos;

            public object Current
            {
                get
                {
                    if (mUseCell)
                    {
                        long key = mCells[mPos];
                        return new ReferredArea(RangeReference.CreateInstance(mRelInfo.Cache.GetExternalSheet(Cell.GetSheetFromKey(key)),
                                                   Cell.GetRowFromKey(key), Cell.GetColumnFromKey(key)), mRelInfo);
                    }
                    else
                    {
                        FormulaRangePrecedent frp = mRanges[mPos];
                        return new ReferredArea(RangeReference.CreateInstance(mRelInfo.Cache.GetExternalSheet(frp.mSheetIndex),
                                                                              frp.mRowIndex, frp.mRange.mStartColumn, frp.mRange.mEndRow, frp.mRange.mEndColumn), mRelInfo);
                    }
                }
            }

            internal PrecedentEnumerator(long[] cells, int cellCount, FormulaRangePrecedent[] ranges, int rangeCount, FormulaCalcRelInfo relInfo)
            {
                mRelInfo = relInfo;
                mCells = cells;
                mRanges = ranges;
                mCellCount = cellCount;
                mRangeCount = rangeCount;
                mPos = -1;
                mUseCell = mCellCount > 0;
            }

            public void Reset()
            {
                mPos = -1;
                mUseCell = mCellCount > 0;
            }

            /// <summary>
            /// Example: 2 cells and 1 range return true at cell positions 0 and 1, then switch to
            /// ranges with mPos 0 and return true, then false.
            /// </summary>
            public bool MoveNext()
            {
                mPos++;
                if (mUseCell)
                {
                    if (mPos < mCellCount)
                        return true;

                    // Cells exhausted: restart the position at the first range.
                    mUseCell = false;
                    mPos = 0;
                }
                if (mPos < mRangeCount)
                    return true;

                // Pinned at the range count so further calls keep returning false.
                mPos = mRangeCount;
                return false;
            }
        }

        /// <summary>
        /// Used while spreading a change through a multi-cell array formula: for each formula cell
        /// of the array's range, pushes that cell's dependents onto the shared work list.
        /// </summary>
        private class CellVisitorOnArrayFormulaChange : ICellVisitor
        {
            [CXXRawPointerMember]
            private readonly WorksheetCollection m_Wss;
            [CXXRawPointerMember]
            private readonly LongArrayList m_ToProcess;
            /// <summary>
            /// Set by the caller to the leaf pool of the array's sheet before each visit; when
            /// null, flags are still reset but nothing is gathered.
            /// </summary>
            [CXXRawPointerMember]
            internal FormulaLeafPool m_LeafPool;
            /// <summary>
            /// Reused for every visited cell instead of allocating one per cell.
            /// </summary>
            private readonly CellData m_Buffer = new CellData();
            #region Constructor
            internal CellVisitorOnArrayFormulaChange(WorksheetCollection wss, LongArrayList toProcess)
            {
                m_Wss = wss;
                m_ToProcess = toProcess;
            }
            #endregion
            public bool Visit(AbstractRow rowData, int position)
            {
                CellData cellData = rowData.ValueToCellData(position, m_Buffer);
                // Non-formula cells return false; formula cells return true whether or not they
                // were handled.
                if (cellData.RawType != RawCellValueType.Formula)
                    return false;

                FormulaCell fc = (FormulaCell)cellData.Value;
                // Only formula cells with calculation flag 2 are reset to 0 and have their
                // dependents gathered; other formula cells are left as they are.
                if (fc.CalculationFlag == 2)
                {
                    fc.CalculationFlag = 0;
                    if (m_LeafPool != null)
                    {
                        m_LeafPool.mCellsDependents.GatherOnChange(fc.CellRow, fc.CellColumn, m_Wss, m_ToProcess);
                        m_LeafPool.mRangeDependents.GatherOnChange(fc.CellRow, fc.CellColumn, m_Wss, m_ToProcess);
                    }
                }
                return true;
            }
        }
    }
}
