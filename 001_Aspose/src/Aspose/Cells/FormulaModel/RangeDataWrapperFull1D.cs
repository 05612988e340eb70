/*
 * Base for one-dimensional wrappers in which every position from 0 to _dataCount - 1 is
 * enumerable. The MASK_VERTICAL bit in _options decides whether the data is a column indexed by
 * row or a row indexed by column, and the row, column, edge and single-row or single-column
 * members read that bit. The iterator is just _dataIndex, which starts at -1 so that the first
 * MoveNext returns position 0. A partial row or column comes from the subclass's DeriveInstance,
 * and a single cell becomes a RangeDataWrapperSingle built from GetValue.
 */
using System;


namespace Aspose.Cells.FormulaModel
{
    internal abstract class RangeDataWrapperFull1D : RangeDataWrapperAbstract
    {
        /// <summary>
        /// Option bits kept in the base's _options word.
        /// </summary>
        protected const int MASK_IDLE = 0x80;
        protected const int MASK_VERTICAL = 0x100;

        protected const Int32 MASK_LASTDEFINED2 = 0x100;

        /// <summary>
        /// Current position; -1 means before the first position.
        /// </summary>
        protected Int32 _dataIndex = -1;
        protected readonly int _dataCount;


        internal RangeDataWrapperFull1D(RefMode refMode, FormulaNodeType baseType, int dataCount, bool vertical)
            : base(refMode, baseType)
        {
            _dataCount = dataCount;
            if (vertical)
            {
                _options |= MASK_VERTICAL;
            }
        }

        /// <summary>
        /// Takes the options word as passed in, so the orientation and idle bits come from the
        /// caller.
        /// </summary>
        protected RangeDataWrapperFull1D(RangeDataWrapperFull1D source, int options, int dataCount)
            : base(options)
        {
            _dataCount = dataCount;
        }

        public override bool IsIdle
        {
            get
            {
                return (_options & MASK_IDLE) != 0;
            }
            set
            {
                SetFlag(MASK_IDLE, value);
            }
        }

        public override int RowCount
        {
            get
            {
                return (_options & MASK_VERTICAL) != 0 ? _dataCount : 1;
            }
        }

        public override int ColumnCount
        {
            get
            {
                return (_options & MASK_VERTICAL) != 0 ? 1 : _dataCount;
            }
        }

        public override int DataCount
        {
            get
            {
                return _dataCount;
            }
        }

        public override bool Single
        {
            get
            {
                return _dataCount == 1;
            }
        }

        public override bool SingleRow
        {
            get
            {
                // A horizontal wrapper is one row; a vertical one counts as a single row only when
                // it holds one cell.
                return (_options & MASK_VERTICAL) == 0 || _dataCount == 1;
            }
        }

        public override bool SingleColumn
        {
            get
            {
                return (_options & MASK_VERTICAL) != 0 || _dataCount == 1;
            }
        }

        public override IFormulaCalcNode GetValue(int row,int col)
        {
            // Only the coordinate along the data's direction is used; the other is ignored.
            return GetValueBySequence((_options & MASK_VERTICAL) != 0 ? row : col);
        }

        

        public override void ResetIterator()
        {
            _dataIndex =  -1;
        }

        public override bool MoveTo(int row, int col)
        {

            // Moves along the data's direction and ignores the other coordinate; past the end it
            // fails without moving.
            if ((_options & MASK_VERTICAL) != 0)
            {
                if (row >= _dataCount)
                {
                    return false;
                }
                _dataIndex = row;
            }
            else
            {
                if (col >= _dataCount)
                {
                    return false;
                }
                _dataIndex = col;
            }
            return true;
        }

        public override bool MoveToSequence(int dataIndex)
        {            
            if (dataIndex >= _dataCount)
            {
                return false;
            }
            _dataIndex = dataIndex;
            return true;
        }



        /// <summary>
        /// With _dataCount 3, calls after ResetIterator return true at 0, 1 and 2, then false at 3,
        /// which leaves _dataIndex at 3.
        /// </summary>
        public override bool MoveNext()
        {
            _dataIndex++;
            if (_dataIndex >= _dataCount)
            {
                return false;
            }
            return true;
        }

        public override int RowIndex
        {
            get
            {
                return (_options & MASK_VERTICAL) != 0 ? _dataIndex : 0;
            }
        }

        public override int ColumnIndex
        {
            get
            {
                return (_options & MASK_VERTICAL) != 0 ? 0 : _dataIndex;
            }
        }

        public override int DataIndex
        {
            get
            {
                return _dataIndex;
            }
        }

        public override void Shift(FormulaCalcRelInfo relInfo)
        {
            
        }

        public override bool EnumerableEdgeInited
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The enumerable edges cover the whole data.
        /// </summary>
        public override int MaxEnumerableRowIndex
        {
            get
            {
                return (_options & MASK_VERTICAL) != 0 ? _dataCount - 1 : 0;
            }
        }

        public override int MinEnumerableRowIndex
        {
            get
            {
                return 0;
            }
        }

        public override int MaxEnumerableColumnIndex
        {
            get
            {
                return (_options & MASK_VERTICAL) != 0 ? 0 : _dataCount - 1;
            }
        }

        public override int MinEnumerableColumnIndex
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// In a vertical wrapper a row is one cell; a horizontal wrapper is already a single row,
        /// so it is returned for any row.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            if ((_options & MASK_VERTICAL) != 0)
            {
                return new RangeDataWrapperSingle( GetValue(row, 0), this.RefMode, BaseType, ContainsVariableItem);
            }
            return this;
        }

        /// <summary>
        /// Vertical data gives one cell. Horizontal data gives the whole wrapper when the offset is
        /// 0 and the count equals _dataCount, one cell when the count is 1, and a derived sub-range
        /// otherwise.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount,RefMode refMode,FormulaNodeType baseType)
        {
            if ((_options & MASK_VERTICAL) != 0)
            {
                return new RangeDataWrapperSingle(GetValue(row, 0), refMode, baseType, ContainsVariableItem);
            }
            else if (colOffset == 0 && colCount == _dataCount)
            {
                return this;
            }
            else if (colCount == 1)
            {
                return new RangeDataWrapperSingle(GetValue(row, colOffset), refMode, baseType, ContainsVariableItem);
            }
            return DeriveInstance(colOffset, colCount);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            if ((_options & MASK_VERTICAL) != 0)
            {
                return this;
            }
            return new RangeDataWrapperSingle(GetValue(0, column), this.RefMode, BaseType, ContainsVariableItem);
        }

        /// <summary>
        /// Mirror of GetSingleRow: vertical data yields itself or a derived sub-range, and
        /// horizontal data yields one cell.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount,RefMode refMode,FormulaNodeType baseType)
        {
            if ((_options & MASK_VERTICAL) != 0)
            {
                if (rowOffset == 0 && rowCount == _dataCount)
                {
                    return this;
                }
                else
                {
                    return DeriveInstance(rowOffset, rowCount);
                }
            }
            return new RangeDataWrapperSingle(GetValue(0, column), refMode, baseType, ContainsVariableItem);
        }

        /// <summary>
        /// Builds a wrapper over count positions starting at offset along the data's direction.
        /// </summary>
        protected abstract IRangeDataWrapperFormulaNode DeriveInstance(int offset,int count);
    }
}
