/*
 * Builds a read-only index of the rows that contain a cell passing a test supplied by a subclass,
 * and answers row, cell, cell-data and enumeration requests from that index alone. The constructor
 * scans every row once and keeps the cache data of each matching row in scan order. Every later
 * lookup binary-searches that list by row index. A shared cursor (mRawPosInCache), together with
 * the last row data and Row built, lets repeated requests for the same row skip the search. Each
 * cached row also has a remembered cell position that is passed back and forth with the cell cache
 * of each Row built for it.
 */
using System;
using Aspose.Cells.Collections;

namespace Aspose.Cells.CellsSs
{
    /// <summary>
    /// Subclasses only decide which cells qualify, but the base constructor calls Cache before the
    /// subclass constructor body has run, so an override must not depend on state that body sets.
    /// </summary>
    internal abstract class CellsAccessorConditionalCellCache : IIndexedList, ICellsAccessor
    {
        /// <summary>
        /// Row index of the last row stored, or -1 when no row matched; both MaxCellRow and
        /// MaxDataRow report it.
        /// </summary>
        private readonly int mMaxRow;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Cells mCells;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private RowCollection mRows;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private AbstractRowCollection mRowsData;
        /// <summary>
        /// One cache-data array per qualifying row, in scan order; the element before last is the
        /// row index used as the search key, and the last element is the row's position in
        /// mRowsData.
        /// </summary>
        private int[][] mRowsCacheData;
        /// <summary>
        /// Parallel to mRowsCacheData: for each cached row, the last cell position found there,
        /// used as the starting point of the next cell search in that row.
        /// </summary>
        private int[] mRawCellPos;

        /// <summary>
        /// Last row data loaded by GetCachedRowData; GetRowData, GetRow and ToCellData compare
        /// against it to skip the search.
        /// </summary>
        private AbstractRow mCacheRowData;
        private Row mCacheRow;

        /// <summary>
        /// Index of the most recent lookup in mRowsCacheData, or the insertion point after a miss;
        /// it also selects which mRawCellPos slot is read and written.
        /// </summary>
        private int mRawPosInCache = 0;

        internal CellsAccessorConditionalCellCache(Cells cells, RowCollection rows)
            : base()
        {
            mCells = cells;
            mRows = rows;
            mRowsData = rows.RowsData;

            // Sized for the case where every row matches; it is trimmed after the scan.
            mRowsCacheData = new int[mRowsData.Count][];

            int maxRow = -1;

            if (mRowsCacheData.Length > 0)
            {
                int cachePos = 0;

                IPositionEnumerator enRow = mRowsData.GetPositionEnumeratorBetweenPosition(-1, -1, false);
                IPositionEnumerator enCol;

                int pos;
                AbstractRow row = null;

                while ((pos = enRow.MoveNext()) >= 0)
                {
                    row = mRowsData.GetRowByPosition(pos, true);
                    if (row.Count > 0)
                    {
                        enCol = row.GetPositionEnumeratorBetweenPosition(-1, -1, false);

                        while ((pos = enCol.MoveNext()) >= 0)
                        {
                            // Stops at the first qualifying cell, because one match is enough to
                            // keep the row and each row is stored at most once.
                            if (Cache(row, pos))
                            {
                                mRowsCacheData[cachePos++] = (int[])row.GetCacheData();

                                // Overwritten on each stored row, so it ends as the index of the
                                // last row stored.
                                maxRow = row.RowIndex;

                                break;
                            }
                        }
                    }
                }

                if (cachePos > 0)
                {
                    // Places the cursor on the last entry and preloads its row data, so
                    // mCacheRowData is already set after construction.
                    mRawPosInCache = cachePos - 1;
                    GetCachedRowData(mRawPosInCache);
                }

                if (cachePos < mRowsCacheData.Length)
                {
                    // Shrinks the array to the rows actually kept, so Count and the binary search
                    // never see null entries; for example, 10 rows with 3 matches leave 3 entries.
                    int[][] tem = new int[cachePos][];
                    System.Array.Copy(mRowsCacheData, 0, tem, 0, cachePos);

                    mRowsCacheData = tem;
                }
            }

            // Allocated after trimming so that it stays parallel to mRowsCacheData; every slot
            // starts at 0.
            mRawCellPos = new int[mRowsCacheData.Length];

            mMaxRow = maxRow;
        }

        /// <summary>
        /// Returns true when the cell at the given position makes its row part of the cache.
        /// </summary>
        protected abstract bool Cache(AbstractRow rowData, int pos);

