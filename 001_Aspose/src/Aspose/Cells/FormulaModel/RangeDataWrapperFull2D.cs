/*
 * Models a dense rowCount × colCount block in which every position is a data item, with a
 * row-major cursor over it. The cursor starts just before the first cell, at row 0 and column -1.
 * MoveNext, MoveTo and MoveToSequence advance it, and RowIndex, ColumnIndex and DataIndex report
 * where it stands. The size is fixed at construction, the enumerable edges span the whole block,
 * and the Idle state is a flag bit in the shared _options word.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    abstract class RangeDataWrapperFull2D : RangeDataWrapperAbstract
    {
        protected const int MASK_IDLE = 1 << 7;
        protected const int MASK_LASTDEFINED2 = 1 << 7;

        protected readonly int _rowCount;
        protected readonly int _colCount;

        protected int _rowIndex = 0;
        /// <summary>
        /// Column -1 puts the cursor before the first cell, so the first MoveNext lands on (0,0),
        /// and DataIndex reads -1 until then.
        /// </summary>
        protected int _colIndex = -1;
        internal RangeDataWrapperFull2D(RefMode refMode, FormulaNodeType baseType, int rowCount, int colCount)
            : base(refMode, baseType)
        {
            _rowCount = rowCount;
            _colCount = colCount; 
        }
        /// <summary>
        /// The cursor fields are not copied, so the new wrapper starts at the field initializers'
        /// row 0, column -1.
        /// </summary>
        protected RangeDataWrapperFull2D(RangeDataWrapperFull2D source)
            : base(source._options)
        {
            _rowCount = source._rowCount;
            _colCount = source._colCount;
        }
        /// <summary>
        /// Keeps the source's option bits but takes a new size, and the cursor again starts before
        /// the first cell.
        /// </summary>
        protected RangeDataWrapperFull2D(RangeDataWrapperFull2D source, int rowCount, int colCount)
            : base(source._options)
        {
            _rowCount = rowCount;
            _colCount = colCount;
        }

        public override bool IsIdle
        {
            get { return (_options & MASK_IDLE) != 0; }
            set { SetFlag(MASK_IDLE, value); }
        }

        public override int RowCount
        {
            get { return _rowCount; }
        }

        public override int ColumnCount
        {
            get { return _colCount; }
        }

        public override int DataCount
        {
            get { return _rowCount * _colCount; }
        }
        public override bool Single
        {
            get { return _rowCount == 1 && _colCount == 1; }
        }
        public override bool SingleRow
        {
            get { return _rowCount == 1; }
        }
        public override bool SingleColumn
        {
            get { return _colCount == 1; }
        }
        public override void ResetIterator()
        {
            _rowIndex = 0;
            _colIndex = -1;
        }
        /// <summary>
        /// A column past the right edge wraps to the start of the next row. With 3 columns,
        /// MoveTo(0, 5) lands on (1, 0), and it returns false if row 1 does not exist.
        /// </summary>
        public override bool MoveTo(int row, int col)
        {
            if (col >= _colCount)
            {
                if (++row >= _rowCount)
                {
                    return false;
                }
                _rowIndex = row;
                _colIndex = 0;
                return true;
            }
            else if (row >= _rowCount)
            {
                return false;
            }
            _rowIndex = row;
            _colIndex = col;
            return true;
        }
        /// <summary>
        /// Splits a row-major index. With 3 columns, index 7 gives row 2, column 1. An index at or
        /// past rowCount × colCount returns false and leaves the cursor where it was.
        /// </summary>
        public override bool MoveToSequence(int dataIndex)
        {
            int row = dataIndex / _colCount;
            if (row >= _rowCount)
            {
                return false;
            }
            _rowIndex = row; 
            _colIndex = dataIndex % _colCount;
            return true;
        }
        /// <summary>
        /// In a 2 × 3 block, six calls visit (0,0) through (1,2). The seventh pushes the row to 2
        /// and returns false, and from then on the first check fails at once until ResetIterator.
        /// </summary>
        public override bool MoveNext()
        {
            if (_rowIndex >= _rowCount)
            {
                return false;
            }
            if (++_colIndex >= _colCount)
            {
                ++_rowIndex;
                if (_rowIndex >= _rowCount)
                {
                    return false;
                }
                _colIndex = 0;
            }
            return true;
        }
        public override int RowIndex
        {
            get { return _rowIndex; }
        }
        public override int ColumnIndex
        {
            get { return _colIndex; }
        }
        public override int DataIndex
        {
            get { return (_rowIndex * _colCount) + _colIndex; }
        }
        /// <summary>
        /// Does nothing, because the block carries no base-cell offset to adjust.
        /// </summary>
        public override void Shift(FormulaCalcRelInfo relInfo)
        {
        }
        public override bool EnumerableEdgeInited
        {
            get { return true; }
        }
        public override int MaxEnumerableRowIndex
        {
            get { return _rowCount - 1; }
        }
        public override int MinEnumerableRowIndex
        {
            get { return 0; }
        }
        public override int MaxEnumerableColumnIndex
        {
            get { return _colCount - 1; }
        }
        public override int MinEnumerableColumnIndex
        {
            get { return 0; }
        }
       
    }
}
