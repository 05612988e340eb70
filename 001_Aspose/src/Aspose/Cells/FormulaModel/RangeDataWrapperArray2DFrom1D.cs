using System;
using Aspose.Cells.Utility;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    internal class RangeDataWrapperArray2DFrom1D:RangeDataWrapper2DCacheableForRangeFormula
    {
        #region member
        /// <summary>
        /// Flag bits stored in the inherited _options word next to the base class's own bits such
        /// as MASK_SHIFTROW and MASK_SHIFTCOL; HASVAR is reported through ContainsVariableItem.
        /// </summary>
        protected const int MASK_HASVAR = 1 << 10;//1024
        /// <summary>
        /// EDGEINITED means _minEnumerableIndex and _maxEnumerableIndex have already been narrowed
        /// to non-default elements (or the range is known to be empty), so InitEdge need not scan
        /// again.
        /// </summary>
        protected const int MASK_EDGEINITED = 1 << 11;//2048
        protected const int MASK_VERTICAL = 1 << 12;//4096
        protected const int MASK_EMPTY = 1 << 13;//8192
        /// <summary>
        /// Names the highest flag bit this class defines.
        /// </summary>
        protected const int MASK_LASTDEFINED3 = MASK_EMPTY;

        /// <summary>
        /// Source array; GetCopy, Sub and the row views built for conversion all point at this same
        /// object rather than at a copy of its data.
        /// </summary>
        private readonly IFormulaArray1DWrapper _arr;
        /// <summary>
        /// Length of the dimension that runs along the array: the row count when vertical, the
        /// column count otherwise.
        /// </summary>
        private readonly int _totalCount;
        /// <summary>
        /// Size of the other dimension, in which only position _indexD2 reads the array.
        /// </summary>
        private readonly int _countD2;

        /// <summary>
        /// Row (horizontal) or column (vertical) holding the array data, relative to this range; a
        /// value outside 0.._countD2-1 leaves the range empty.
        /// </summary>
        private int _indexD2;
        /// <summary>
        /// Array index of relative position 0 along the data line; it may be negative or past the
        /// array end, and positions that fall outside the array read as the default.
        /// </summary>
        private int _offsetInArr;
        /// <summary>
        /// Inclusive absolute array indices bounding the cells that can be enumerated;
        /// InitEmptyEdge sets both to -1.
        /// </summary>
        private int _minEnumerableIndex;
        private int _maxEnumerableIndex;
        /// <summary>
        /// Absolute array index of the iterator, not a relative row or column; RowIndex,
        /// ColumnIndex and DataIndex subtract _offsetInArr to convert it.
        /// </summary>
        private int _cursor;
        /// <summary>
        /// Element at the cursor while iterating, or the lone value when the range is a single cell
        /// or has a single in-array element.
        /// </summary>
        private IFormulaCalcNode _value;
        #endregion

        #region Constructor
        /// <summary>
        /// Records the geometry and flags, then derives bounds and state through InitForOffset;
        /// every other member depends on that state being set up first.
        /// </summary>
        public RangeDataWrapperArray2DFrom1D(RefMode refMode, FormulaNodeType baseType, IFormulaArray1DWrapper arr, bool vertical, int offsetInArr, int totalCount, int indexD2, int countD2, IFormulaCalcNode defaultValue, int baseCellRow, int baseCellCol, bool shiftRow, bool shiftCol, bool hasVar)
            : base(refMode, baseType, defaultValue, baseCellRow, baseCellCol, shiftRow, shiftCol)
        {
            _arr = arr;
            _totalCount = totalCount;
            _countD2 = countD2;
            _offsetInArr = offsetInArr;
            _indexD2 = indexD2;
            if (hasVar)
            {
                _options |= MASK_HASVAR;
            }
            if (vertical)
            {
                _options |= MASK_VERTICAL;
            }
            InitForOffset();
        }

        //For GetCopy
        private RangeDataWrapperArray2DFrom1D(RangeDataWrapperArray2DFrom1D source, int options, int totalCount, int countD2)
            : base(source, options)
        {
            // The counts are passed in separately so Sub and the conversion helpers can resize the
            // copy; those callers then overwrite _offsetInArr and _indexD2 and call InitForOffset,
            // which recomputes the bounds, cursor and value copied here.
            _arr = source._arr;
            _totalCount = totalCount;
            _countD2 = countD2;
            _indexD2 = source._indexD2;
            _offsetInArr = source._offsetInArr;
            _minEnumerableIndex = source._minEnumerableIndex;
            _maxEnumerableIndex = source._maxEnumerableIndex;
            _cursor = source._cursor;
            _value = source._value;
        }
        #endregion

        #region IRangeDataWrapperFormulaNode Interface
        /// <summary>
        /// The copy shares _arr and starts with the same cursor, bounds and flags, so it can
        /// iterate independently of this instance.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            return new RangeDataWrapperArray2DFrom1D(this, _options, _totalCount, _countD2);
        }

        /// <summary>
        /// Builds the same copy as GetCopy(); relInfo is not read.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperArray2DFrom1D(this, _options, _totalCount, _countD2);
        }

        public override bool ContainsVariableItem
        {
            get { return (_options & MASK_HASVAR) != 0; }
        }

        public override int RowCount
        {
            // When vertical, the array runs down the rows and _countD2 gives the columns; when
            // horizontal, the two are swapped.
            get { return ((_options & MASK_VERTICAL) != 0) ? _totalCount : _countD2; }
        }

        public override int ColumnCount
        {
            get { return ((_options & MASK_VERTICAL) != 0) ? _countD2 : _totalCount; }
        }

        public override int DataCount
        {
            get
            {
                // A dimension under 2 is treated as one, so the count is the other dimension's
                // size; for example _totalCount 1 with _countD2 5 gives 5.
                if (_totalCount < 2)
                {
                    return _countD2;
                }
                if (_countD2 < 2)
                {
                    return _totalCount;
                }
                return _totalCount * _countD2;
            }
        }

        public override bool Single
        {
            // True when both dimensions are below 2; InitForOffset then resolves the one cell into
            // _value, and most members answer from _value or return early.
            get { return _totalCount < 2 && _countD2 < 2; }
        }

        public override bool SingleRow
        {
            get { return ((_options & MASK_VERTICAL) != 0) ? _totalCount < 2 : _countD2 < 2; }
        }

        public override bool SingleColumn
        {
            get { return ((_options & MASK_VERTICAL) != 0) ? _countD2 < 2 : _totalCount < 2; }
        }

        public override IFormulaCalcNode GetValue(int row, int column)
        {
            // For a single cell, InitForOffset has already stored the value (or the default) in
            // _value, so no index mapping is needed.
            if (_totalCount < 2 && _countD2 < 2)
            {
                return _value;
            }
            // EMPTY is set when the data line lies outside the range or the array, or when every
            // visible element equals the default.
            if ((_options & MASK_EMPTY) != 0)
            {
                return _defaultValue;
            }
            // Only cells on the data line read the array; the relative position is shifted by
            // _offsetInArr into an array index. For example, with offset 2, row 1 in column
            // _indexD2 reads array element 3.
            if ((_options & MASK_VERTICAL) != 0)
            {
                if (column == _indexD2)
                {
                    row += _offsetInArr;
                    // The bounds may have been narrowed by InitEdge, but elements outside them
                    // equal the default, so returning _defaultValue gives the same result.
                    if (row >= _minEnumerableIndex && row <= _maxEnumerableIndex)
                    {
                        return _arr.ToCalcNode(row);
                    }
                }
            }
            else
            {
                if (row == _indexD2)
                {
                    column += _offsetInArr;
                    if (column >= _minEnumerableIndex && column <= _maxEnumerableIndex)
                    {
                        return _arr.ToCalcNode(column);
                    }
                }
            }
            return _defaultValue;
        }

        public override void ResetIterator()
        {
            // Single and empty ranges have no cursor to rewind, and their MoveNext always returns
            // false.
            if ((_options & MASK_EMPTY) != 0 || _totalCount < 2 && _countD2 < 2)
            {
                return;
            }
            // Placing the cursor one before the lower bound makes the next MoveNext test the lower
            // bound itself.
            _cursor = _minEnumerableIndex - 1;
        }

        public override bool MoveTo(int row, int col)
        {
            // Positions the cursor at the first non-default data cell at or after (row, col) in
            // row-major order and returns whether one exists.
            if ((_options & MASK_EMPTY) != 0 || _totalCount < 2 && _countD2 < 2)
            {
                return false;
            }
            if ((_options & MASK_VERTICAL) != 0)
            {
                // When vertical, each row has one data cell at column _indexD2; if col is already
                // past it, the next data cell in row-major order is in the following row.
                if (col > _indexD2)
                {
                    row++;
                }
                row += _offsetInArr;
                // A target at or before the lower bound resolves to the first enumerable element;
                // when edges are initialised that element is known to be non-default, so it can be
                // read directly without scanning.
                if (row <= _minEnumerableIndex)
                {
                    if ((_options & MASK_EDGEINITED) != 0)
                    {
                        _cursor = _minEnumerableIndex;
                        _value = _arr.ToCalcNode(_cursor);
                        return true;
                    }
                    _cursor = _minEnumerableIndex - 1;
                    return MoveNext();
                }
                // The cursor already sits on this element from an earlier move, so the stored
                // _value stays valid.
                if (row == _cursor && _cursor <= _maxEnumerableIndex)
                {
                    return true;
                }
                // Starting one before the target lets MoveNext test the target first and then skip
                // forward over defaults.
                _cursor = row - 1;
                return MoveNext();
            }
            else
            {
                // When horizontal, the data is in row _indexD2; a later row has nothing left, so
                // the cursor is parked at the upper bound and false is returned.
                if (row > _indexD2)
                {
                    _cursor = _maxEnumerableIndex;
                    return false;
                }
                // An earlier row comes before the whole data row, so the first data cell is the
                // first non-default element of the row.
                if (row < _indexD2)
                {
                    if ((_options & MASK_EDGEINITED) != 0)
                    {
                        _cursor = _minEnumerableIndex;
                        _value = _arr.ToCalcNode(_cursor);
                        return true;
                    }
                    _cursor = _minEnumerableIndex - 1;
                    return MoveNext();
                }
                // On the data row itself, the column is converted to an array index and handled
                // the same way as rows in the vertical case.
                col += _offsetInArr;
                if (col <= _minEnumerableIndex)
                {
                    if ((_options & MASK_EDGEINITED) != 0)
                    {
                        _cursor = _minEnumerableIndex;
                        _value = _arr.ToCalcNode(_cursor);
                        return true;
                    }
                    _cursor = _minEnumerableIndex - 1;
                    return MoveNext();
                }
                if (col == _cursor && _cursor <= _maxEnumerableIndex)
                {
                    return true;
                }
                _cursor = col - 1;
                return MoveNext();
            }
        }

        public override bool MoveToSequence(int dataIndex)
        {
            if ((_options & MASK_EMPTY) != 0 || _totalCount < 2 && _countD2 < 2)
            {
                return false;
            }
            int col;
            int row;
            if ((_options & MASK_VERTICAL) != 0)
            {
                // Splits a row-major index by the column count (_countD2 when vertical,
                // _totalCount otherwise); for example, vertical with 3 columns, index 7 becomes
                // row 2, column 1.
                col = dataIndex % _countD2;
                row = dataIndex / _countD2;
            }
            else
            {
                col = dataIndex % _totalCount;
                row = dataIndex / _totalCount;
            }
            return MoveTo(row, col);
        }

        public override bool MoveNext()
        {
            if ((_options & MASK_EMPTY) != 0 || _totalCount < 2 && _countD2 < 2)
            {
                return false;
            }
            // Advances past the current element and returns only non-default elements; on false
            // the cursor is left past _maxEnumerableIndex.
            _cursor++;
            if (_cursor <= _maxEnumerableIndex)
            {
                _value = _arr.ToCalcNode(_cursor);
                // A default element is skipped by scanning forward until a non-default one is
                // found or the bounds run out.
                if (RangeDataWrapperAbstract.IsDefault(_value, _defaultValue))
                {
                    while (true)
                    {
                        _cursor++;
                        if (_cursor > _maxEnumerableIndex)
                        {
                            return false;
                        }
                        _value = _arr.ToCalcNode(_cursor);
                        if (!RangeDataWrapperAbstract.IsDefault(_value, _defaultValue))
                        {
                            return true;
                        }
                    }
                }
                return true;
            }
            return false;
        }
        
        public override IFormulaCalcNode Current
        {
            get { return _value; }
        }

        public override int RowIndex
        {
             
            // Vertical rows come from the cursor minus the offset, and the row is always _indexD2
            // when horizontal; ColumnIndex mirrors this.
            get { return ((_options & MASK_VERTICAL) != 0) ? _cursor - _offsetInArr : _indexD2; }
        }

        public override int ColumnIndex
        {
            get { return ((_options & MASK_VERTICAL) != 0) ? _indexD2 : _cursor - _offsetInArr; }
        }

        public override int DataIndex
        {
            // Row-major linear index of the cursor cell; for example, vertical with _countD2 3,
            // _indexD2 1 and cursor minus offset 4 gives 4*3+1 = 13.
            get { return ((_options & MASK_VERTICAL) != 0) ? (_cursor - _offsetInArr) * _countD2 + _indexD2 : _indexD2 * _totalCount + (_cursor - _offsetInArr); }
        }

        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            return GetSingleRow(row, 0, ColumnCount, this.RefMode, BaseType);
        }

        public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            // When vertical, a row crosses the data column at one cell at most, so the result
            // holds at most one non-default cell.
            if ((_options & MASK_VERTICAL) != 0)
            {
                row += _offsetInArr;
                // A multi-column slice only contains the data cell when colOffset <= _indexD2 <
                // colOffset + colCount; otherwise, or when that element is default, the row is
                // returned as an empty 1 x colCount range.
                if (colCount > 1)
                {
                    if (row < _minEnumerableIndex || row > _maxEnumerableIndex || colOffset > _indexD2 || colOffset + colCount <= _indexD2 || RangeDataWrapperAbstract.IsDefault(_arr.ToCalcNode(row), _defaultValue))
                    {
                        return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, 1, colCount);
                    }
                    // Wraps the one value at column _indexD2 - colOffset of a 1 x colCount row,
                    // carrying over the shift and variable flags.
                    return new RangeDataWrapperIsolated(refMode, baseType, _arr.ToCalcNode(row), _defaultValue, 1, colCount, 0, _indexD2 - colOffset, -1, -1, (_options & MASK_SHIFTROW) != 0, (_options & MASK_SHIFTCOL) != 0, (_options & MASK_HASVAR) != 0);
                }
                // A slice of width 1 (or less) becomes a single-value wrapper holding the array
                // element, or the default when the row is outside the bounds.
                IFormulaCalcNode value;
                if (row < _minEnumerableIndex || row > _maxEnumerableIndex)
                {
                    value = _defaultValue;
                }
                else
                {
                    value = _arr.ToCalcNode(row);
                }
                return new RangeDataWrapperSingle(value, refMode, baseType, ContainsVariableItem);
            }
            // When horizontal, any row other than the data row is all defaults; with _countD2 of 1
            // the only row is treated as the data row whatever index is asked for.
            if (row != _indexD2 && _countD2 > 1)
            {
                return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, 1, colCount);
            }
            // The column window is moved into array indices; it is empty when it ends before index
            // 0 (colOffset + colCount < 1) or starts past the last element.
            colOffset += _offsetInArr;
            if (colOffset + colCount < 1 || colOffset >= _arr.Length)
            {
                return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, 1, colCount);
            }
            // Returns the data row as a horizontal one-dimensional view of the same array that
            // begins at the shifted offset.
            return new RangeDataWrapperArray1D(refMode, baseType, _arr, false, colOffset, colCount, _defaultValue, _baseCellCol, (_options & MASK_SHIFTCOL) != 0, (_options & MASK_HASVAR) != 0);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            return GetSingleColumn(column, 0, RowCount, this.RefMode, BaseType);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
        {
            if ((_options & MASK_VERTICAL) != 0)
            {
                // Mirrors GetSingleRow: when vertical, any column other than the data column is
                // all defaults, unless there is only one column.
                if (column != _indexD2 && _countD2 > 1)
                {
                    return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, rowCount, 1);
                }
                rowOffset += _offsetInArr;
                // The row window becomes array indices; for example, with offset 3 and rowOffset
                // 2, rowCount 4 the view starts at array index 5.
                if (rowOffset + rowCount < 1 || rowOffset >= _arr.Length)
                {
                    return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, rowCount, 1);
                }
                return new RangeDataWrapperArray1D(refMode, baseType, _arr, true, rowOffset, rowCount, _defaultValue, _baseCellRow, (_options & MASK_SHIFTROW) != 0, (_options & MASK_HASVAR) != 0); //取出vertical数组的部分项
            }
            // When horizontal, a column crosses the data row at one cell at most, so this mirrors
            // the vertical branch of GetSingleRow with rows and columns swapped.
            column += _offsetInArr;
            if (rowCount > 1)
            {
                // A multi-row slice contains the data cell only when rowOffset <= _indexD2 <
                // rowOffset + rowCount and the element is not default.
                if (column < _minEnumerableIndex || column > _maxEnumerableIndex || rowOffset > _indexD2 || rowOffset + rowCount <= _indexD2 || RangeDataWrapperAbstract.IsDefault(_arr.ToCalcNode(column), _defaultValue))
                {
                    return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, rowCount, 1);
                }
                // The single value sits at row _indexD2 - rowOffset of a rowCount x 1 column.
                return new RangeDataWrapperIsolated(refMode, baseType, _arr.ToCalcNode(column), _defaultValue, rowCount, 1, _indexD2 - rowOffset, 0, -1, -1, (_options & MASK_SHIFTROW) != 0, (_options & MASK_SHIFTCOL) != 0, (_options & MASK_HASVAR) != 0);
            }
            IFormulaCalcNode value;
            if (column < _minEnumerableIndex || column > _maxEnumerableIndex)
            {
                value = _defaultValue;
            }
            else
            {
                value = _arr.ToCalcNode(column);
            }
            return new RangeDataWrapperSingle(value, refMode, baseType, ContainsVariableItem);
        }

        public override IRangeDataWrapperFormulaNode Sub(int rowOffset, int colOffset, int rowCount, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            RangeDataWrapperArray2DFrom1D rdw;
            if ((_options & MASK_VERTICAL) != 0)
            {
                // A sub-range whose columns leave out the data column holds only defaults.
                if (colOffset > _indexD2 || colOffset + colCount <= _indexD2)
                {
                    return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, rowCount, colCount);
                }
                // Array-index window of the sub-range; a window wholly before index 0 or after the
                // array end is empty.
                rowOffset += _offsetInArr;
                if (rowOffset + rowCount < 1 || rowOffset >= _arr.Length)
                {
                    return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, rowCount, colCount);
                }
                // A single-column slice of a vertical range is just part of the array, so a
                // one-dimensional view is enough.
                if (colCount == 1)
                {
                    return new RangeDataWrapperArray1D(refMode, baseType, _arr, true, rowOffset, rowCount, _defaultValue, _baseCellRow, (_options & MASK_SHIFTROW) != 0, (_options & MASK_HASVAR) != 0); //取出vertical数组的部分项
                }
                // Otherwise the result is another instance of this class, with rowCount along the
                // array and colCount as the other dimension.
                rdw = new RangeDataWrapperArray2DFrom1D(this, _options, rowCount, colCount);
                rdw._offsetInArr = rowOffset;
                // The data column is re-expressed relative to the new left edge; for example,
                // _indexD2 2 with colOffset 1 gives 1.
                rdw._indexD2 = _indexD2 - colOffset;
                // InitForOffset must follow the field changes so the copied bounds, cursor and
                // value match the new window; Update then applies the requested refMode and
                // baseType.
                rdw.InitForOffset();
                rdw.Update(refMode, baseType);
                return rdw;
            }
            // Horizontal mirror: a sub-range whose rows leave out the data row holds only
            // defaults, and a single-row slice becomes a one-dimensional horizontal view.
            if (rowOffset > _indexD2 || rowOffset + rowCount <= _indexD2)
            {
                return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, rowCount, colCount);
            }
            colOffset += _offsetInArr;
            if (colOffset + colCount < 1 || colOffset >= _arr.Length)
            {
                return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, rowCount, colCount);
            }
            if (rowCount == 1)
            {
                return new RangeDataWrapperArray1D(refMode, baseType, _arr, false, colOffset, colCount, _defaultValue, _baseCellCol, (_options & MASK_SHIFTCOL)!=0, (_options & MASK_HASVAR) != 0);
            }
            // The counts are passed as (along-array, other) = (colCount, rowCount), because for a
            // horizontal range the array runs across columns.
            rdw = new RangeDataWrapperArray2DFrom1D(this, _options, colCount, rowCount);
            rdw._offsetInArr = colOffset;
            rdw._indexD2 = _indexD2 - rowOffset;
            rdw.InitForOffset();
            rdw.Update(refMode, baseType);
            return rdw;        
        }

        public override bool IsDefault(IFormulaCalcNode value)
        {
            // A single-cell range compares against its own resolved value instead of the default.
            return RangeDataWrapperAbstract.IsDefault(value, ((_totalCount < 2 && _countD2 < 2) ? _value : _defaultValue));
        }

        public override void Shift(FormulaCalcRelInfo relInfo)
        {
            // Keeps the range pointed at the same cells when the formula's base cell moves; a
            // range without shift flags is absolute and does not move.
            if ((_options & (MASK_SHIFTCOL | MASK_SHIFTROW)) == 0)
            {
                return;
            }
            if ((_options & MASK_VERTICAL) != 0)
            {
                // When vertical, a base-column change of d moves the data column by -d within the
                // range, and a base-row change of d moves the array window by +d; for example,
                // base row 5 to 7 turns offset 0 into 2.
                if ((_options & MASK_SHIFTCOL) != 0 && relInfo.BaseColumn != _baseCellCol)
                {
                    _indexD2 -= relInfo.BaseColumn - _baseCellCol;
                    _baseCellCol = relInfo.BaseColumn;
                }
                if ((_options & MASK_SHIFTROW) != 0 && relInfo.BaseRow != _baseCellRow)
                {
                    _offsetInArr += relInfo.BaseRow - _baseCellRow;
                    _baseCellRow = relInfo.BaseRow;
                }
            }
            else
            {
                if ((_options & MASK_SHIFTROW) != 0 && relInfo.BaseRow != _baseCellRow)
                {
                    // When horizontal, the roles swap: row shifts move _indexD2 and column shifts
                    // move the array offset.
                    _indexD2 -= relInfo.BaseRow - _baseCellRow;
                    _baseCellRow = relInfo.BaseRow;
                }
                if ((_options & MASK_SHIFTCOL) != 0 && relInfo.BaseColumn != _baseCellCol)
                {
                    _offsetInArr += relInfo.BaseColumn - _baseCellCol;
                    _baseCellCol = relInfo.BaseColumn;
                }
            }
            // The offset or index may now point elsewhere or outside the array, so bounds,
            // emptiness and the single value are recomputed.
            InitForOffset();
        }

        public override bool EnumerableEdgeInited
        {
            get { return (_options & MASK_EDGEINITED) != 0; }
        }

        public override int MinEnumerableRowIndex
        {
            get
            {
                // The bounds are narrowed lazily on first request, which may discover that every
                // element is default and set EMPTY.
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                // -1 marks an empty range in all four edge getters.
                if ((_options & MASK_EMPTY) != 0)
                {
                    return -1;
                }
                // Array bounds are converted back to relative positions along the data line; the
                // fixed dimension returns _indexD2 for both minimum and maximum.
                return ((_options & MASK_VERTICAL) != 0) ? _minEnumerableIndex - _offsetInArr : _indexD2;
            }
        }

        public override int MaxEnumerableRowIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                if ((_options & MASK_EMPTY) != 0)
                {
                    return -1;
                }
                return ((_options & MASK_VERTICAL) != 0) ? _maxEnumerableIndex - _offsetInArr : _indexD2;
            }
        }

        public override int MinEnumerableColumnIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                if ((_options & MASK_EMPTY) != 0)
                {
                    return -1;
                }
                return ((_options & MASK_VERTICAL) != 0) ? _indexD2 : _minEnumerableIndex - _offsetInArr;
            }
        }

        public override int MaxEnumerableColumnIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                if ((_options & MASK_EMPTY) != 0)
                {
                    return -1;
                }
                return ((_options & MASK_VERTICAL) != 0) ? _indexD2 : _maxEnumerableIndex - _offsetInArr;
            }
        }

        public override bool GetEnumerableEdge2DForRangeFormula(FormulaCalcRelInfo relInfo, int[] edge)
        {
            if ((_options & MASK_VERTICAL) != 0)
            {
                // Fills edge as [minRow, minCol, maxRow, maxCol] with the cells that may be
                // non-default for any cell of the range formula area; with relative columns, the
                // data column appears at different positions across the area.
                if ((_options & MASK_SHIFTCOL) != 0)
                {
                    // For example, _indexD2 2, base column 5, area columns 5..7 (width 3) and
                    // _countD2 4 give edge[1] = max(0, 2-7+5) = 0 and edge[3] = min(3+4-1, 2-5+5)
                    // = 2.
                    edge[1] = System.Math.Max(0, _indexD2 - relInfo.RangeFormulaArea.EndColumn + _baseCellCol);
                    edge[3] = System.Math.Min(relInfo.RangeFormulaArea.Width + _countD2 - 1, _indexD2 - relInfo.RangeFormulaArea.StartColumn + _baseCellCol);
                    if (edge[1] > edge[3])
                    {
                        return false;
                    }
                }
                else
                {
                    // Without column shifting, the data column is fixed and must lie inside the
                    // range, or nothing is enumerable.
                    if (_indexD2 < 0 || _indexD2 >= _countD2)
                    {
                        return false;
                    }
                    edge[1] = _indexD2;
                    edge[3] = _indexD2;
                }
                // Without row shifting, the row edges are the narrowed bounds of this one window,
                // computed by InitEdge when needed.
                if ((_options & MASK_SHIFTROW) == 0)
                {
                    if ((_options & MASK_EDGEINITED) == 0)
                    {
                        InitEdge();
                    }
                    if ((_options & MASK_EMPTY) != 0)
                    {
                        return false;
                    }
                    edge[0] = _minEnumerableIndex - _offsetInArr;
                    edge[2] = _maxEnumerableIndex - _offsetInArr;
                    return true;
                }
                // With row shifting, the span [s, e) covers every array index the window reaches
                // as the formula moves from StartRow to EndRow, clipped to the array.
                int s = System.Math.Max(0, _offsetInArr + relInfo.RangeFormulaArea.StartRow - _baseCellRow);
                int e = System.Math.Min(_arr.Length, _offsetInArr + relInfo.RangeFormulaArea.EndRow - _baseCellRow + _totalCount);
                // An empty span means no cell of the area reaches the array.
                if (s >= e)
                {
                    return false;
                } 
                // Scans upward for the first non-default element, then downward from e-1 for the
                // last one; when none is found above s, the maximum equals the minimum.
                while (true)
                {
                    if (!_arr.EqualsValue(s, _defaultValue))
                    {
                        edge[0] = s - _offsetInArr;
                        // e was exclusive, so it is decremented before the downward scan.
                        e--;
                        if (s < e)
                        {
                            while (true)
                            {
                                if (!_arr.EqualsValue(e, _defaultValue))
                                {
                                    edge[2] = e - _offsetInArr;
                                    return true;
                                }
                                e--;
                                if (e == s)
                                {
                                    break;
                                }
                            }
                        }
                        edge[2] = edge[0];
                        return true;
                    }
                    s++;
                    // The whole span is default; if edges were not computed yet, the wrapper is
                    // marked empty.
                    if (s == e)
                    {
                        if ((_options & MASK_EDGEINITED) == 0)
                        {
                            InitEmptyEdge();
                        }
                        return false;
                    }
                }                
            }
            //shiftrow true----------------
            if ((_options & MASK_SHIFTROW) != 0)
            {
                // Horizontal mirror of the code above: row shifting moves the data row across the
                // area's rows, and the column edges come from scanning the array.
                edge[0] = System.Math.Max(0, _indexD2 - relInfo.RangeFormulaArea.EndRow + _baseCellRow);
                edge[2] = System.Math.Min(relInfo.RangeFormulaArea.Height + _countD2 - 1, _indexD2 - relInfo.RangeFormulaArea.StartRow + _baseCellRow);
                if (edge[0] > edge[2])
                {
                    return false;
                }
            }
            else
            {
                // Without row shifting, the data row must lie inside the range.
                if (_indexD2 < 0 || _indexD2 >= _countD2)
                {
                    return false;
                }
                edge[0] = _indexD2;
                edge[2] = _indexD2;
            }
            // Without column shifting, the narrowed bounds of this window give the column edges.
            if ((_options & MASK_SHIFTCOL) == 0)
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                if ((_options & MASK_EMPTY) != 0)
                {
                    return false;
                }
                edge[1] = _minEnumerableIndex - _offsetInArr;
                edge[3] = _maxEnumerableIndex - _offsetInArr;
                return true;
            }
            // With column shifting, the span [i, j) covers the array indices reached from
            // StartColumn to EndColumn, then i and j are scanned the same way as s and e above.
            int i =System.Math.Max(0, _offsetInArr + relInfo.RangeFormulaArea.StartColumn - _baseCellCol);
            int j = System.Math.Min(_arr.Length, _offsetInArr + relInfo.RangeFormulaArea.EndColumn - _baseCellCol + _totalCount);
            if (i >= j)
            {
                return false;
            }             
            while (true)
            {
                if (!_arr.EqualsValue(i, _defaultValue))
                {
                    edge[1] = i - _offsetInArr;
                    j--;
                    if (i < j)
                    {
                        while (true)
                        {
                            if (!_arr.EqualsValue(j, _defaultValue))
                            {
                                edge[3] = j - _offsetInArr;
                                return true;
                            }
                            j--;
                            if (j == i)
                            {
                                break;
                            }
                        }
                    }
                    edge[3] = edge[1];
                    return true;
                }
                i++;
                if (i == j)
                {
                    if ((_options & MASK_EDGEINITED) == 0)
                    {
                        InitEmptyEdge();
                    }
                    return false;
                }
            }        
        }

        public override bool GetEnumerableEdge1DForRangeFormula(FormulaCalcRelInfo relInfo, int[] edge)
        {
            // Turns the 2D edges into row-major linear indices; nothing is written to edge when
            // the 2D call returns false.
            int[] edge2 = new int[4];
            if (this.GetEnumerableEdge2DForRangeFormula(relInfo, edge2))
            {
                // Row width is the column count of this range; with column shifting, the width
                // grows by the area width minus one, matching the widened column edges.
                int thisWidth = ((this._options & MASK_VERTICAL)!=0) ? this._countD2 : this._totalCount;
                if ((this._options & MASK_SHIFTCOL) != 0)
                {
                    thisWidth += (relInfo.RangeFormulaArea.Width - 1);
                }
                // For example, width 4 and edges [1, 2, 3, 0] give linear edges 1*4+2 = 6 and
                // 3*4+0 = 12.
                edge[0] = edge2[0] * thisWidth + edge2[1];
                edge[1] = edge2[2] * thisWidth + edge2[3];
                return true;
            }
            return false;
        }

        public override IFormulaCalcNode ToDoubleArray(double[] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
        {
            // Writes the range into a flat row-major array and returns a count node, or an error
            // node; single and empty ranges take the shortcut here.
            if (_totalCount < 2 && _countD2 < 2 || (_options & MASK_EMPTY) != 0)
            {
                if (!opts.ProcessDefault)
                {
                    // Without ProcessDefault, no default cells are written here and only the cell
                    // count is returned: 1 for a single cell, _totalCount * _countD2 otherwise.
                    return (_totalCount < 2 && _countD2 < 2) ? FormulaCalcNodeDouble.VALUENODE_ONE : new FormulaCalcNodeDouble(_totalCount * _countD2);
                }
                // SingleToDoubleArray writes the default for all _totalCount * _countD2 cells.
                return SingleToDoubleArray(arrValue, _defaultValue, relInfo, opts, _totalCount * _countD2);
            }
            if (!opts.ProcessDefault)
            {
                // Without ProcessDefault, the base class handles the layout.
                return base.ToDoubleArray(arrValue, relInfo, opts);
            }
            // The default is resolved and converted once, so every default cell can be written
            // from one number.
            IFormulaCalcNode defaultValue2 = this._defaultValue.GetSingleValue(relInfo);
            FormulaCalcNodeDouble defaultValueDouble = defaultValue2.ToDoubleValue(relInfo, opts.AcceptedType);
            if (defaultValueDouble == null)
            {
                // When the default cannot be converted and some cell of the range falls off the
                // array (other rows or columns, a negative offset, or a window past the array
                // end), those default cells decide the outcome: an error default fails under
                // FailOnError, and another unconvertible default returns ErrorOnReject when that
                // is set.
                if ((this._countD2 > 1 || this._offsetInArr < 0) || this._offsetInArr + this._totalCount > this._arr.Length)
                {
                    if (defaultValue2.IsErrorNode)
                    {
                        if (opts.FailOnError)
                        {
                            FormulaNodeError errorOnError = opts.ErrorOnError;
                            return (errorOnError == null) ? defaultValue2 : errorOnError;
                        }
                    }
                    else if (opts.ErrorOnReject != null)
                    {
                        return opts.ErrorOnReject;
                    }
                }
                // ShrinkArray packs only the in-array elements at the start of arrValue; with a
                // negative offset, copying begins at array index 0 with _totalCount + offset
                // elements at most.
                if (opts.ShrinkArray)
                {
                    if (this._offsetInArr < 0)
                    {
                        return this._arr.ToDoubleArray(0, arrValue, 0, System.Math.Min(this._arr.Length, this._totalCount + this._offsetInArr), relInfo, opts);
                    }
                    return this._arr.ToDoubleArray(this._offsetInArr, arrValue, 0, System.Math.Min(this._arr.Length - this._offsetInArr, this._totalCount), relInfo, opts);
                }
                if ((this._options & MASK_VERTICAL) == 0)
                {
                    // When horizontal, the data row starts at _indexD2 * _totalCount in the flat
                    // array; a negative offset shifts the write position right by -offset so array
                    // index 0 lands at its column.
                    int startIndex = this._indexD2;
                    if (startIndex > 0)
                    {
                        startIndex *= this._totalCount;
                    }
                    // Only array elements are written; the default slots are left untouched,
                    // because the default has no numeric value.
                    IFormulaCalcNode resultNode = ((this._offsetInArr < 0) ? this._arr.ToDoubleArray(0, arrValue, startIndex - this._offsetInArr, System.Math.Min(this._arr.Length, this._totalCount + this._offsetInArr), relInfo, opts) : this._arr.ToDoubleArray(this._offsetInArr, arrValue, startIndex, System.Math.Min(this._arr.Length - this._offsetInArr, this._totalCount), relInfo, opts));
                    if (resultNode.IsErrorNode)
                    {
                        return resultNode;
                    }
                    // The full cell count is returned, so the caller treats the array as having
                    // the whole range's layout.
                    return new FormulaCalcNodeDouble(this._totalCount * this._countD2);
                }
                // A vertical range with one column is laid out the same way as a horizontal row
                // starting at 0; wider vertical ranges go to the base class.
                if (this._countD2 == 1)
                {
                    IFormulaCalcNode resultNode2 = ((this._offsetInArr < 0) ? this._arr.ToDoubleArray(0, arrValue, -this._offsetInArr, System.Math.Min(this._arr.Length, this._totalCount + this._offsetInArr), relInfo, opts) : this._arr.ToDoubleArray(this._offsetInArr, arrValue, 0, System.Math.Min(this._arr.Length - this._offsetInArr, this._totalCount), relInfo, opts));
                    if (resultNode2.IsErrorNode)
                    {
                        return resultNode2;
                    }
                    return new FormulaCalcNodeDouble(this._totalCount);
                }
                return base.ToDoubleArray(arrValue, relInfo, opts);
            }
            double defaultDouble = defaultValueDouble.DoubleValue;
            if ((this._options & MASK_VERTICAL) == 0)
            {
                // The convertible-default path writes every cell: defaults before the data row,
                // the array segment, then defaults after it.
                int fillIndex = this._indexD2;
                if (fillIndex > 0)
                {
                    fillIndex *= this._totalCount;
                }
                IFormulaCalcNode fillNode;
                if (this._offsetInArr < 0)
                {
                    // With a negative offset, -offset more default cells precede array index 0;
                    // for example, _indexD2 1, _totalCount 4, offset -1 fills 0..5 and writes the
                    // array from 5.
                    fillIndex -= this._offsetInArr;
                    PalArrayUtil.Fill(arrValue, 0, fillIndex, defaultDouble);
                    fillNode = this._arr.ToDoubleArray(0, arrValue, fillIndex, System.Math.Min(this._arr.Length, this._totalCount + this._offsetInArr), relInfo, opts);
                }
                else
                {
                    PalArrayUtil.Fill(arrValue, 0, fillIndex, defaultDouble);
                    fillNode = this._arr.ToDoubleArray(this._offsetInArr, arrValue, fillIndex, System.Math.Min(this._arr.Length - this._offsetInArr, this._totalCount), relInfo, opts);
                }
                if (fillNode.IsErrorNode)
                {
                    return fillNode;
                }
                // The position advances by the element count reported by the array conversion.
                fillIndex += ((FormulaCalcNodeDouble)fillNode).IntValue;
                // Trailing defaults are needed when rows follow the data row or the array ends
                // before the window does; for example, 3 rows of 4 with _indexD2 1, if the array
                // call reports 4, gives a fill of 8..12 and returns 12.
                if (this._indexD2 < this._countD2 - 1 || this._arr.Length - this._offsetInArr < this._totalCount)
                {
                    int endIndex = this._countD2 * this._totalCount;
                    PalArrayUtil.Fill(arrValue, fillIndex, endIndex, defaultDouble);
                    return new FormulaCalcNodeDouble(endIndex);
                }
                return new FormulaCalcNodeDouble(fillIndex);
            }
            // A one-column vertical range is laid out like a single row: leading defaults for a
            // negative offset, the array, then trailing defaults.
            if (this._countD2 == 1)
            {
                IFormulaCalcNode fillNode2;
                int filledCount;
                if (this._offsetInArr < 0)
                {
                    filledCount = -this._offsetInArr;
                    PalArrayUtil.Fill(arrValue, 0, filledCount, defaultDouble);
                    fillNode2 = this._arr.ToDoubleArray(0, arrValue, filledCount, System.Math.Min(this._arr.Length, this._totalCount + this._offsetInArr), relInfo, opts);
                }
                else
                {
                    filledCount = 0;
                    fillNode2 = this._arr.ToDoubleArray(this._offsetInArr, arrValue, filledCount, System.Math.Min(this._arr.Length - this._offsetInArr, this._totalCount), relInfo, opts);
                }
                if (fillNode2.IsErrorNode)
                {
                    return fillNode2;
                }
                filledCount += ((FormulaCalcNodeDouble)fillNode2).IntValue;
                if (this._arr.Length - this._offsetInArr < this._totalCount)
                {
                    // The shortfall is _totalCount - (array length - offset); for example, length
                    // 5, offset 3, total 4: 2 elements are copied, then 2 defaults, giving 4.
                    int endCount = filledCount + this._totalCount - this._arr.Length + this._offsetInArr;
                    PalArrayUtil.Fill(arrValue, filledCount, endCount, defaultDouble);
                    return new FormulaCalcNodeDouble(endCount);
                }
                return new FormulaCalcNodeDouble(filledCount);
            }
            // Vertical ranges with more than one column fall back to the base layout.
            return base.ToDoubleArray(arrValue, relInfo, opts);
        }

        public override FormulaNodeError ToDoubleArray(double[][] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
        {
            // Writes into a row-indexed jagged array and returns null on success or an error;
            // single and empty ranges write one default run into row 0.
            if (this._totalCount < 2 && this._countD2 < 2 || (_options & MASK_EMPTY) != 0)
            {
                if (!opts.ProcessDefault)
                {
                    // Without ProcessDefault, nothing is written for a single or empty range.
                    return null;
                }
                IFormulaCalcNode resultNode = SingleToDoubleArray(arrValue[0], _defaultValue, relInfo, opts, _totalCount * _countD2);
                return resultNode.IsErrorNode ? (FormulaNodeError)resultNode : null;
            }
            if (!opts.ProcessDefault)
            {
                // Without ProcessDefault, only the data cells are written and all others keep
                // their current contents.
                return SkipDefault(arrValue, relInfo, opts);
            }          
            IFormulaCalcNode defaultValue = this._defaultValue.GetSingleValue(relInfo);
            FormulaCalcNodeDouble defaultValueDouble = defaultValue.ToDoubleValue(relInfo, opts.AcceptedType);
            if (defaultValueDouble == null)
            {
                // An unconvertible default only matters when cells outside the array exist; those
                // cases may fail as in the flat overload, and otherwise only the data cells are
                // written.
                if (this._countD2 > 1 || this._offsetInArr < 0 || this._offsetInArr + this._totalCount > this._arr.Length)
                {
                    if (defaultValue.IsErrorNode)
                    {
                        if (opts.FailOnError)
                        {
                            FormulaNodeError errorOnError = opts.ErrorOnError;
                            return (errorOnError == null) ? (FormulaNodeError)defaultValue : errorOnError;
                        }
                    }
                    else if (opts.ErrorOnReject != null)
                    {
                        return opts.ErrorOnReject;
                    }
                }
                return SkipDefault(arrValue, relInfo, opts);
            }
            double defaultValueDouble2 = defaultValueDouble.DoubleValue;
            if ((_options & MASK_VERTICAL) != 0)
            {
                bool rejectError = opts.ErrorOnReject != null;

                bool failOnError = opts.FailOnError;
                FormulaValueAcceptedType acceptedType = opts.AcceptedType;
                // With a negative offset, the first -offset rows lie before the array and are
                // filled entirely with the default.
                if (_offsetInArr < 0)
                {
                    for (int k = -_offsetInArr - 1; k >= 0; k--)
                    {
                        PalArrayUtil.Fill(arrValue[k], 0, _countD2, defaultValueDouble2);
                    }
                }
                // Loops over the array indices inside both the window and the array; row i -
                // offset receives the default in every column, with the element placed at column
                // _indexD2.
                int endIndex = Math.Min(_arr.Length, _totalCount + _offsetInArr);
                int i;
                for (i = Math.Max(0, _offsetInArr); i < endIndex; i++)
                {
                    IFormulaCalcNode tempValue = _arr.ToCalcNode(i);
                    FormulaCalcNodeDouble tempValueDouble;
                    // An error element either fails the whole conversion or is skipped, leaving
                    // that row as it was.
                    if (tempValue.IsErrorNode)
                    {
                        if (failOnError)
                        {
                            FormulaNodeError errorOnError = opts.ErrorOnError;
                            return (errorOnError == null) ? (FormulaNodeError)tempValue : errorOnError;
                        }
                        // No default fill happens for a skipped row, so it keeps its previous
                        // contents.
                        continue;
                    }
                    tempValueDouble = tempValue.ToDoubleValue(relInfo, acceptedType);
                    if (tempValueDouble != null)
                    {
                        double[] sub = arrValue[i - _offsetInArr];
                        PalArrayUtil.Fill(sub, 0, _countD2, defaultValueDouble2);
                        sub[_indexD2] = tempValueDouble.DoubleValue;
                    }
                    else if (rejectError)
                    {
                        return opts.ErrorOnReject;
                    }
                }
                // i is converted back to a relative row, and the rows after the last array element
                // are filled with the default.
                for (i -= _offsetInArr; i < _totalCount; i++)
                {
                    PalArrayUtil.Fill(arrValue[i], 0, _countD2, defaultValueDouble2);
                }
                return null;
            }
            // When horizontal, the data row is converted through a one-row copy (countD2 1, index
            // 0) with the flat overload, writing straight into arrValue[_indexD2].
            RangeDataWrapperArray2DFrom1D rowData = new RangeDataWrapperArray2DFrom1D(this, _options, _totalCount, 1);
            rowData._indexD2 = 0;
            rowData.InitForOffset();
            // ShrinkArray is turned off for the call so the row keeps its full, column-aligned
            // width, and is restored before the result is checked.
            if (opts.ShrinkArray)
            {
                opts.ShrinkArray = false;
                IFormulaCalcNode re = rowData.ToDoubleArray(arrValue[_indexD2], relInfo, opts);
                opts.ShrinkArray = true;
                if (re.IsErrorNode)
                {
                    return (FormulaNodeError)re;
                }
            }
            else
            {
                IFormulaCalcNode re = rowData.ToDoubleArray(arrValue[_indexD2], relInfo, opts);
                if (re.IsErrorNode)
                {
                    return (FormulaNodeError)re;
                }
            }
            // Every row other than the data row is filled with the default.
            for (int i = _indexD2 - 1; i >= 0; i--)
            {
                PalArrayUtil.Fill(arrValue[i], 0, _totalCount, defaultValueDouble2);
            }
            for (int i = _indexD2 + 1; i < _countD2; i++)
            {
                PalArrayUtil.Fill(arrValue[i], 0, _totalCount, defaultValueDouble2);
            }
            return null;
        }

        public override int ToFirstError(FormulaCalcRelInfo relInfo, bool resetIterator)
        {
            // Returns the row-major index of the first error cell, or -1; a single or empty range
            // answers 0 or -1 from its one value.
            if (_totalCount < 2 && _countD2 < 2)
            {
                return _value.GetSingleValue(relInfo).IsErrorNode ? 0 : -1;
            }
            if ((_options & MASK_EMPTY) != 0)
            {
                return _defaultValue.GetSingleValue(relInfo).IsErrorNode ? 0 : -1;
            }
            // unDefault stays true while no default cell has been tested yet.
            bool unDefault = true;
            // Cell 0 is a default cell when the data line is not first (_indexD2 > 0) or the first
            // enumerable element comes after relative position 0, so an error default is found at
            // index 0.
            if (_indexD2 > 0 || _minEnumerableIndex > _offsetInArr)
            {
                if (_defaultValue.GetSingleValue(relInfo).IsErrorNode)
                {
                    return 0;
                }
                unDefault = false;
            }
            // For per-element arrays, every enumerable element is tested in order, and its
            // position is turned into a row-major index as in DataIndex.
            if (_arr.DataType == FormulaArrayDataType.CalcNode)
            {
                for (int i = _minEnumerableIndex; i <= _maxEnumerableIndex; i++)
                {
                    if (_arr.ToCalcNode(i).GetSingleValue(relInfo).IsErrorNode)
                    {
                        return ((_options & MASK_VERTICAL) != 0) ? ((i - _offsetInArr) * _countD2 + _indexD2) : (_indexD2 * _totalCount + i - _offsetInArr);
                    }
                }
            }
            else if (_arr.DataType == FormulaArrayDataType.Unique)
            {
                // For this data type only the element at the lower bound is tested.
                if (_arr.ToCalcNode(_minEnumerableIndex).GetSingleValue(relInfo).IsErrorNode)
                {
                    return ((_options & MASK_VERTICAL) != 0) ? ((_minEnumerableIndex - _offsetInArr) * _countD2 + _indexD2) : (_indexD2 * _totalCount + _minEnumerableIndex - _offsetInArr);
                }
            }
            // When no default was tested earlier, the cell right after the last enumerable element
            // (if it is inside the range) is a default cell, so an error default is reported at
            // that index.
            return (unDefault && _maxEnumerableIndex - _offsetInArr + 1 < _totalCount && _defaultValue.GetSingleValue(relInfo).IsErrorNode) ? (((_options& MASK_VERTICAL) != 0) ? ((_maxEnumerableIndex - _offsetInArr + 1) * _countD2 + _indexD2) : (_indexD2 * _totalCount + _maxEnumerableIndex - _offsetInArr + 1)) : -1;
        }

        private FormulaNodeError SkipDefault(double[][] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
        {
            // Writes only the convertible array elements into their cells, leaving defaults and
            // skipped errors untouched; errors still fail under FailOnError, and rejected values
            // under ErrorOnReject.
            if ((_options & MASK_VERTICAL) != 0)
            {
                bool rejectError = opts.ErrorOnReject != null;
                bool failOnError = opts.FailOnError;
                FormulaValueAcceptedType acceptedType = opts.AcceptedType;
                // The loop covers the window clipped to the array, [max(0, offset), min(offset +
                // total, length)).
                int endIndex = System.Math.Min(this._totalCount + this._offsetInArr, this._arr.Length);
                int startIndex = System.Math.Max(0, _offsetInArr);
                while (startIndex < endIndex)
                {
                    IFormulaCalcNode tempValue = _arr.ToCalcNode(startIndex);
                    FormulaCalcNodeDouble tempValueDouble;
                    if (tempValue.IsErrorNode)
                    {
                        if (failOnError)
                        {
                            FormulaNodeError errorOnError = opts.ErrorOnError;
                            return (errorOnError == null) ? (FormulaNodeError)tempValue : errorOnError;
                        }
                    }
                    else
                    {
                        tempValueDouble = tempValue.ToDoubleValue(relInfo, acceptedType);
                        if (tempValueDouble != null)
                        {
                            // Array index startIndex maps to relative row startIndex - offset in
                            // the data column.
                            arrValue[startIndex - _offsetInArr][_indexD2] = tempValueDouble.DoubleValue;
                        }
                        else if (rejectError)
                        {
                            return opts.ErrorOnReject;
                        }
                    }
                    startIndex++;
                }
                return null;
            }
            // Horizontal: the data row is converted through a one-row copy into
            // arrValue[_indexD2], with no other rows touched.
            RangeDataWrapperArray2DFrom1D rowData = new RangeDataWrapperArray2DFrom1D(this, _options, _totalCount, 1);
            rowData._indexD2 = 0;
            rowData.InitForOffset();
            rowData.ResetIterator();
            if (opts.ShrinkArray)
            {
                opts.ShrinkArray = false;
                IFormulaCalcNode re1 = rowData.ToDoubleArray(arrValue[_indexD2], relInfo, opts);
                opts.ShrinkArray = true;
                if (re1.IsErrorNode)
                {
                    return (FormulaNodeError)re1;
                }
            }
            else
            {
                IFormulaCalcNode re1 = rowData.ToDoubleArray(arrValue[_indexD2], relInfo, opts);
                if (re1.IsErrorNode)
                {
                    return (FormulaNodeError)re1;
                }
            }
            return null;
        }
        #endregion

        #region Calc
        
        /// <summary>
        /// Narrows the bounds to the first and last elements that differ from the default, scanning
        /// up from the minimum and then down from the maximum, and sets EDGEINITED; a range of
        /// defaults only becomes empty.
        /// </summary>
        private void InitEdge()
        {            
            // The outer loop advances the minimum over default elements; passing the maximum means
            // nothing enumerable remains.
            while (true)
            {
                if (!this._arr.EqualsValue(this._minEnumerableIndex, this._defaultValue))
                {
                    // Once the minimum is on a non-default element, the maximum is lowered over
                    // trailing defaults; the minimum itself stops that scan.
                    if (this._minEnumerableIndex < this._maxEnumerableIndex)
                    {
                        while (true)
                        {
                            if (!this._arr.EqualsValue(this._maxEnumerableIndex, this._defaultValue))
                            {
                                break;
                            }
                            this._maxEnumerableIndex--;
                            // When the bounds meet, only one element remains enumerable and _value
                            // is set to it.
                            if (this._minEnumerableIndex == this._maxEnumerableIndex)
                            {
                                if (this._arr.EqualsValue(this._minEnumerableIndex, this._defaultValue))
                                {
                                    this._value = this._defaultValue;
                                    this.InitEmptyEdge();
                                }
                                else
                                {
                                    this._value = this._arr.ToCalcNode(this._minEnumerableIndex);
                                }
                            }
                        }
                    }
                    // Marking edges as initialised lets MoveTo jump straight to the minimum and
                    // stops the edge getters from rescanning.
                    this._options |= MASK_EDGEINITED;
                    return;
                }
                // Skips a leading default element.
                this._minEnumerableIndex++;
                if (_minEnumerableIndex > _maxEnumerableIndex)
                {
                    InitEmptyEdge();
                    return;
                }
            }
        }

        /// <summary>
        /// Sets EMPTY together with EDGEINITED, so later calls neither iterate nor rescan, and sets
        /// both bounds to -1.
        /// </summary>
        private void InitEmptyEdge()
        {
            this._options |= (MASK_EMPTY|MASK_EDGEINITED);
            this._minEnumerableIndex = -1;
            this._maxEnumerableIndex = -1;
        }

        /// <summary>
        /// Rebuilds bounds, cursor, value and the EMPTY and EDGEINITED flags from the current
        /// offset, counts and _indexD2, choosing between empty, one resolved element, or a range to
        /// be narrowed later.
        /// </summary>
        private void InitForOffset()
        {                   
            // Default cursor, just before the window start, so MoveNext begins there.
            _cursor = _offsetInArr - 1;
            // Empty when the data line is outside the other dimension, the window starts past the
            // array end, or it ends before index 0 (offset + total <= 0).
            if (_indexD2 < 0 || _indexD2 >= _countD2 || _offsetInArr >= _arr.Length || _offsetInArr <= -_totalCount)//越界空行列
            {
                this._value = _defaultValue;
                InitEmptyEdge();
                return;
            }                       
            // A single-cell range, or a window starting at the array's last element, sees only one
            // in-array element, at the offset.
            if ((_totalCount < 2 && _countD2 < 2) || _offsetInArr == _arr.Length - 1)//取最后一个值正确,不会越界
            {                            
                _cursor = _offsetInArr;
            }
            else if (_offsetInArr + _totalCount == 1)//只有一个值正确,不会越界
            {
                // When offset + total is 1, the window ends at array index 0, so that is the only
                // in-array element.
                _cursor = 0;
            }
            // The cursor was moved onto a lone element, which is resolved now: a default value
            // makes the range empty, and otherwise it becomes _value with both bounds on it.
            if (_cursor >= _offsetInArr)
            {
                if (this._arr.EqualsValue(_cursor, _defaultValue))
                {
                    this._value = _defaultValue;
                    InitEmptyEdge();
                }
                else
                {
                    this._options &= ~MASK_EMPTY;
                    this._options |= MASK_EDGEINITED;
                    this._value = this._arr.ToCalcNode(_cursor);
                    this._minEnumerableIndex = _cursor;
                    this._maxEnumerableIndex = _cursor;
                }
            }
            else
            {
                // Otherwise the bounds are the window clipped to the array and left unnarrowed;
                // for example, length 5, offset 2, total 4 gives 2..4, and offset -2 gives 0..1.
                this._options &= ~(MASK_EMPTY | MASK_EDGEINITED);
                _minEnumerableIndex = System.Math.Max(0, _offsetInArr);
                _maxEnumerableIndex = System.Math.Min(_arr.Length, _offsetInArr + _totalCount) - 1;
            }           
        }
        #endregion

        #region Namespace Interface
        #endregion
    }
}