        internal AbstractRow GetCachedRowData(int cachePos)
        {
            // Also makes this row the shared current row data.
            mCacheRowData = mRowsData.GetRowByCachedData(mRowsCacheData[cachePos]);

            return mCacheRowData;
        }

        internal Row GetCachedRow(int cachePos)
        {
            // Builds a new Row on every call, replacing the shared mCacheRow, and seeds the Row's
            // cell cache with this entry's remembered cell position.
            mCacheRow = new Row(mCells, mRows, GetCachedRowData(cachePos), false);
            mCacheRow.CellCache.CachedRawPosition = mRawCellPos[cachePos];

            return mCacheRow;
        }

        internal AbstractRow SearchInCache(int rowIndex)
        {
            // Searches the row-index keys returned by GetIndex and passes the previous cursor
            // along. For example, with cached rows 2, 5 and 9, row 5 gives 1; row 6 gives -3,
            // which is decoded to insertion point 2, and null is returned.
            mRawPosInCache =
                CollectionUtil.BinarySearch(this, rowIndex, mRawPosInCache);


            if (mRawPosInCache < 0)
            {
                mRawPosInCache = -mRawPosInCache - 1;
                return null;
            }

            return GetCachedRowData(mRawPosInCache);
        }

        #region IIndexedList 成员

        public int Count
        {
            get { return mRowsCacheData.Length; }
        }

        public int GetIndex(int position)
        {
            int[] cache = mRowsCacheData[position];
            // The row index stored in each entry is the key the binary search compares, so the
            // binary search depends on these keys being sorted.
            return cache[cache.Length - 2];
        }

        #endregion

        #region IPositionIdList 成员


        public Aspose.Cells.Collections.IIndexEnumerator GetEnumerator()
        {
            return new IndexEnumeratorOfIndexedList(this);
        }

        #endregion

        #region IList 成员

        public bool ArrayBacked
        {
            get { return false; }
        }

        public int[] ToArray()
        {
            // Copies out only the row-index keys, one per cached row.
            int[] result = new int[mRowsCacheData.Length];
            for (int i = 0; i < result.Length; i++)
            {
                int[] cache = mRowsCacheData[i];
                result[i] = cache[cache.Length - 2];
            }

            return result;
        }

        #endregion

        #region IRowList 成员

        public int GetPositionInRowsData(int position)
        {
            int[] cache = mRowsCacheData[position];
            // The row's position in mRowsData, which the enumerators report through
            // CurrentRowPosition.
            return cache[cache.Length - 1];
        }

        #endregion

        #region ICellsAccessor 成员

        public bool IsCached
        {
            get { return true; }
        }

        public Cells Cells
        {
            get { return mCells; }
        }

        public int MaxCellRow
        {
            // Both maxima are the last row that has a qualifying cell, not the last row that holds
            // any data.
            get { return mMaxRow; }
        }

        public int MaxDataRow
        {
            get { return mMaxRow; }
        }

        public AbstractRow GetRowData(int rowIndex)
        {
            // Checks the shared row data first, then the shared Row, and searches only if neither
            // matches.
            if (mCacheRowData != null && mCacheRowData.RowIndex == rowIndex)
            {
                return mCacheRowData;
            }
            else if (mCacheRow != null && mCacheRow.Index == rowIndex)
            {
                return mCacheRow.RowData;
            }

            return SearchInCache(rowIndex);
        }

        public Row GetRow(int rowIndex)
        {
            if (mCacheRow != null && mCacheRow.Index == rowIndex)
            {
                return mCacheRow;
            }
            else if (mCacheRowData != null && mCacheRowData.RowIndex == rowIndex)
            {
                // Reuses the loaded row data without a search; the remembered cell position is
                // taken from the slot mRawPosInCache currently points at.
                mCacheRow = new Row(mCells, mRows, mCacheRowData, false);
                mCacheRow.CellCache.CachedRawPosition = mRawCellPos[mRawPosInCache];
                return mCacheRow;
            }

            // Same search and miss handling as SearchInCache, but a hit builds a Row instead of
            // returning row data.
            mRawPosInCache =
                CollectionUtil.BinarySearch(this, rowIndex, mRawPosInCache);


            if (mRawPosInCache < 0)
            {
                mRawPosInCache =
                    -mRawPosInCache - 1;
                return null;
            }

            return GetCachedRow(mRawPosInCache);
        }

