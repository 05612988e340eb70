/*
 * Wraps a CellDataEnumeratorSingleRow to yield Cell objects for one Row. Movement and cell data
 * are delegated to it, and each Cell is built lazily and cleared on every MoveNext. Row-level
 * properties come directly from the Row, and the row's storage position is looked up on demand and
 * cached.
 */
using System;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.CellsSs
{
    internal class CellEnumeratorSingleRow : CellEnumerator
    {
        [CXXRawPointerMember] private readonly Row mRow;

        private CellDataEnumeratorSingleRow mDataEn;
        private Cell mCurrentCell;

        /// <summary>
        /// Unlike the data enumerator's defaults, sync is on here, so each MoveNext reports the
        /// column of a cell whose data was read.
        /// </summary>
        public CellEnumeratorSingleRow(Row row)
            : this(row, -1, -1, false, 7, true, false)
        {
        }

        public CellEnumeratorSingleRow(Row row, int startColumn, int endColumn, bool shareBuffer, int cellDataFields,
            bool sync, bool reversed)
        {
            this.mRow = row;
            this.mDataEn = new CellDataEnumeratorSingleRow(row.RowData, startColumn, endColumn, shareBuffer,
                cellDataFields, sync, reversed);
        }

        /// <summary>
        /// Cached storage position of the row; -1 until CurrentRowPosition first looks it up.
        /// </summary>
        private int mRowPos = -1;

        public override bool MoveNext()
        {
            this.mCurrentCell = null;
            return this.mDataEn.MoveNext();
        }

        public override object Current
        {
            get
            {
                return this.CurrentCell;
            }
        }

        public override Cell CurrentCell
        {
            get
            {
                if (this.mCurrentCell == null)
                {
                    // The Cell receives the data enumerator's sync flag as its last argument.
                    this.mCurrentCell = new Cell(this.mRow, this.mDataEn.CurrentCellPosition, this.mDataEn.CurrentCellData,
                        this.mDataEn.SyncCell);
                }
                return this.mCurrentCell;
            }
        }

        public override void Reset()
        {
            this.mDataEn.Reset();
        }

        public override int CurrentRowIndex
        {
            get
            {
                return this.mRow.Index;
            }
        }

        public override CellData CurrentCellData
        {
            get
            {
                return this.mDataEn.CurrentCellData;
            }
        }

        public override AbstractRowCollection CurrentRowsData
        {
            get
            {
                return this.mRow.Rows.RowsData;
            }
        }

        public override RowCollection CurrentRows
        {
            get
            {
                return this.mRow.Rows;
            }
        }

        public override int CurrentRowPosition
        {
            get
            {
                // A negative lookup result (row not stored) leaves this below zero, so the lookup
                // is repeated on each later read.
                if (this.mRowPos < 0)
                {
                    this.mRowPos = this.mRow.Rows.RowsData.GetPosition(this.mRow.Index);
                }
                return this.mRowPos;
            }
        }

        public override AbstractRow CurrentRowData
        {
            get
            {
                return this.mRow.RowData;
            }
        }

        public override Row CurrentRow
        {
            get
            {
                return this.mRow;
            }
        }

        public override int CurrentCellPosition
        {
            get
            {
                return this.mDataEn.CurrentCellPosition;
            }
        }
    }
}
