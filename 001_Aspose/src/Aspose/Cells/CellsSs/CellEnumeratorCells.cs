/*
 * Walks every cell in a rectangle of a worksheet's cells, row by row. A row enumerator from the
 * cells accessor supplies the rows in the row range, and for each row a position enumerator covers
 * the column range. ToNextCellEnum moves to the next row that has a cell enumerator (and, when
 * checkData is true, at least one cell), and sets mEnd when rows run out. CellData and Cell
 * wrappers are built lazily for the current position and cleared on each step. In sync mode the
 * current column is tracked so MoveNext can report it back, and row changes are reported unless
 * the rows are immutable.
 */
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.CellsSs
{
    internal class CellEnumeratorCells : CellEnumerator
    {
        private readonly int mCellDataFields;
        [CXXRawPointerMember] private readonly RowCollection mRows;
        private readonly RowEnumerator mRowEnum;
        /// <summary>
        /// Column bounds passed to each row's position enumerator; the cells-only constructor
        /// passes -1 for both.
        /// </summary>
        private readonly short mStartColumn;
        private readonly short mEndColumn;
        private readonly bool mShareBuffer;
        private readonly CellData mCellDataBuffer;
        private readonly bool mSyncCell;
        private readonly bool mSyncRow;

        /// <summary>
        /// Position enumerator for the current row, replaced whenever ToNextCellEnum moves to
        /// another row.
        /// </summary>
        private IPositionEnumerator mCellEnum;
        /// <summary>
        /// Position of the current cell in the current row, -1 before the first MoveNext and after
        /// Reset.
        /// </summary>
        private int mCellPos;
        private bool mEnd;
        private CellData mCurrentCellData;

        private AbstractRow mCurrentRowData;
        [CXXRawPointerMember] private Row mCurrentRow;
        private Cell mCurrentCell;
        /// <summary>
        /// Column id of the current cell; kept only in sync mode, where it is passed back through
        /// Sync.
        /// </summary>
        private int mCurrentCol;

        internal CellEnumeratorCells(Cells cells, bool shareBuffer, int cellDataFields)
            : this(cells, -1, -1, -1, -1, shareBuffer, cellDataFields, false)
        {
        }

        internal CellEnumeratorCells(Cells cells, CellArea area, bool shareBuffer, int cellDataFields)
            : this(cells, area.StartRow, (short) area.StartColumn, area.EndRow, (short) area.EndColumn, shareBuffer,
                cellDataFields, false)
        {
        }

        internal CellEnumeratorCells(Cells cells, int startRow, short startColumn, int endRow, short endColumn,
            bool shareBuffer, int cellDataFields)
            : this(cells, startRow, startColumn, endRow, endColumn, shareBuffer, cellDataFields, false)
        {
        }

        internal CellEnumeratorCells(Cells cells, int startRow, short startColumn, int endRow, short endColumn,
            bool shareBuffer, int cellDataFields, bool sync)
        {
            this.mStartColumn = startColumn;
            this.mEndColumn = endColumn;
            this.mRows = cells.Rows;
            // When the storage prefers caching, a buffer is shared only on request; otherwise
            // sharing is forced and ToCellData receives a null buffer.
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
            this.mRowEnum = cells.Rows.CellsAccessor.GetRowEnumerator(startRow, endRow, false);
            this.mCellPos = -1;
            if (this.mRowEnum == null)
            {
                this.mEnd = true;
                this.mSyncRow = false;
                this.mSyncCell = false;
                this.mCellDataFields = cellDataFields;
            }
            else
            {
                // Positions on the first row that has a cell enumerator without taking a cell
                // (checkData false), so the first MoveNext reads that row's first cell.
                this.ToNextCellEnum(false);
                if (sync)
                {
                    this.mSyncCell = true;
                    this.mCurrentCol = -1;
                    // In sync mode bit 0 of the field mask is cleared; for example, 7 becomes 6.
                    this.mCellDataFields = cellDataFields & -2;
                    // Row syncing is turned on only when the row enumerator's rows are not
                    // immutable.
                    this.mSyncRow = !this.mRowEnum.ImmutableRows;
                }
                else
                {
                    this.mSyncRow = false;
                    this.mSyncCell = false;
                    this.mCellDataFields = cellDataFields;
                }
            }
        }

        /// <summary>
        /// Reports the current cell, if one has been reached, and then the current row back to
        /// their enumerators. Does nothing once the end is reached.
        /// </summary>
        public void Sync()
        {
            if (this.mEnd)
            {
                return;
            }
            if (this.mCellPos > -1)
            {
                this.mCellEnum.Sync(this.mCurrentCol, this.mCellPos);
            }
            this.mRowEnum.Sync();
            this.mRowEnum.SyncRows(this.mCurrentRowData.RowIndex, this.mRowEnum.CurrentRowPosition);
        }

        public override bool MoveNext()
        {
            if (this.mEnd)
            {
                return false;
            }
            if (this.mSyncCell)
            {
                // Reports the previous cell before stepping; on the first call both the column and
                // the position are still -1.
                this.mCellEnum.Sync(this.mCurrentCol, this.mCellPos);
            }
            this.mCurrentCellData = null;
            this.mCurrentCell = null;
            // Next cell in the current row; a negative result means this row is exhausted.
            this.mCellPos = this.mCellEnum.MoveNext();
            if (this.mCellPos > -1)
            {
                if (this.mSyncCell)
                {
                    this.mCurrentCol = this.mCurrentRowData.GetIdByPosition(this.mCellPos);
                }
                return true;
            }
            // The row is exhausted: the Row wrapper is dropped, the finished row is reported if
            // syncing, and the enumerator moves to the next row that has a cell.
            this.mCurrentRow = null;
            if (this.mSyncRow)
            {
                this.mRowEnum.Sync();
                this.mRowEnum.SyncRows(this.mCurrentRowData.RowIndex, this.mRowEnum.CurrentRowPosition);
            }
            // With checkData true the new row's first cell is already taken, so this call ends on
            // a cell unless rows have run out.
            this.ToNextCellEnum(true);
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
        /// Restores the starting state: when syncing it reports an empty row (-1, -1), then rewinds
        /// the rows and positions on the first row without taking a cell.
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
                this.mCurrentCol = -1;
                this.mCurrentRow = null;
                this.mCurrentCell = null;
                this.mCurrentCellData = null;
                this.ToNextCellEnum(false);
            }
        }

        /// <summary>
        /// Only when checkData is true does this take the new row's first cell and skip rows whose
        /// enumerator yields none; with false, any row with a non-null cell enumerator is accepted.
        /// The first block handles the row reached by the first MoveNext, and the loop then applies
        /// the same test to each following row.
        /// </summary>
        private void ToNextCellEnum(bool checkData)
        {
            if (!this.mRowEnum.MoveNext())
            {
                this.mEnd = true;
                return;
            }
            this.mCurrentRowData = this.mRowEnum.CurrentRowData;
            this.mCellEnum = this.mCurrentRowData.GetPositionEnumeratorBetweenId(this.mStartColumn, this.mEndColumn,
                false);
            if (this.mCellEnum != null)
            {
                if (checkData)
                {
                    this.mCellPos = this.mCellEnum.MoveNext();
                    if (this.mCellPos > -1)
                    {
                        if (this.mSyncCell)
                        {
                            this.mCurrentCol = this.mCurrentRowData.GetIdByPosition(this.mCellPos);
                        }
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            while (this.mRowEnum.MoveNext())
            {
                this.mCurrentRowData = this.mRowEnum.CurrentRowData;
                this.mCellEnum = this.mCurrentRowData.GetPositionEnumeratorBetweenId(this.mStartColumn,
                    this.mEndColumn, false);
                if (this.mCellEnum != null)
                {
                    if (checkData)
                    {
                        this.mCellPos = this.mCellEnum.MoveNext();
                        if (this.mCellPos > -1)
                        {
                            if (this.mSyncCell)
                            {
                                this.mCurrentCol = this.mCurrentRowData.GetIdByPosition(this.mCellPos);
                            }
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
            // No remaining row qualified.
            this.mEnd = true;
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
        /// The Row wrapper is fetched once per row and kept until MoveNext leaves the row.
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
        /// C# evaluates arguments left to right, so CurrentCellData has been built before
        /// ReferenceEquals checks whether it is the shared buffer.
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