        public Cell GetCell(int rowIndex, int columnIndex)
        {
            Row row = GetRow(rowIndex);
            if (row == null)
            {
                return null;
            }

            Cell cell =
                row.CellCache.GetCell(columnIndex, true, false);

            // Saves where the row's cell cache stopped, so the next Row built for this entry
            // starts its cell search there.
            mRawCellPos[mRawPosInCache] = row.CellCache.CachedRawPosition;

            return cell;

        }

        public CellData ToCellData(int rowIndex, CellData celldata, int fields)
        {
            // When the shared Row matches, an existing Cell object for the column is synced and
            // its CellData is returned, instead of reading the raw row data.
            if (mCacheRow != null && mCacheRow.Index == rowIndex)
            {
                Cell cell = mCacheRow.CellCache.GetCachedCell(celldata.Column);
                if (cell != null)
                {
                    cell.Sync();
                    return cell.CellData;
                }


                // When no Cell object exists, the column is located in the row; a negative
                // position means the row has no cell there.
                int pos =
                    mCacheRow.GetCellPosition(celldata.Column);

                if (pos < 0)
                {
                    return null;
                }

                return mCacheRow.RowData.ToCellData(pos, celldata, fields);
            }



            // Otherwise the raw row data is reused or loaded; a row not in the cache returns null.
            if (mCacheRowData == null
                || mCacheRowData.RowIndex != rowIndex)
            {
                mCacheRowData = SearchInCache(rowIndex);
                if (mCacheRowData == null)
                {
                    return null;
                }
            }

            // Searches for the column starting from the remembered position. A miss stores the
            // insertion point (-result-1) and a hit stores the found position, so the next search
            // in this row starts there.
            int postion = mCacheRowData.GetPosition(celldata.Column
                , mRawCellPos[mRawPosInCache]);

            if (postion < 0)
            {
                mRawCellPos[mRawPosInCache] = -postion - 1;
                return null;
            }

            mRawCellPos[mRawPosInCache] = postion;
            return mCacheRowData.ToCellData(postion, celldata, fields);
        }

        /// <summary>
        /// Both directions read only the cache, so they see only the rows kept at construction.
        /// </summary>
        public RowEnumerator GetRowEnumerator(int startRow, int endRow, bool reversed)
        {
            if (reversed)
            {
                return new ConditionalRowEnumeratorWithCacheBackward(this, startRow, endRow);
            }
            else
            {
                return new ConditionalRowEnumeratorWithCacheForward(this, startRow, endRow);
            }
        }

        #endregion


        /// <summary>
        /// Holds a half-open range [mStartPos, mEndPos) of cache positions and a current position
        /// mPos; the subclasses only set the direction.
        /// </summary>
        private abstract class ConditionalRowEnumeratorWithCache : RowEnumerator
        {
            protected readonly CellsAccessorConditionalCellCache mCache;

            protected readonly int mStartPos;
            protected readonly int mEndPos;
            protected int mPos;

            internal ConditionalRowEnumeratorWithCache(CellsAccessorConditionalCellCache cache
                , int startRow, int endRow)
                : base()
            {
                mCache = cache;

                // A negative startRow means starting at the first cached row, and a negative
                // endRow means running through the last. An uncached startRow starts at the next
                // cached row. An uncached endRow ends before the next cached row, and a cached
                // endRow is included. For example, with cached rows 2, 5 and 9, startRow 3 and
                // endRow 9 give the range 1 to 3, which yields rows 5 and 9.
                if (startRow < 0)
                {
                    mStartPos = 0;

                    if (endRow < 0)
                    {
                        mEndPos = cache.mRowsCacheData.Length;
                    }
                    else
                    {
                        mPos = CollectionUtil.BinarySearch(cache, endRow, 0);

                        if (mPos < 0)
                        {
                            mEndPos = -mPos - 1;
                        }
                        else
                        {
                            mEndPos = mPos + 1;
                        }
                    }
                }
                else
                {
                    mPos = CollectionUtil.BinarySearch(cache, startRow, 0);

                    if (mPos < 0)
                    {
                        mStartPos = -mPos - 1;
                        if (endRow < 0)
                        {
                            mEndPos = cache.mRowsCacheData.Length;
                        }
                        else if (endRow == startRow)
                        {
                            // Start and end are the same uncached row, so the range is empty.
                            mEndPos = mStartPos;
                        }
                        else
                        {
                            mPos = CollectionUtil.BinarySearch(cache, endRow, mStartPos);

                            if (mPos < 0)
                            {
                                mEndPos =
                                    -mPos - 1;
                            }
                            else
                            {
                                mEndPos =
                                    mPos + 1;
                            }
                        }
                    }
                    else
                    {
                        mStartPos = mPos;

                        if (endRow < 0)
                        {
                            mEndPos = cache.mRowsCacheData.Length;
                        }
                        else if (endRow == startRow)
                        {
                            // Start and end are the same cached row, so the range holds exactly
                            // that entry.
                            mEndPos = mStartPos + 1;
                        }
                        else
                        {
                            mPos = CollectionUtil.BinarySearch(cache, endRow, mStartPos + 1);

                            if (mPos < 0)
                            {
                                mEndPos =
                                    -mPos - 1;
                            }
                            else
                            {
                                mEndPos =
                                    mPos + 1;
                            }
                        }
                    }
                }

                // mPos held search results until now; Reset moves it just outside the range, ready
                // for the first MoveNext.
                Reset();
            }

