/*
 * Exposes one column of a wrapped range as a one-column range with the same row count. Reads map
 * (row, any column) to (row, _column). Iteration jumps the wrapped range to _column on each row
 * and skips rows whose data lies in other columns. _rowIndex is both the current row and the flat
 * data index, since the view has one column. Transpose pairs this class with the single-row
 * filter.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// 筛选单列
    /// </summary>
    internal class RangeDataWrapperFilterSingleColumn : RangeDataWrapperWrapper
    {
        protected const int MASK_LASTDEFINED3 = 0x40;
        private readonly int _column;
        /// <summary>
        /// Last row index, taken from the wrapped range at construction; iteration stops there.
        /// </summary>
        private readonly int _maxRow;
        /// <summary>
        /// Current row, or -1 before the first move.
        /// </summary>
        private int _rowIndex = -1;

        internal RangeDataWrapperFilterSingleColumn(RefMode refMode, FormulaNodeType baseType,
            IRangeDataWrapperFormulaNode wrapper, int column)
            : base(wrapper, refMode, baseType)
        {
            _column = column;
            _maxRow = _wrapper.RowCount - 1;
        }

        protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
        {
            // The copy is built fresh, so iteration state does not carry over.
            return new RangeDataWrapperFilterSingleColumn(RefMode, BaseType, source, _column);
        }

        #region IRangeDataWrapper 成员

        public override int RowCount
        {
            get
            {
                return _maxRow + 1;
            }
        }

        public override int ColumnCount
        {
            get
            {
                return 1;
            }
        }

        public override int DataCount
        {
            get
            {
                return _maxRow + 1;
            }
        }

        public override int RowIndex
        {
            get
            {
                return _rowIndex;
            }
        }

        public override int ColumnIndex
        {
            get
            {
                return 0;
            }
        }

        public override int DataIndex
        {
            get
            {
                return _rowIndex;
            }
        }

        public override int MaxEnumerableColumnIndex
        {
            get
            {
                return 0;
            }
        }

        public override int MinEnumerableColumnIndex
        {
            get
            {
                return 0;
            }
        }

        public override int MaxEnumerableDataIndex
        {
            get
            {
                // With one column, data indices equal row indices, so the wrapped range's row
                // edges are returned.
                return _wrapper.MaxEnumerableRowIndex;
            }
        }

        public override int MinEnumerableDataIndex
        {
            get
            {
                return _wrapper.MinEnumerableRowIndex;
            }
        }

        public override IFormulaCalcNode GetValue(int row, int col)
        {
            return _wrapper.GetValue(row, _column);
        }

        public override bool MoveToSequence(int dataIndex)
        {
            // Already on the requested cell: the wrapped range sits on that row at _column, so no
            // move is made.
            if (dataIndex == _rowIndex && _wrapper.RowIndex == _rowIndex && _wrapper.ColumnIndex == _column)
            {
                return true;
            }
            // Otherwise it starts one row earlier and lets MoveNext advance to the first data row
            // at or after dataIndex.
            _rowIndex = dataIndex - 1;
            return MoveNext();
        }

        public override bool MoveTo(int row, int col)
        {
            // col is ignored because the view has a single column.
            return MoveToSequence(row);
        }

        public override void ResetIterator()
        {
            _rowIndex = -1;
            _wrapper.ResetIterator();
        }

        /// <summary>
        /// Moves to the next row with data in _column. A landing in another column means the row
        /// lacks data there: past _column the search resumes on the next row, before it on the
        /// landed row at _column. For example, with _column 3, if MoveTo(0, 3) lands on (2, 0), a
        /// retry at (2, 3) may land on (4, 3), which matches.
        /// </summary>
        public override bool MoveNext()
        {
            if (_rowIndex == _maxRow)
            {
                return false;
            }
            _rowIndex++;
            if (_wrapper.MoveTo(_rowIndex, _column))
            {
                _rowIndex = _wrapper.RowIndex;
                if (_wrapper.ColumnIndex == _column)
                {
                    return true;
                }
                // On the last row, a cell past _column means no later row remains.
                if (_rowIndex == _maxRow && _wrapper.ColumnIndex > _column)
                {
                    return false;
                }
                while (true)
                {
                    if (_wrapper.ColumnIndex > _column)
                    {
                        _rowIndex++;
                    }
                    if (!_wrapper.MoveTo(_rowIndex, _column))
                    {
                        return false;
                    }
                    _rowIndex = _wrapper.RowIndex;
                    if (_wrapper.ColumnIndex == _column)
                    {
                        return true;
                    }
                    if (_rowIndex == _maxRow && _wrapper.ColumnIndex > _column)
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        public override IFormulaCalcNode Current
        {
            get
            {
                return _wrapper.Current;
            }
        }

        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            // The value at (row, _column) as a single-cell wrapper.
            return new RangeDataWrapperSingle(_wrapper.GetValue(row, _column), RefMode, BaseType, ContainsVariableItem);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            // Already a single column, so any column request returns this view.
            return this;
        }

        public override IRangeDataWrapperFormulaNode Transpose()
        {
            //矩阵转置和引用转置相同
            return new RangeDataWrapperFilterSingleRow(RefMode, BaseType, _wrapper.Transpose(), _column);
        }
        #endregion

        public override IRangeDataWrapperFormulaNode Reverse()
        {
            // Reversing also mirrors columns: in a 5-column range, column 1 becomes 5 - 1 - 1 = 3.
            return new RangeDataWrapperFilterSingleColumn(RefMode, BaseType, _wrapper.Reverse(), _wrapper.ColumnCount - _column - 1);
        }
    }
}
