/*
 * Gives uncached access to cells: row, cell and cell-data requests go straight to the
 * RowCollection, and the maxima are found by scanning the raw rows data on every call. Row
 * enumeration wraps a position enumerator over the rows data. It builds the row data and the Row
 * lazily at each step and drops them on every move. Unlike the conditional cache's enumerators, it
 * reports its rows as mutable and forwards resync requests to the underlying enumerator.
 */
using Aspose.Cells;

namespace Aspose.Cells.CellsSs
{
    internal class CellsAccessorDirect : ICellsAccessor
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Cells mCells;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private RowCollection mRows;
        internal CellsAccessorDirect(Cells cells, RowCollection rows)
            : base()
        {
            mCells = cells;
            mRows = rows;
        }

        #region ICellsAccessor 成员

        public bool IsCached
        {
            get { return false; }
        }

        public Cells Cells
        {
            get { return mCells; }
        }

        /// <summary>
        /// Returns null when the collection has no row at that index; otherwise it returns that
        /// row's raw data.
        /// </summary>
        public AbstractRow GetRowData(int rowIndex)
        {
            Row row =
                mRows.GetRow(rowIndex, true
                , true, false);

            if (row == null)
            {
                return null;
            }

            return row.RowData;
        }

        public Row GetRow(int rowIndex)
        {
            return mRows.GetRow(rowIndex, true
                , true, false);
        }

        public Cell GetCell(int rowIndex, int columnIndex)
        {
            return mRows.GetCell(rowIndex, columnIndex, true, true, true);
        }

        public CellData ToCellData(int rowIndex, CellData celldata, int fields)
        {
            Row row =
                mRows.GetRow(rowIndex, true,
                true, false);

            if (row == null)
            {
                return null;
            }

            // An existing Cell object for the column takes precedence: it is synced and its
            // CellData is returned instead of the raw row data.
            Cell cache =
                row.CellCache.GetCachedCell(celldata.Column);

            if (cache != null)
            {
                cache.Sync();
                return cache.CellData;
            }

            // Otherwise the column is located among the row's stored cells; a negative position
            // means there is no cell there, and null is returned.
            int pos =
                row.CellCache.GetCellPosition(celldata.Column);

            if (pos < 0)
            {
                return null;
            }

            return row.RowData.ToCellData(pos, celldata, fields);
        }

        public int MaxCellRow
        {
            get
            {
                // Enumerates the row positions with the flag set to true and returns the index of
                // the first row met that holds any cell, whatever its type; returns -1 when no row
                // has cells.
                if (mRows.RowsData.Count > 0)
                {
                    AbstractRowCollection rowsData =
                        mRows.RowsData;

                    Aspose.Cells.Collections.IPositionEnumerator enRow =
                        rowsData.GetPositionEnumeratorBetweenPosition(-1, -1, true);
                    int pos;

                    while ((pos = enRow.MoveNext()) >= 0)
                    {
                        AbstractRow row =
                            rowsData.GetRowByPosition(pos, true);

                        if (row.Count > 0)
                        {
                            return row.RowIndex;
                        }


                    }

                    return -1;
                }

                return -1;
            }
        }

        public int MaxDataRow
        {
            get
            {
                // Works like MaxCellRow, except that a row counts only if one of its cells is not
                // of type Empty, so rows that hold only empty cells are passed over.
                if (mRows.RowsData.Count > 0)
                {
                    AbstractRowCollection rowsData =
                        mRows.RowsData;

                    Aspose.Cells.Collections.IPositionEnumerator enRow =
                        rowsData.GetPositionEnumeratorBetweenPosition(-1, -1, true);
                    int pos;

                    while ((pos = enRow.MoveNext()) >= 0)
                    {
                        AbstractRow row =
                            rowsData.GetRowByPosition(pos, true);

                        Aspose.Cells.Collections.IPositionEnumerator enCol =
                            row.GetPositionEnumerator();

                        // The inner loop reuses pos, but the outer loop is unaffected because each
                        // call to enRow.MoveNext supplies its next value.
                        while ((pos = enCol.MoveNext()) >= 0)
                        {
                            if (row.GetTypeByPosition(pos) != RawCellValueType.Empty)
                            {
                                return row.RowIndex;
                            }
                        }
                    }

                    return -1;
                }

                return -1;
            }
        }

