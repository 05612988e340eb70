/*
 * Walks the cells of a worksheet, optionally limited to a cell area, as a two-level pull
 * iteration: NextRow moves to the next stored row and sets up a column enumerator, then NextCell
 * returns that row's cells one at a time. Row and Cell objects are built only when the Current
 * properties ask for them, and they are dropped on each advance. Bounds of -1 mean no limit, and
 * NextRow must run before NextCell because only NextRow sets the cell enumerator.
 */
using Aspose.Cells;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells
{
    /// <summary>
    /// This class will wrap a sheet into cell-data enumerator.
    /// </summary>
    internal class CellsDataWrapperSheet : ICellsDataWrapper
    {
        [CXXRawPointerMember]
        private readonly Cells mCells;
        [CXXRawPointerMember]
        private readonly RowCollection mRows;
        [CXXRawPointerMember]
        private readonly AbstractRowCollection mRowsData;

        /// <summary>
        /// A single buffer passed to ToCellData for every cell; it is null when there are no rows
        /// to iterate.
        /// </summary>
        private readonly CellData mDataBuffer;
        private readonly int mStartCol;
        private readonly int mEndCol;

        private Row mRowObj;
        private Cell mCellObj;

        [CXXRawPointerMember]
        private AbstractRow mRowData;
        private RowEnumerator mIterRow;
        private IPositionEnumerator mIterCell;
        [CXXRawPointerMember]
        private CellData mData;

        private int mRowPos = 0;
        private int mCellPos = 0;
        private bool mEndRow = false;
        private bool mEndCell = false;

        internal CellsDataWrapperSheet(Worksheet sheet)
            : this(sheet, -1, -1, -1, -1)
        { }
        internal CellsDataWrapperSheet(Worksheet sheet, CellArea ca)
            : this(sheet, ca.StartRow, ca.StartColumn, ca.EndRow, ca.EndColumn)
        { }
        internal CellsDataWrapperSheet(Worksheet sheet, int startRow, int startCol, int endRow, int endCol)
        {
            mCells = sheet.Cells;
            mRows = mCells.Rows;
            mRowsData = mCells.RowsData;

            mIterRow = sheet.Cells.Rows.CellsAccessor.GetRowEnumerator(startRow, endRow, false);
            mStartCol = startCol;
            mEndCol = endCol;

            // A null row enumerator means there is nothing to iterate, so the wrapper starts
            // already at its end.
            if (mIterRow == null)
            {
                mEndRow = true;
                mDataBuffer = null;
            }
            else
            {
                mEndRow = false;
                mDataBuffer = new CellData();
            }
        }

        public AbstractRowCollection CurrentRowsData
        {
            get { return mRowsData; }
        }
        public int CurrentRowPosition
        {
            get { return mRowPos; }
        }
        public int CurrentCellPosition
        {
            get { return mCellPos; }
        }
        public Row CurrentRowObject
        {
            get
            {
                if (mEndRow)
                {
                    return null;
                }
                if (mRowObj == null)
                {
                    mRowObj = new Row(mCells, mRows, mRowData, false);
                }
                return mRowObj;
            }
        }
        public Cell CurrentCellObject
        {
            get
            {
                if (mEndRow || mEndCell)
                {
                    return null;
                }
                if (mCellObj == null)
                {
                    // Built from mCellPos and mData of the last NextCell, so it is only meaningful
                    // after NextCell has returned a non-null value.
                    mCellObj = new Cell(CurrentRowObject, mCellPos, mData, !mRowData.HasCellDataObject);
                }
                return mCellObj;
            }
        }
        public AbstractRow NextRow()
        {
            mRowObj = null;// since nulled accessed cell objects cannot be reliably gc'ed, we do it explicitly
            mCellObj = null;
            if (mEndRow)
            {
                return null;
            }

            if (!mIterRow.MoveNext())
            {
                mEndRow = true;
                return null;
            }
            mRowData = mIterRow.CurrentRowData;
            mRowPos = mIterRow.CurrentRowPosition;

            // Cells are enumerated by position over the whole row only when both column bounds are
            // negative; any nonnegative bound switches to enumeration by column id, as with a
            // CellArea.
            if (mStartCol < 0 && mEndCol < 0)
            {
                mIterCell = mRowData.GetPositionEnumeratorBetweenPosition(mStartCol, mEndCol, false);
            }
            else
            {
                mIterCell = mRowData.GetPositionEnumeratorBetweenId(mStartCol, mEndCol, false);
            }

            mEndCell = (mIterCell == null);
            return mRowData;
        }
        public CellData NextCell()
        {
            mCellObj = null; // since nulled cell objects cannot be reliably gc'ed, we do it explicitly
            if (mEndCell)
            {
                return null;
            }

            // A negative position from the enumerator marks the end of the row's cells.
            mCellPos = mIterCell.MoveNext();
            if (mCellPos < 0)
            {
                mEndCell = true;
                return null;
            }

            mData = mRowData.ToCellData(mCellPos, mDataBuffer, 0x07);

            return mData;
        }
    }
}
