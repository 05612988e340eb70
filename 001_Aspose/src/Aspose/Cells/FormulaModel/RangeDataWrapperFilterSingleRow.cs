/*
 * Exposes one row of a wrapped range as a one-row range. Reads map (any row, col) to (_row, col),
 * and moves go to _row in the wrapped range. Every successful move is checked to still be on _row,
 * because the wrapped range may carry on to a later row. The MASK_INITED bit in _options records
 * whether iteration has started, so MoveNext knows whether to jump to the row's start or step.
 * Transpose pairs this class with the single-column filter.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// 筛选单行
    /// </summary>
    internal class RangeDataWrapperFilterSingleRow : RangeDataWrapperWrapper
    {
        /// <summary>
        /// Set once MoveNext has jumped to the row's first cell; ResetIterator clears it.
        /// </summary>
        protected const int MASK_INITED = 0x80;

        protected const int MASK_LASTDEFINED3 = 0x80;
        private readonly int _row;

        internal RangeDataWrapperFilterSingleRow(RefMode refMode, FormulaNodeType baseType, 
            IRangeDataWrapperFormulaNode wrapper, int row)
            : base(wrapper)
        {
            _row = row;
        }

        protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
        {
            return new RangeDataWrapperFilterSingleRow(RefMode, BaseType, source, _row);
        }

        #region IRangeDataWrapper 成员

        public override int RowCount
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
                return _wrapper.ColumnCount;
            }
        }

        public override int RowIndex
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
                // With one row, the flat data index is the column.
                return _wrapper.ColumnIndex;
            }
        }

        public override int MaxEnumerableRowIndex
        {
            get
            {
                return 0;
            }
        }

        public override int MinEnumerableRowIndex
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
                // Flat indices equal columns here, so the wrapped range's column edges are
                // returned.
                return _wrapper.MaxEnumerableColumnIndex;
            }
        }

        public override int MinEnumerableDataIndex
        {
            get
            {
                return _wrapper.MinEnumerableColumnIndex;
            }
        }

        public override IFormulaCalcNode GetValue(int row, int col)
        {
            return _wrapper.GetValue(_row, col);
        }

        public override bool MoveToSequence(int dataIndex)
        {
            // A move that lands on a later row means _row has no data at or after dataIndex.
            if (_wrapper.MoveTo(_row, dataIndex))
            {
                return _wrapper.RowIndex == _row;
            }
            return false;
        }

        public override bool MoveTo(int row, int col)
        {
            // row is ignored; only the column matters.
            return MoveToSequence(col);
        }

        public override void ResetIterator()
        {
            _options &= (~MASK_INITED);
            _wrapper.ResetIterator();
        }

        public override bool MoveNext()
        {
            // After the first jump, it steps the wrapped range and reports false as soon as that
            // leaves _row.
            if ((_options & MASK_INITED) != 0)
            {
                if (_wrapper.MoveNext())
                {
                    return _wrapper.RowIndex == _row;
                }
                return false;
            }
            _options |= MASK_INITED;
            return _wrapper.MoveTo(_row, 0) && _wrapper.RowIndex == _row;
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
            return this;
        }

        public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount,
            RefMode refMode, FormulaNodeType baseType)
        {
            // A request for the whole row returns this view. A narrower span wraps the wrapped
            // range's single-row slice, which is row 0 of the new view.
            return (colOffset == 0 && colCount == _wrapper.ColumnCount)
                ? this : new RangeDataWrapperFilterSingleRow(RefMode, BaseType, _wrapper.GetSingleRow(_row, colOffset, colCount), 0);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            // The value at (_row, column) as a single-cell wrapper.
            return new RangeDataWrapperSingle(_wrapper.GetValue(_row, column), RefMode, BaseType, ContainsVariableItem);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount,
            RefMode refMode, FormulaNodeType baseType)
        {
            // rowOffset and rowCount do not change the result, since the view has one row.
            return new RangeDataWrapperSingle(_wrapper.GetValue(_row, column), RefMode, BaseType, ContainsVariableItem);
        }

        public override IRangeDataWrapperFormulaNode Transpose()
        {
            // Row _row becomes column _row of the transposed range.
            return new RangeDataWrapperFilterSingleColumn(RefMode, BaseType, _wrapper.Transpose(), _row);
        }
        #endregion

        public override IRangeDataWrapperFormulaNode Reverse()
        {
            // Rows mirror on reverse: in a 6-row range, row 1 becomes 6 - 1 - 1 = 4.
            return new RangeDataWrapperFilterSingleRow(RefMode, BaseType, _wrapper.Reverse(), _wrapper.RowCount - _row - 1);
        }
    }
}
