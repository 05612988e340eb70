/*
 * Walks the cells of one column over a row range. A row enumerator from the cells accessor
 * supplies the rows, and each row is probed for the column with GetPosition; rows without the
 * column are skipped. Each MoveNext clears the previous cell, row and data wrappers, reports the
 * finished row when row syncing is on, and then advances. CellData and Cell are built lazily for
 * the current position. A shared buffer is used only when requested while the storage prefers
 * caching, and sharing is forced with a null buffer otherwise.
 */
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.CellsSs
{
    internal class CellEnumeratorSingleColumn : CellEnumerator
    {
        private readonly int mCellDataFields;
        [CXXRawPointerMember] private readonly RowCollection mRows;
        private readonly RowEnumerator mRowEnum;
        private readonly short mColumn;
        private readonly bool mShareBuffer;
        private readonly CellData mCellDataBuffer;
        private readonly bool mSyncRow;

        /// <summary>
        /// Position of the column within the current row, -1 before the first move and after Reset.
        /// </summary>
        private int mCellPos;
        private bool mEnd;
        [CXXRawPointerMember] private CellData mCurrentCellData;
        /// <summary>
        /// Null until the first MoveNext and again after Reset, so MoveNext skips row syncing on
        /// the first step.
        /// </summary>
        [CXXRawPointerMember] private AbstractRow mCurrentRowData;
        [CXXRawPointerMember] private Row mCurrentRow;
        private Cell mCurrentCell;

        internal CellEnumeratorSingleColumn(Cells cells, int startRow, int endRow, int column, bool shareBuffer,
            int cellDataFields, bool sync)
        {
            this.mColumn = (short) column;
            this.mRows = cells.Rows;
            if (cells.RowsData.CachePreferred)
            {
                if (shareBuffer)
                {
                    this.mShareBuffer = true;
                    this.mCellDataBuffer = new CellData();
                }
                else
                {
                    this.mShareBuffer = false;
                    this.mCellDataBuffer = null;
                }
            }
            else
            {
                this.mShareBuffer = true;
                this.mCellDataBuffer = null;
            }
            // No row is positioned here; the first MoveNext finds the first row that contains the
            // column.
            this.mRowEnum = cells.Rows.CellsAccessor.GetRowEnumerator(startRow, endRow, false);
            this.mCellPos = -1;
            if (this.mRowEnum == null)
            {
                this.mEnd = true;
                this.mSyncRow = false;
                this.mCellDataFields = cellDataFields;
            }
            else
            {
                this.mEnd = false;
                if (sync)
                {
                    // In sync mode bit 0 of the field mask is cleared (for example, 7 becomes 6),
                    // and row syncing is on only for rows that are not immutable.
                    this.mCellDataFields = cellDataFields & -2;
                    if (this.mRowEnum.ImmutableRows)
                    {
                        this.mSyncRow = false;
                    }
                    else
                    {
                        this.mSyncRow = true;
                    }
                }
                else
                {
                    this.mSyncRow = false;
                    this.mCellDataFields = cellDataFields;
                }
            }
        }

        public override bool MoveNext()
        {
            if (this.mEnd)
            {
                return false;
            }
            this.mCurrentCellData = null;
            this.mCurrentCell = null;
            this.mCurrentRow = null;
            // Reports the row just finished, by its index and the row enumerator's current
            // position.
            if (this.mSyncRow && this.mCurrentRowData != null)
            {
                this.mRowEnum.Sync();
                this.mRowEnum.SyncRows(this.mCurrentRowData.RowIndex, this.mRowEnum.CurrentRowPosition);
            }
            this.ToNextCellEnum();
            return !this.mEnd;
        }

        public override object Current
        {
            get
            {
                return this.CurrentCell;
            }
        }

        /// <summary>
        /// Reset only rewinds; the next MoveNext searches again for the first row that contains the
        /// column.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            if (this.mRowEnum != null)
            {
                if (this.mSyncRow)
                {
                    this.mRowEnum.Sync();
                    this.mRowEnum.SyncRows(-1, -1);
                }
                this.mRowEnum.Reset();
                this.mEnd = false;
                this.mCellPos = -1;
                this.mCurrentCellData = null;
                this.mCurrentCell = null;
                this.mCurrentRow = null;
                this.mCurrentRowData = null;
            }
        }

        /// <summary>
        /// Advances to the next row where GetPosition for the column is not negative, and sets mEnd
        /// when there is none. For example, with rows 1, 4 and 6 where only row 4 has the column,
        /// the first call skips row 1 and stops on row 4, and the next call finds nothing in row 6
        /// and ends.
        /// </summary>
        private void ToNextCellEnum()
        {
            if (!this.mRowEnum.MoveNext())
            {
                this.mEnd = true;
                return;
            }
            this.mCurrentRowData = this.mRowEnum.CurrentRowData;
            this.mCellPos = this.mCurrentRowData.GetPosition(this.mColumn);
            // A negative value means the column is not stored in this row.
            if (this.mCellPos <= -1)
            {
                while (this.mRowEnum.MoveNext())
                {
                    this.mCurrentRowData = this.mRowEnum.CurrentRowData;
                    this.mCellPos = this.mCurrentRowData.GetPosition(this.mColumn);
                    if (this.mCellPos > -1)
                    {
                        return;
                    }
                }
                this.mEnd = true;
            }
        }

        public override AbstractRowCollection CurrentRowsData
        {
            get
            {
                return this.mRows.RowsData;
            }
        }

        public override RowCollection CurrentRows
        {
            get
            {
                return this.mRows;
            }
        }

        public override int CurrentRowPosition
        {
            get
            {
                return this.mRowEnum.CurrentRowPosition;
            }
        }

        public override AbstractRow CurrentRowData
        {
            get
            {
                return this.mCurrentRowData;
            }
        }

        public override int CurrentRowIndex
        {
            get
            {
                return this.mCurrentRowData.RowIndex;
            }
        }

        /// <summary>
        /// The Row wrapper is fetched once per row and kept until MoveNext moves on.
        /// </summary>
        public override Row CurrentRow
        {
            get
            {
                if (this.mCurrentRow == null)
                {
                    this.mCurrentRow = this.mRowEnum.CurrentRow;
                }
                return this.mCurrentRow;
            }
        }

        public override int CurrentCellPosition
        {
            get
            {
                return this.mCellPos;
            }
        }

        public override CellData CurrentCellData
        {
            get
            {
                if (this.mCurrentCellData == null)
                {
                    if (this.mShareBuffer)
                    {
                        this.mCurrentCellData = this.mCurrentRowData.ToCellData(this.mCellPos, this.mCellDataBuffer,
                            this.mCellDataFields);
                    }
                    else
                    {
                        this.mCurrentCellData = this.mCurrentRowData.ToCellData(this.mCellPos, new CellData(),
                            this.mCellDataFields);
                    }
                }
                return this.mCurrentCellData;
            }
        }

        /// <summary>
        /// CurrentCellData is evaluated before the ReferenceEquals argument, so the flag shows
        /// whether the data just built is the shared buffer.
        /// </summary>
        public override Cell CurrentCell
        {
            get
            {
                if (this.mCurrentCell == null)
                {
                    this.mCurrentCell = new Cell(this.CurrentRow, this.mCellPos, this.CurrentCellData,
                        object.ReferenceEquals(this.mCurrentCellData, this.mCellDataBuffer));
                }
                return this.mCurrentCell;
            }
        }
    }
}
