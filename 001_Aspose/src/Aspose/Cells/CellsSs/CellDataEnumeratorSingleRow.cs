/*
 * Enumerates the cell data of one row by walking a position enumerator over a column range, and
 * builds CellData lazily on the first read of CurrentCellData. The buffer setup decides whether
 * each cell gets a new CellData or shared storage. If the row has no cell data objects, a shared
 * buffer is created only on request; otherwise sharing is on and a null buffer is passed to
 * ToCellData. In sync mode, MoveNext first reports the column and position of the cell just read
 * back through the position enumerator's Sync.
 */
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.CellsSs
{
    internal class CellDataEnumeratorSingleRow : CellDataEnumerator
    {
        private readonly int mCellDataFields;
        [CXXRawPointerMember] private readonly AbstractRow mRowData;
        private readonly IPositionEnumerator mPosEn;
        private readonly bool mSyncCell;
        private readonly bool mShareBuffer;
        private readonly CellData mCellDataBuffer;

        private int mCurrentPos = -1;
        private CellData mCurrentCellData;

        /// <summary>
        /// Defaults: the whole row (-1, -1), a new CellData per cell, field mask 7, no sync and
        /// forward order.
        /// </summary>
        public CellDataEnumeratorSingleRow(AbstractRow rowData)
            : this(rowData, -1, -1, false, 7, false, false)
        {
        }

        public CellDataEnumeratorSingleRow(AbstractRow rowData, int startColumn, int endColumn, bool shareBuffer,
            int cellDataFields, bool sync, bool reversed)
        {
            this.mRowData = rowData;
            this.mCellDataFields = cellDataFields;
            this.mPosEn = this.mRowData.GetPositionEnumeratorBetweenId(startColumn, endColumn, reversed);
            // A null enumerator means no cells are in range; sync is then off, so MoveNext returns
            // false at once.
            if (this.mPosEn == null)
            {
                this.mSyncCell = false;
                this.mShareBuffer = false;
                this.mCellDataBuffer = null;
            }
            else
            {
                if (!rowData.HasCellDataObject)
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
                this.mSyncCell = sync;
            }
        }

        internal bool SyncCell
        {
            get
            {
                return this.mSyncCell;
            }
        }

        public override bool MoveNext()
        {
            if (this.mSyncCell)
            {
                // Only a cell whose data was read in this step is reported; if CurrentCellData was
                // never read, Sync is skipped.
                if (this.mCurrentCellData != null)
                {
                    this.mPosEn.Sync(this.mCurrentCellData.Column, this.mCurrentPos);
                }
            }
            else if (this.mPosEn == null)
            {
                return false;
            }
            // Cleared so that the next CurrentCellData read builds data for the new position.
            this.mCurrentCellData = null;
            this.mCurrentPos = this.mPosEn.MoveNext();
            // Any negative position from the enumerator ends the enumeration.
            return this.mCurrentPos > -1;
        }

        public override object Current
        {
            get
            {
                return this.CurrentCellData;
            }
        }

        public override void Reset()
        {
            if (this.mPosEn != null)
            {
                this.mPosEn.Reset();
            }
        }

        public override int CurrentRowIndex
        {
            get
            {
                return this.mRowData.RowIndex;
            }
        }

        public override int CurrentCellPosition
        {
            get
            {
                return this.mCurrentPos;
            }
        }

        /// <summary>
        /// When sharing is on, the same buffer object is passed to ToCellData for every cell;
        /// otherwise a new CellData is made for each position.
        /// </summary>
        public override CellData CurrentCellData
        {
            get
            {
                if (this.mCurrentCellData == null)
                {
                    if (this.mShareBuffer)
                    {
                        this.mCurrentCellData = this.mRowData.ToCellData(this.mCurrentPos, this.mCellDataBuffer,
                            this.mCellDataFields);
                    }
                    else
                    {
                        this.mCurrentCellData = this.mRowData.ToCellData(this.mCurrentPos, new CellData(),
                            this.mCellDataFields);
                    }
                }
                return this.mCurrentCellData;
            }
        }
    }
}