        public RowEnumerator GetRowEnumerator(int startRow, int endRow, bool reversed)
        {
            return new RowEnumeratorCells(
                mCells, mRows, startRow, endRow, reversed);
        }

        #endregion

        #region nested class
        /// <summary>
        /// Wraps one position enumerator over the rows data and keeps the current row data and Row
        /// until the next move.
        /// </summary>
        private class RowEnumeratorCells : RowEnumerator
        {
            [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
            private readonly Cells cells;

            [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
            private readonly RowCollection rows;

            [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
            private readonly AbstractRowCollection rowsData;

            private readonly Aspose.Cells.Collections.IPositionEnumerator enRow;
            private int pos;

            private AbstractRow currentData;
            private Row current;

            internal RowEnumeratorCells(Cells cells, RowCollection rows, int startRow, int endRow, bool reversed)
                : base()
            {
                this.cells = cells;
                this.rows = rows;

                rowsData = cells.RowsData;

                enRow = rowsData.GetPositionEnumeratorBetweenId(startRow, endRow, reversed);

                // pos also acts as a state flag: -1 when no enumerator was returned, so MoveNext
                // always answers false, and 0 otherwise, meaning not yet finished.
                pos = (enRow == null) ? -1 : 0;
            }

            #region IRowEnumerator 成员

            public override AbstractRowCollection CurrentRowsData
            {
                get
                {
                    return rowsData;
                }
            }

            public override RowCollection CurrentRows
            {
                get
                {
                    return rows;
                }
            }

            public override int CurrentRowPosition
            {
                get
                {
                    // Before the first MoveNext, or after MoveTo, this is the 0 marker rather than
                    // a real position.
                    return pos;
                }
            }

            #endregion

            #region IEnumerator 成员

            public override void Reset()
            {
                base.Reset();
                if (enRow != null)
                {
                    enRow.Reset();
                    // Clears the per-step objects so the next read builds them for the new
                    // position; when there is no enumerator, pos stays -1.
                    pos = 0;

                    current = null;
                    currentData = null;
                }
            }
            public override void MoveTo(int rowIndex)
            {
                if (enRow != null)
                {
                    pos = 0;
                    // Moves the underlying enumerator by row id; pos returns to the 0 marker until
                    // MoveNext supplies a real position.
                    enRow.MoveToId(rowIndex);
                    current = null;
                    currentData = null;
                }
            }

            public override bool MoveNext()
            {
                if (pos < 0)
                {
                    return false;
                }

                // Once the enumerator is exhausted, pos becomes negative, and every later call
                // returns false without calling it again.
                pos = enRow.MoveNext();


                current = null;
                currentData = null;

                return pos > -1;
            }

            public override object Current
            {
                get { return CurrentRow; }
            }

            public override AbstractRow CurrentRowData
            {
                get
                {
                    if (currentData == null)
                    {
                        // Built once per step and cleared by MoveNext, Reset and MoveTo.
                        currentData = rowsData.GetRowByPosition(pos, true);
                    }

                    return currentData;
                }
            }

            public override Row CurrentRow
            {
                get
                {
                    if (current == null)
                    {
                        // Built from CurrentRowData, so both objects refer to the same row.
                        current = new Row(cells, rows, CurrentRowData, false);
                    }

                    return current;
                }
            }

            #endregion

            public override void Sync()
            {
            }

            public override bool ImmutableRows
            {
                // False, unlike the conditional cache's enumerators; SyncRows here hands the
                // previous id and position to the underlying enumerator instead of only logging.
                get { return false; }
            }

            public override void SyncRows(int prevId, int prevPosition)
            {
                enRow.Sync(prevId, prevPosition);
            }
        }
        #endregion

    }
}