            #region IRowEnumerator 成员

            public override AbstractRowCollection CurrentRowsData
            {
                get { return mCache.mRowsData; }
            }

            public override RowCollection CurrentRows
            {
                get { return mCache.mRows; }
            }

            public override int CurrentRowPosition
            {
                get { return mCache.GetPositionInRowsData(mPos); }
            }

            public override AbstractRow CurrentRowData
            {
                // Each read reloads the row data and replaces the owner's shared current row, so
                // enumerating also moves the accessor's cache state.
                get { return mCache.GetCachedRowData(mPos); }
            }

            public override Row CurrentRow
            {
                // Builds a new Row on every read.
                get { return mCache.GetCachedRow(mPos); }
            }

            #endregion

            #region IEnumerator 成员

            public override object Current
            {
                get { return mCache.GetCachedRow(mPos); }
            }

            #endregion

            public override void Sync()
            {
            }

            /// <summary>
            /// The list of cached rows does not change after construction.
            /// </summary>
            public override bool ImmutableRows
            {
                get { return true; }
            }

            /// <summary>
            /// Only logs a debug message; this enumerator does no resync.
            /// </summary>
            public override void SyncRows(int prevId, int prevPosition)
            {
                Aspose.Cells.Internal.Porting.PalDebugUtil.Debug("Check the logic of using CellsAccessorConditionalCellCache.RowEnumerator, it should not be synchronized.");
            }
        }

        private class ConditionalRowEnumeratorWithCacheForward : ConditionalRowEnumeratorWithCache
        {
            internal ConditionalRowEnumeratorWithCacheForward(CellsAccessorConditionalCellCache cache
                , int startRow, int endRow)
                : base(cache, startRow, endRow)
            {
            }

            #region IRowEnumerator 成员



            public override bool MoveNext()
            {
                // Pre-increments, so Reset's mStartPos-1 becomes mStartPos on the first call.
                mPos++;

                return mPos < mEndPos;

            }

            public override void Reset()
            {
                mPos = mStartPos - 1;
            }

            public override void MoveTo(int rowIndex)
            {
                // Leaves mPos just before the target, so the next MoveNext lands on rowIndex or,
                // if that row is not cached, on the next cached row. For example, with cached rows
                // 2, 5 and 9, MoveTo(6) gets -3 and sets mPos to 1, and MoveNext then yields row
                // 9.
                mPos =
                    CollectionUtil.BinarySearch(mCache, rowIndex, mPos);

                if (mPos < 0)
                {
                    mPos =
                        -mPos - 2;
                }
                else
                {
                    mPos--;
                }
            }

            #endregion
        }

        private class ConditionalRowEnumeratorWithCacheBackward : ConditionalRowEnumeratorWithCache
        {
            internal ConditionalRowEnumeratorWithCacheBackward(CellsAccessorConditionalCellCache cache
                , int startRow, int endRow)
                : base(cache, startRow, endRow)
            {

            }

            #region IRowEnumerator 成员



            public override bool MoveNext()
            {
                mPos--;

                return mPos >= mStartPos;

            }

            public override void Reset()
            {
                // Starts one past the end, so the first MoveNext lands on mEndPos-1.
                mPos = mEndPos;
            }

            public override void MoveTo(int rowIndex)
            {
                // Leaves mPos just after the target, so the next MoveNext lands on rowIndex or on
                // the last cached row before it. For example, with cached rows 2, 5 and 9,
                // MoveTo(6) gets -3 and sets mPos to 2, and MoveNext then yields row 5.
                mPos =
                    CollectionUtil.BinarySearch(mCache, rowIndex, mPos);

                if (mPos < 0)
                {
                    mPos =
                        -mPos - 1;
                }
                else
                {
                    mPos++;
                }
            }

            #endregion
        }
    }
}
