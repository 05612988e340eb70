/*
 * Presents a grid of cells over an array of one-dimensional arrays. Each grid column reads one
 * inner array, and each grid row reads a position inside it; both are shifted by offsets, and when
 * sub-bases are given, the array's base is subtracted from the position. Construction and Shift
 * run InitForOffset, which clips the window to the arrays and finds coarse enumerable row and
 * column bounds. InitEdge later narrows those bounds to cells that differ from the default value;
 * it runs lazily from the enumerable-bound properties. ResetIterator, MoveNext, MoveTo and
 * MoveToSequence share one cursor (_rowIndex, _columnIndex, _value) that visits only non-default
 * cells in row-major order.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// A window of _rowCount by _colCount cells. Cells that map outside the outer array, or outside
    /// an inner array's length, read as _defaultValue, and a 1x1 window keeps its one cell in
    /// _value.
    /// </summary>
    class RangeDataWrapperArrayTranspose : RangeDataWrapper2DCacheableForRangeFormula
    {
        /// <summary>
        /// Bit flags kept in the inherited _options next to MASK_SHIFTROW and MASK_SHIFTCOL. This
        /// one is set when the constructor gets hasVar, is reported by ContainsVariableItem and is
        /// passed on to every wrapper built from this one.
        /// </summary>
        private const int MASK_HASVAR = 1024;
        /// <summary>
        /// Set once InitEdge or InitEmptyEdge has settled the enumerable bounds. InitForOffset
        /// clears it so that the next bound request runs InitEdge again.
        /// </summary>
        private const int MASK_EDGEINITED = 2048;
        /// <summary>
        /// Set when no cell can be enumerated; GetValue then returns the default and every iterator
        /// method returns false at once. A 1x1 window also carries it, but those members test the
        /// 1x1 case before this bit.
        /// </summary>
        private const int MASK_EMPTY = 4096;
        /// <summary>
        /// Set when subBases is non-empty; every mapping from a row to an inner-array position then
        /// subtracts _subBases at that array's index.
        /// </summary>
        private const int MASK_SUBBASE = 8192;
        private const int MASK_LASTDEFINED3 = 8192;

        /// <summary>
        /// Outer array: wrapper column c reads _arr[c + _offsetInArrRow]. Entries may be null, and
        /// a null entry reads as a column of default values.
        /// </summary>
        private readonly IFormulaArray1DWrapper[] _arr;
        private readonly int _rowCount;
        private readonly int _colCount;
        /// <summary>
        /// Amounts subtracted from the inner position, indexed by the same value as _arr; read only
        /// while MASK_SUBBASE is set.
        /// </summary>
        private readonly int[] _subBases;
        /// <summary>
        /// Upper limit for _offsetInArrCol: InitForOffset treats a row offset at or above it as an
        /// empty window.
        /// </summary>
        private readonly int _maxRowCount;
        /// <summary>
        /// Added to a wrapper column to get the _arr index. Sub and Shift change it, and the
        /// column-facing properties subtract it back.
        /// </summary>
        private int _offsetInArrRow;
        /// <summary>
        /// Added to a wrapper row to get the inner-array position, before any sub-base is
        /// subtracted.
        /// </summary>
        private int _offsetInArrCol;
        /// <summary>
        /// Inclusive enumerable column bounds in _arr index space, offset included; both are -1
        /// when empty.
        /// </summary>
        private int _minEnumerableCol;
        private int _maxEnumerableCol;
        /// <summary>
        /// Inclusive enumerable row bounds in wrapper row space. InitForOffset derives them from
        /// array lengths, and InitEdge narrows them to rows holding non-default values.
        /// </summary>
        private int _minEnumerableRow;
        private int _maxEnumerableRow;
        /// <summary>
        /// Iterator cursor column, kept as an _arr index; the public ColumnIndex and DataIndex
        /// subtract _offsetInArrRow from it.
        /// </summary>
        private int _columnIndex;
        /// <summary>
        /// Cell under the cursor after a successful move, or the single cell of a 1x1 window.
        /// </summary>
        private IFormulaCalcNode _value;
        /// <summary>
        /// Used when only one column is enumerable: it is _offsetInArrCol minus that array's
        /// sub-base, and adding it to a wrapper row gives the array position. The single-column
        /// iterator paths index with it without length checks, relying on the row bounds having
        /// been clipped to that array.
        /// </summary>
        private int _arrColBase = -1;
        /// <summary>
        /// Starts at -1, so the first MoveTo cannot match its already-positioned shortcut, because
        /// every target row there is at least _minEnumerableRow.
        /// </summary>
        private int _rowIndex = -1;

        /// <summary>
        /// Stores the arrays and window, then records subBases and hasVar as option bits.
        /// InitForOffset must run last because it reads every field set above, including the
        /// MASK_SUBBASE bit.
        /// </summary>
        public RangeDataWrapperArrayTranspose(RefMode refMode, FormulaNodeType baseType, IFormulaArray1DWrapper[] arr, int offsetInArrRow, int offsetInArrCol,
            int[] subBases, int rowCount, int colCount, IFormulaCalcNode defaultValue, int baseCellRow, int baseCellCol, bool shiftRow, bool shiftCol, int maxRowCount, bool hasVar)
            : base(refMode, baseType, defaultValue, baseCellRow, baseCellCol, shiftRow, shiftCol)
        {
            _arr = arr;
            _rowCount = rowCount;
            _colCount = colCount;
            _subBases = subBases;
            _maxRowCount = maxRowCount;
            _offsetInArrRow = offsetInArrRow;
            _offsetInArrCol = offsetInArrCol;
            if (subBases != null && subBases.Length > 0)
            {
                _options |= MASK_SUBBASE;
            }
            if (hasVar)
            {
                _options |= MASK_HASVAR;
            }
            InitForOffset();
        }

        /// <summary>
        /// Takes the source's arrays, offsets, bounds, cursor column and _value, but not _rowIndex,
        /// which stays -1. The outer array and the sub-base array are shared by reference, and the
        /// bounds are copied as they are rather than recomputed for the new counts.
        /// </summary>
        internal RangeDataWrapperArrayTranspose(RangeDataWrapperArrayTranspose source, int options, int rowCount, int colCount)
            : base(source, options)
        {
            _rowCount = rowCount;
            _colCount = colCount;
            this._arr = source._arr;
            this._subBases = source._subBases;
            this._maxRowCount = source._maxRowCount;
            this._offsetInArrRow = source._offsetInArrRow;
            this._offsetInArrCol = source._offsetInArrCol;
            this._minEnumerableCol = source._minEnumerableCol;
            this._maxEnumerableCol = source._maxEnumerableCol;
            _minEnumerableRow = source._minEnumerableRow;
            _maxEnumerableRow = source._maxEnumerableRow;
            _columnIndex = source._columnIndex;
            _arrColBase = source._arrColBase;
            _value = source._value;
        }

        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            return new RangeDataWrapperArrayTranspose(this, _options, _rowCount, _colCount);
        }

        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperArrayTranspose(this, _options, _rowCount, _colCount);
        }

        public override bool ContainsVariableItem
        {
            get
            {
                return (_options & MASK_HASVAR) != 0;
            }
        }

        public override int RowCount
        {
            get { return _rowCount; }
        }

        public override int ColumnCount
        {
            get { return _colCount; }
        }

        /// <summary>
        /// Counts every cell of the window, default-filled ones included; 3 rows by 4 columns gives
        /// 12.
        /// </summary>
        public override int DataCount
        {
            get { return _rowCount * _colCount; }
        }

        public override bool Single
        {
            get { return (_rowCount < 2 && _colCount < 2); }
        }

        public override bool SingleRow
        {
            get { return _rowCount < 2; }
        }

        public override bool SingleColumn
        {
            get { return _colCount < 2; }
        }

        /// <summary>
        /// Maps wrapper cell (row, col) to _arr[col + _offsetInArrRow] at position row +
        /// _offsetInArrCol, minus that array's sub-base. A column outside the enumerable ones, a
        /// null or empty array, or a position outside the array gives the default. Example: with
        /// offsets 2 and -1 and no sub-bases, cell (3, 1) reads _arr[3] at position 2.
        /// </summary>
        public override IFormulaCalcNode GetValue(int row, int col)
        {
            // A 1x1 window answers from _value, which InitForOffset loaded, whatever row and col
            // are passed.
            if (_rowCount < 2 && _colCount < 2)
            {
                return _value;
            }

            if ((_options & MASK_EMPTY) != 0)
            {
                return _defaultValue;
            }

            // col is moved into _arr index space here so it can be compared directly with the
            // enumerable column bounds.
            col += _offsetInArrRow;
            if (col < _minEnumerableCol || col > _maxEnumerableCol)
            {
                return _defaultValue;
            }
            var arr = _arr[col];
            if (arr != null && arr.Length > 0)
            {
                // With a single row, the row argument is ignored and the window's one row is read.
                if (_rowCount == 1)
                {
                    row = _offsetInArrCol;
                }
                else
                {
                    row += _offsetInArrCol;
                }
                if ((_options & MASK_SUBBASE) != 0)
                {
                    row -= _subBases[col];
                }
                if (row >= 0 && row < arr.Length)
                {
                    return arr.ToCalcNode(row);
                }
            }
            return _defaultValue;
        }

        /// <summary>
        /// Places the cursor just before the first enumerable cell so that the next MoveNext lands
        /// on it. In the single-column layout that is one row above _minEnumerableRow; otherwise it
        /// is one column left of _minEnumerableCol on the first enumerable row. A 1x1 or empty
        /// window is left alone, since its MoveNext returns false anyway.
        /// </summary>
        public override void ResetIterator()
        {
            if (_rowCount < 2 && _colCount < 2 || (_options & MASK_EMPTY) != 0)
            {
                return;
            }
            else if (_maxEnumerableCol == _minEnumerableCol)
            {
                _rowIndex = _minEnumerableRow - 1;
            }
            else
            {
                _rowIndex = _minEnumerableRow;
                _columnIndex = _minEnumerableCol - 1;
            }
        }

        /// <summary>
        /// Moves the cursor to the first non-default cell at or after wrapper cell (row, col) in
        /// row-major order and loads it into _value; returns false if none remains. A row before
        /// the enumerable rows restarts at wrapper column 0 of the first enumerable row, and a row
        /// after them fails at once.
        /// </summary>
        public override bool MoveTo(int row, int col)
        {
            if (_rowCount < 2 && _colCount < 2 || (_options & MASK_EMPTY) != 0)
            {
                return false;
            }
            if (row < _minEnumerableRow)
            {
                row = _minEnumerableRow;
                col = _offsetInArrRow;
            }
            else if (row > _maxEnumerableRow)
            {
                return false;
            }
            else
            {
                col += _offsetInArrRow;
            }
            // Already positioned on that cell: _value still holds it, so no lookup is made.
            if (row == _rowIndex && col == _columnIndex)
            {
                return true;
            }
            // Single enumerable column: the cursor walks down that one array. A target column past
            // it means the search starts on the next row.
            if (_minEnumerableCol == _maxEnumerableCol)
            {
                if (col > _maxEnumerableCol)
                {
                    ++row;
                    if (row > _maxEnumerableRow)
                    {
                        return false;
                    }
                }
                var arr = _arr[_minEnumerableCol];
                _rowIndex = row;
                // From here row is the array position; the clipped row bounds keep it inside the
                // array while _rowIndex stays within them.
                row += _arrColBase;
                if (!arr.EqualsValue(row, _defaultValue))
                {
                    _value = arr.ToCalcNode(row);
                    return true;
                }
                while (true)
                {
                    ++_rowIndex;
                    if (_rowIndex > _maxEnumerableRow)
                    {
                        return false;
                    }
                    ++row;
                    if (!arr.EqualsValue(row, _defaultValue))
                    {
                        _value = arr.ToCalcNode(row);
                        return true;
                    }
                }
            }
            // Several columns: a column past the last enumerable one wraps to the first enumerable
            // column of the next row, and a column before the first is raised to it.
            if (col > _maxEnumerableCol)
            {
                ++row;
                if (row > _maxEnumerableRow)
                {
                    return false;
                }
                _columnIndex = _minEnumerableCol;
            }
            else if (col < _minEnumerableCol)
            {
                _columnIndex = _minEnumerableCol;
            }
            else
            {
                _columnIndex = col;
            }
            _rowIndex = row;
            row += _offsetInArrCol;
            if ((_options & MASK_SUBBASE) != 0)
            {
                row -= _subBases[_columnIndex];
            }
            var arr0 = _arr[_columnIndex];
            // Checked per column because each inner array may be null, shorter than the window, or
            // start later when sub-bases differ.
            if (row > -1 && arr0 != null && row < arr0.Length && !arr0.EqualsValue(row, _defaultValue))
            {
                _value = arr0.ToCalcNode(row);
                return true;
            }
            // Scans forward in row-major order, wrapping from the last enumerable column to the
            // first on the next row. It stops at a non-default cell, or fails once the last
            // enumerable row is passed.
            while (true)
            {
                ++_columnIndex;
                if (_columnIndex > _maxEnumerableCol)
                {
                    ++_rowIndex;
                    if (_rowIndex > _maxEnumerableRow)
                    {
                        return false;
                    }
                    _columnIndex = _minEnumerableCol;
                }
                row = _rowIndex + _offsetInArrCol;
                if ((_options & MASK_SUBBASE) != 0)
                {
                    row -= _subBases[_columnIndex];
                }
                arr0 = _arr[_columnIndex];
                if (row > -1 && arr0 != null && row < arr0.Length && !arr0.EqualsValue(row, _defaultValue))
                {
                    _value = arr0.ToCalcNode(row);
                    return true;
                }
            }
        }

        /// <summary>
        /// Splits a row-major data index into row and column: with 4 columns, index 10 becomes row
        /// 2, column 2, and MoveTo then searches from that cell.
        /// </summary>
        public override bool MoveToSequence(int dataIndex)
        {
            if (_rowCount < 2 && _colCount < 2 || (_options & MASK_EMPTY) != 0)
            {
                return false;
            }
            return MoveTo(dataIndex / _colCount, dataIndex % _colCount);
        }

        /// <summary>
        /// Advances to the next non-default cell in row-major order, skipping cells equal to
        /// _defaultValue, so RowIndex and ColumnIndex may jump. ResetIterator is needed first so
        /// that the cursor sits before the first enumerable cell.
        /// </summary>
        public override bool MoveNext()
        {
            if (_rowCount < 2 && _colCount < 2 || (_options & MASK_EMPTY) != 0)
            {
                return false;
            }

            // Single enumerable column: only the row moves, and _arrColBase turns it into the
            // array position.
            if (_minEnumerableCol == _maxEnumerableCol)
            {
                ++_rowIndex;
                if (_rowIndex > _maxEnumerableRow)
                {
                    return false;
                }
                var arr = _arr[_minEnumerableCol];
                if (!arr.EqualsValue(_rowIndex + _arrColBase, _defaultValue))
                {
                    _value = arr.ToCalcNode(_rowIndex + _arrColBase);
                    return true;
                }
                while (true)
                {
                    ++_rowIndex;
                    if (_rowIndex > _maxEnumerableRow)
                    {
                        return false;
                    }
                    if (!arr.EqualsValue(_rowIndex + _arrColBase, _defaultValue))
                    {
                        _value = arr.ToCalcNode(_rowIndex + _arrColBase);
                        return true;
                    }
                }
            }
            // Several columns: step right, wrapping to the first enumerable column of the next
            // row; the lower clamp covers a cursor still left of the first enumerable column.
            ++_columnIndex;
            if (_columnIndex > _maxEnumerableCol)
            {
                ++_rowIndex;
                if (_rowIndex > _maxEnumerableRow)
                {
                    return false;
                }
                _columnIndex = _minEnumerableCol;
            }
            else if (_columnIndex < _minEnumerableCol)
            {
                _columnIndex = _minEnumerableCol;
            }
            int row = _rowIndex + _offsetInArrCol;
            if ((_options & MASK_SUBBASE) != 0)
            {
                row -= _subBases[_columnIndex];
            }
            var arr0 = _arr[_columnIndex];
            if (row > -1 && arr0 != null && row < arr0.Length && !arr0.EqualsValue(row, _defaultValue))
            {
                _value = arr0.ToCalcNode(row);
                return true;
            }
            while (true)
            {
                ++_columnIndex;
                if (_columnIndex > _maxEnumerableCol)
                {
                    ++_rowIndex;
                    if (_rowIndex > _maxEnumerableRow)
                    {
                        return false;
                    }
                    _columnIndex = _minEnumerableCol;
                }
                row = _rowIndex + _offsetInArrCol;
                if ((_options & MASK_SUBBASE) != 0)
                {
                    row -= _subBases[_columnIndex];
                }
                arr0 = _arr[_columnIndex];
                if (row > -1 && arr0 != null && row < arr0.Length && !arr0.EqualsValue(row, _defaultValue))
                {
                    _value = arr0.ToCalcNode(row);
                    return true;
                }
            }
        }

        public override IFormulaCalcNode Current
        {
            get { return _value; }
        }

        public override int RowIndex
        {
            get
            {
                return (_rowCount < 2 && _colCount < 2) ? 0 : _rowIndex;
            }
        }

        public override int ColumnIndex
        {
            get
            {
                // Converts the _arr-index cursor back to a wrapper column.
                return (_rowCount < 2 && _colCount < 2) ? 0 : (_columnIndex - _offsetInArrRow);
            }
        }

        /// <summary>
        /// Row-major index of the cursor cell: row 2 and _columnIndex 5, with _offsetInArrRow 4 and
        /// 3 columns, give 2*3 + 5 - 4 = 7.
        /// </summary>
        public override int DataIndex
        {
            get
            {
                if (_rowCount < 2 && _colCount < 2)
                {
                    return 0;
                }
                return _rowIndex * _colCount + _columnIndex - _offsetInArrRow;
            }
        }

        /// <summary>
        /// Returns one wrapper row as a 1 x _colCount wrapper. Rows with nothing enumerable give an
        /// empty wrapper, and a wrapper that already has one row returns itself. Otherwise it
        /// builds a RangeDataWrapperArray1DFrom2D over the same arrays, starting at array index
        /// _offsetInArrRow with inner position row + _offsetInArrCol.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            if ((_options & MASK_EMPTY) != 0 || row < _minEnumerableRow || row > _maxEnumerableRow)
            {
                return new RangeDataWrapperEmpty(_defaultValue, RefMode,
                    BaseType, 1, _colCount);
            }
            if (_rowCount < 2)
            {
                return this;
            }
            return new RangeDataWrapperArray1DFrom2D(RefMode, BaseType, new FormulaArray2DOf1Ds(_arr), _offsetInArrRow,
                row + _offsetInArrCol, _subBases, false, _colCount, _defaultValue, _baseCellRow, _baseCellCol, false,
                (_options & MASK_SHIFTCOL) != 0, _maxRowCount, (_options & MASK_HASVAR) != 0);
        }

        /// <summary>
        /// Returns colCount columns of one wrapper row, starting at wrapper column colOffset. After
        /// colOffset is moved into _arr index space, a window starting past the last array, or
        /// ending before index 0, is empty. For example, colOffset -3 with colCount 3 covers
        /// indexes -3 to -1 and gives an empty row. Returning this needs a one-row wrapper asked
        /// for its full width.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            if ((_options & MASK_EMPTY) != 0 || row < _minEnumerableRow || row > _maxEnumerableRow)
            {
                return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, 1, colCount);
            }
            if (_rowCount < 2 && colOffset == 0 && colCount == _colCount)
            {
                return this;
            }
            colOffset += _offsetInArrRow;
            if (colOffset >= _arr.Length || colOffset + colCount < 1)
            {
                return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, 1, colCount);
            }
            return new RangeDataWrapperArray1DFrom2D(refMode, baseType, new FormulaArray2DOf1Ds(_arr), colOffset,
                row + _offsetInArrCol, _subBases, false, colCount, _defaultValue, _baseCellRow, _baseCellCol, false,
                (_options & MASK_SHIFTCOL) != 0, _maxRowCount, (_options & MASK_HASVAR) != 0);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            // Whole column: forwards with rowOffset 0 and all _rowCount rows.
            return GetSingleColumn(column, 0, _rowCount, RefMode, BaseType);
        }

        /// <summary>
        /// Builds a rowCount x 1 wrapper reading one inner array directly through
        /// RangeDataWrapperArray1D, starting at the position of wrapper row rowOffset. The result
        /// is empty for an empty wrapper, a column outside the enumerable ones, a null array, or a
        /// window that ends before position 0 or starts past the array's end. For example, an
        /// adjusted rowOffset of -4 with rowCount 4 covers positions -4 to -1 and is empty.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
        {
            if ((_options & MASK_EMPTY) != 0)
            {
                return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, rowCount, 1);
            }
            column += _offsetInArrRow;
            if (column < _minEnumerableCol || column > _maxEnumerableCol)
            {
                return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, rowCount, 1);
            }
            rowOffset += _offsetInArrCol;
            if ((_options & MASK_SUBBASE) != 0)
            {
                rowOffset -= _subBases[column];
            }
            if (rowOffset <= -rowCount || _arr[column] == null || rowOffset >= _arr[column].Length)
            {
                return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, rowCount, 1);
            }
            return new RangeDataWrapperArray1D(refMode, baseType, _arr[column], true,
                rowOffset, rowCount, _defaultValue, _baseCellRow, (_options & MASK_SHIFTROW) != 0, (_options & MASK_HASVAR) != 0);
        }

        /// <summary>
        /// Returns a rowCount x colCount window starting at wrapper cell (rowOffset, colOffset),
        /// built as a copy with moved offsets. It is empty when its rows miss the enumerable rows
        /// or its first column falls outside the enumerable columns; for example, min row 5 with
        /// rowOffset 2 and rowCount 3 covers rows 2 to 4 and is empty. The copy keeps this
        /// wrapper's options and bounds before Update is called on it.
        /// </summary>
        public override IRangeDataWrapperFormulaNode Sub(int rowOffset, int colOffset,
            int rowCount, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            if ((_options & MASK_EMPTY) != 0 || rowOffset > _maxEnumerableRow || rowOffset + rowCount <= _minEnumerableRow)
            {
                return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, rowCount, colCount);
            }
            colOffset += _offsetInArrRow;
            if (colOffset < _minEnumerableCol || colOffset > _maxEnumerableCol)
            {
                return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, rowCount, colCount);
            }
            var wrapper = new RangeDataWrapperArrayTranspose(this, _options, rowCount, colCount);
            wrapper._offsetInArrRow = colOffset;
            wrapper._offsetInArrCol = rowOffset + _offsetInArrCol;
            wrapper.Update(refMode, baseType);
            return wrapper;
        }

        public override bool IsDefault(IFormulaCalcNode value)
        {
            // A 1x1 window compares against its own cell value, and larger windows compare against
            // the shared default.
            return RangeDataWrapperAbstract.IsDefault(value, (_rowCount < 2 && _colCount < 2) ? _value : _defaultValue);
        }
        
        /// <summary>
        /// Follows a move of the base cell: the row delta is added to _offsetInArrCol and the
        /// column delta to _offsetInArrRow, each only when its shift bit is set. For example, base
        /// row 5 moving to 8 adds 3 to the row offset. InitForOffset then recomputes the bounds
        /// once after either or both changes, which also discards any narrowing InitEdge had done.
        /// </summary>
        public override void Shift(FormulaCalcRelInfo relInfo)
        {
            if (((_options & MASK_SHIFTROW) != 0) && relInfo.BaseRow != _baseCellRow)
            {
                _offsetInArrCol += relInfo.BaseRow - _baseCellRow;
                _baseCellRow = relInfo.BaseRow;

                if (((_options & MASK_SHIFTCOL) != 0) && relInfo.BaseColumn != _baseCellCol)
                {
                    _offsetInArrRow += relInfo.BaseColumn - _baseCellCol;
                    _baseCellCol = relInfo.BaseColumn;
                }
                InitForOffset();
            }
            else if (((_options & MASK_SHIFTCOL) != 0) && relInfo.BaseColumn != _baseCellCol)
            {
                _offsetInArrRow += relInfo.BaseColumn - _baseCellCol;
                _baseCellCol = relInfo.BaseColumn;

                InitForOffset();
            }
        }
        
        #region Enumerable
        
        public override bool EnumerableEdgeInited
        {
            get
            {
                return (_options & MASK_EDGEINITED) != 0;
            }
        }
        
        /// <summary>
        /// Each enumerable-bound getter runs InitEdge on first use, so the bounds hug the
        /// non-default cells.
        /// </summary>
        public override int MinEnumerableRowIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                return _minEnumerableRow;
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
                return _maxEnumerableRow;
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
                // Column bounds are converted to wrapper columns, and are -1 when the wrapper is
                // empty.
                return (_options & MASK_EMPTY) != 0 ? -1 : _minEnumerableCol - _offsetInArrRow;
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
                return (_options & MASK_EMPTY) != 0 ? -1 : _maxEnumerableCol - _offsetInArrRow;
            }
        }
        
        #endregion

        /// <summary>
        /// Passes the same outer array, offsets and sub-bases to RangeDataWrapperArray2D, with the
        /// row and column counts swapped.
        /// </summary>
        public override IRangeDataWrapperFormulaNode Transpose()
        {
            return new RangeDataWrapperArray2D(RefMode, BaseType, new FormulaArray2DOf1Ds(_arr), _offsetInArrRow,
                _offsetInArrCol, _subBases, _colCount, _rowCount, _defaultValue, _baseCellRow, _baseCellCol, (_options & MASK_SHIFTROW) != 0,
                (_options & MASK_SHIFTCOL) != 0, _maxRowCount, (_options & MASK_HASVAR) != 0);
        }
        
        #region Minor Methods

        /// <summary>
        /// Narrows the coarse bounds from InitForOffset to the rows and columns that hold values
        /// other than _defaultValue, or marks the wrapper empty if there are none.
        /// </summary>
        private void InitEdge()
        {
            // Single column: raise _minEnumerableRow to the first non-default cell, then lower
            // _maxEnumerableRow to the last one. If no such cell is found, the wrapper becomes
            // empty.
            if (_minEnumerableCol == _maxEnumerableCol)
            {
                var arr = _arr[_minEnumerableCol];
                for (; _minEnumerableRow <= _maxEnumerableRow; _minEnumerableRow++)
                {
                    if (!arr.EqualsValue(_minEnumerableRow + _arrColBase, _defaultValue))
                    {
                        _options |= MASK_EDGEINITED;
                        if (_minEnumerableRow < _maxEnumerableRow)
                        {
                            for (; _maxEnumerableRow >= _minEnumerableRow; _maxEnumerableRow--)
                            {
                                if (!arr.EqualsValue(_maxEnumerableRow + _arrColBase, _defaultValue))
                                {
                                    return;
                                }
                            }
                        }
                        return;
                    }
                }
                this.InitEmptyEdge();
            }
            else
            {
                // Several columns: the row bounds are rebuilt from an inverted range (min
                // _rowCount, max -1) that any hit tightens.
                _options |= MASK_EDGEINITED;
                _minEnumerableRow = _rowCount;
                _maxEnumerableRow = -1;
                int col0 = -1, col1 = -1;
                for (int col = _minEnumerableCol; col <= _maxEnumerableCol; col++)
                {
                    var arr = _arr[col];
                    if (arr != null)
                    {
                        int offsetArrCol = _offsetInArrCol;
                        if ((_options & MASK_SUBBASE) != 0)
                        {
                            offsetArrCol -= _subBases[col];
                        }
                        // The window covers positions offsetArrCol to offsetArrCol + _rowCount -
                        // 1, and arrays that do not overlap it are treated as empty columns.
                        if (offsetArrCol > -_rowCount && offsetArrCol < arr.Length)
                        {
                            int row = Math.Max(offsetArrCol, 0);
                            // Only positions inside both the array and the window are scanned, and
                            // position p is wrapper row p - offsetArrCol. For example,
                            // offsetArrCol 2, _rowCount 5 and length 10 scan positions 2 to 6,
                            // which are rows 0 to 4.
                            int tend = Math.Min(arr.Length, _rowCount + offsetArrCol);
                            for (; row < tend; row++)
                            {
                                if (!arr.EqualsValue(row, _defaultValue))
                                {
                                    if (_minEnumerableRow > row - offsetArrCol)
                                    {
                                        _minEnumerableRow = row - offsetArrCol;
                                        if (_maxEnumerableRow < _minEnumerableRow)
                                        {
                                            _maxEnumerableRow = _minEnumerableRow;
                                        }
                                    }
                                    // After the first hit, search backwards from the window end
                                    // for the last non-default cell, but only down to what the
                                    // current max row already covers. tend is lowered to the last
                                    // index here and restored below, so 'row < tend' still shows
                                    // that a hit was found.
                                    tend--;
                                    if (_maxEnumerableRow < tend)
                                    {
                                        for (int end = Math.Max(_maxEnumerableRow + offsetArrCol, row); tend > end; tend--)
                                        {
                                            if (!arr.EqualsValue(tend, _defaultValue))
                                            {
                                                _maxEnumerableRow = tend - offsetArrCol;
                                                break;
                                            }
                                        }
                                    }
                                    tend++;
                                    break;
                                }
                            }
                            // A column with a hit ends any pending run of empty columns.
                            if (row < tend)
                            {
                                col0 = -1;
                                continue;
                            }
                        }
                    }
                    // Columns without a non-default cell: leading ones raise _minEnumerableCol,
                    // and later ones are tracked as a run from col0 to col1 - 1. A run reaching
                    // the last column lowers the maximum. Example: columns 2 to 6 with 2, 5 and 6
                    // empty give min 3, run 5 to 6, and max 4.
                    if (col == _minEnumerableCol)
                    {
                        if (col == _maxEnumerableCol)
                        {
                            this.InitEmptyEdge();
                            return;
                        }
                        ++_minEnumerableCol;
                    }
                    else if (col1 == col)
                    {
                        col1++;
                    }
                    else
                    {
                        col0 = col;
                        col1 = col + 1;
                    }
                }
                if (col1 > _maxEnumerableCol)
                {
                    _maxEnumerableCol = col0 - 1;
                }
                // If a single column remains, _columnIndex and _arrColBase are prepared for the
                // single-column iterator paths.
                if (_minEnumerableCol == _maxEnumerableCol)
                {
                    _columnIndex = _minEnumerableCol;
                    _arrColBase = _offsetInArrCol;
                    if ((_options & MASK_SUBBASE) != 0)
                    {
                        _arrColBase -= _subBases[_columnIndex];
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row-major data index of the first cell whose single value, evaluated through
        /// relInfo, is an error, or -1 if there is none. The best error so far is kept as a row
        /// (enumerableCount, where _rowCount means none yet) and an _arr column
        /// (skipEnumerableCount). Later columns scan only rows that could still come first, with
        /// one extra row for columns left of the best column, since equal rows go to the lower
        /// column.
        /// </summary>
        public override int ToFirstError(FormulaCalcRelInfo relInfo, bool resetIterator)
        {
            // Stays true while the default value has not yet been found to be a non-error.
            bool zeroRowFillError = true;
            // Row 0 or wrapper column 0 lies outside the enumerable cells, so cell (0, 0) reads
            // the default, and an error default makes index 0 the answer.
            if (_minEnumerableRow > 0 || _minEnumerableCol > _offsetInArrRow)
            {
                IFormulaCalcNode value = _defaultValue.GetSingleValue(relInfo);
                if (value.IsErrorNode)
                {
                    return 0;
                }
                zeroRowFillError = false;
            }
            // Before any error is found, every column's scan bound is _rowCount + 1, which the
            // window end then clips.
            int enumerableCount = _rowCount;
            int skipEnumerableCount = _maxEnumerableCol + 1;
            for (int col = _minEnumerableCol; col <= _maxEnumerableCol; col++)
            {
                var arr = _arr[col];
                // A null array reads as default values throughout.
                if (arr == null)
                {
                    if (zeroRowFillError)
                    {
                        IFormulaCalcNode value = _defaultValue.GetSingleValue(relInfo);
                        if (value.IsErrorNode)
                        {
                            return 0;
                        }
                        zeroRowFillError = false;
                    }
                    continue;
                }
                int offseted = _offsetInArrCol;

                if ((_options & MASK_SUBBASE) != 0)
                {
                    offseted -= _subBases[col];
                }

                // The window starts before the array, so its first -offseted rows are
                // default-filled, and array position i is wrapper row i - offseted.
                if (offseted < 0)
                {
                    if (zeroRowFillError)
                    {
                        IFormulaCalcNode value = _defaultValue.GetSingleValue(relInfo);
                        if (value.IsErrorNode)
                        {
                            return 0;
                        }
                        zeroRowFillError = false;
                    }
                    if (arr.DataType == FormulaArrayDataType.CalcNode)
                    {
                        if (-offseted < _rowCount)
                        {
                            // Scans positions from 0 up to the smallest of the window end, the
                            // array end and the best row bound. For example, offseted -2,
                            // _rowCount 6, length 10 and no error yet give min(4, 10, 5) = 4
                            // positions, which are rows 2 to 5.
                            int arrLen = Math.Min(Math.Min(offseted + _rowCount, arr.Length), (skipEnumerableCount > col ? enumerableCount + 1 : enumerableCount) + offseted);
                            for (int i = 0; i < arrLen; i++)
                            {
                                IFormulaCalcNode value = arr.ToCalcNode(i).GetSingleValue(relInfo);
                                if (value.IsErrorNode)
                                {
                                    enumerableCount = i - offseted;
                                    skipEnumerableCount = col;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A Unique-type array is judged by its entry 0 alone, and an error places
                        // the hit at the first array-backed row, -offseted.
                        if (arr.DataType == FormulaArrayDataType.Unique && -offseted < _rowCount)
                        {
                            var value = arr.ToCalcNode(0).GetSingleValue(relInfo);
                            if (value.IsErrorNode)
                            {
                                enumerableCount = -offseted;
                                skipEnumerableCount = col;
                            }
                        }
                    }
                }
                else if (offseted + _rowCount <= arr.Length)
                {
                    // The window lies wholly inside the array: positions from offseted are scanned
                    // up to the window end or the best row bound.
                    if (arr.DataType == FormulaArrayDataType.CalcNode)
                    {
                        int arrLen = Math.Min(offseted + _rowCount, (skipEnumerableCount > col ? enumerableCount + 1 : enumerableCount) + offseted);
                        if (arrLen > offseted)
                        {
                            for (int i = offseted; i < arrLen; i++)
                            {
                                IFormulaCalcNode value = arr.ToCalcNode(i).GetSingleValue(relInfo);
                                if (value.IsErrorNode)
                                {
                                    enumerableCount = i - offseted;
                                    skipEnumerableCount = col;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A Unique-type array is checked only when its scan range is non-empty,
                        // and an error there is row 0 of this column.
                        if (arr.DataType == FormulaArrayDataType.Unique &&
                            Math.Min(offseted + _rowCount, (skipEnumerableCount > col ? enumerableCount + 1 : enumerableCount) + offseted) > offseted &&
                            arr.ToCalcNode(0).GetSingleValue(relInfo).IsErrorNode)
                        {
                            enumerableCount = 0;
                            skipEnumerableCount = col;
                        }
                    }
                }
                else
                {
                    // The window runs past the array end: array-backed rows are scanned as above,
                    // and rows from arr.Length - offseted onwards are default-filled.
                    if (arr.DataType == FormulaArrayDataType.CalcNode)
                    {
                        int end = Math.Min(arr.Length, (skipEnumerableCount > col ? enumerableCount + 1 : enumerableCount) + offseted);
                        if (end > offseted)
                        {
                            for (int i = offseted; i < end; i++)
                            {
                                IFormulaCalcNode value = arr.ToCalcNode(i).GetSingleValue(relInfo);
                                if (value.IsErrorNode)
                                {
                                    enumerableCount = i - offseted;
                                    skipEnumerableCount = col;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (arr.DataType == FormulaArrayDataType.Unique &&
                            Math.Min(arr.Length, (skipEnumerableCount > col ? enumerableCount + 1 : enumerableCount) + offseted) > offseted &&
                            arr.ToCalcNode(0).GetSingleValue(relInfo).IsErrorNode)
                        {
                            enumerableCount = 0;
                            skipEnumerableCount = col;
                        }
                    }
                    // When the scan bound reaches past the array-backed rows and the default is an
                    // error, the first default-filled row becomes the hit; for example, length 5
                    // and offseted 2 give row 3.
                    if (zeroRowFillError &&
                        (skipEnumerableCount > col ? enumerableCount + 1 : enumerableCount) > arr.Length - offseted)
                    {
                        IFormulaCalcNode value = _defaultValue.GetSingleValue(relInfo);
                        if (value.IsErrorNode)
                        {
                            enumerableCount = arr.Length - offseted;
                            skipEnumerableCount = col;
                        }
                    }
                }
            }

            // Columns right of the last enumerable one, but inside the window, are default-filled.
            // When no error lies in row 0 (enumerableCount > 0) and the default is an error, the
            // first such column in row 0 is the answer.
            if (zeroRowFillError && enumerableCount > 0 && (_maxEnumerableCol - _offsetInArrRow + 1) < _colCount)
            {
                IFormulaCalcNode value = _defaultValue.GetSingleValue(relInfo);
                if (value.IsErrorNode)
                {
                    return _maxEnumerableCol - _offsetInArrRow + 1;
                }
            }

            // Converts the best row and _arr column to a data index: row 2, column 6,
            // _offsetInArrRow 4 and 3 columns give 2*3 + 6 - 4 = 8.
            return enumerableCount < _rowCount ? enumerableCount * _colCount + skipEnumerableCount - _offsetInArrRow : -1;
        }
        
        #endregion

        /// <summary>
        /// Marks the wrapper empty with its edges counted as initialised, so InitEdge does not run
        /// until InitForOffset clears these bits. All bounds become -1, and _value falls back to
        /// the default, which InitForOffset overwrites for a 1x1 window.
        /// </summary>
        private void InitEmptyEdge()
        {
            _options |= MASK_EDGEINITED | MASK_EMPTY;
            _value = _defaultValue;
            _maxEnumerableCol = _minEnumerableCol = _maxEnumerableRow = _minEnumerableRow = -1;
        }

        /// <summary>
        /// Clips the window to the arrays and picks a layout: empty, 1x1, one reachable column, or
        /// several columns with coarse row bounds. These bounds come only from array lengths and
        /// null entries, and default-valued cells are left for InitEdge to handle.
        /// </summary>
        private void InitForOffset()
        {
            // The window lies entirely left or right of the outer array, or entirely above or
            // below the inner positions; for example, _offsetInArrRow -3 with 3 columns covers
            // indexes -3 to -1.
            if (_offsetInArrRow <= -_colCount || _offsetInArrRow >= _arr.Length || _offsetInArrCol >= _maxRowCount || _offsetInArrCol <= -_rowCount)
            {
                InitEmptyEdge();
                return;
            }
            // 1x1 window: it is marked empty for iteration, and its single cell is loaded into
            // _value for GetValue when it maps inside an array.
            if (_rowCount < 2 && _colCount < 2)
            {
                InitEmptyEdge();
                if (_offsetInArrRow > -1)
                {
                    _columnIndex = _offsetInArrRow;
                    var arr = _arr[_columnIndex];
                    if (arr != null)
                    {
                        int offsetInArr = _offsetInArrCol;
                        if ((_options & MASK_SUBBASE) != 0)
                        {
                            offsetInArr -= _subBases[_columnIndex];
                        }
                        if (offsetInArr > -1 && offsetInArr < arr.Length)
                        {
                            _value = arr.ToCalcNode(offsetInArr);
                        }
                    }
                }
                return;
            }
            // One column, or a window starting at the last array, can reach only one array.
            if (_colCount == 1 || _offsetInArrRow == _arr.Length - 1)
            {
                _columnIndex = _offsetInArrRow;
                InitSingleEnumerableCol();
                return;
            }
            // A window ending at array index 0, such as offset -2 with 3 columns, also reaches
            // only array 0.
            if (_offsetInArrRow + _colCount == 1)
            {
                _columnIndex = 0;
                InitSingleEnumerableCol();
                return;
            }
            // Several columns: rows start inverted and each usable array widens them, while
            // columns are clipped to the outer array.
            _minEnumerableRow = _rowCount;
            _maxEnumerableRow = -1;
            _minEnumerableCol = Math.Max(0, _offsetInArrRow);
            _maxEnumerableCol = Math.Min(_offsetInArrRow + _colCount, _arr.Length) - 1;
            int col0 = -1, col1 = -1;
            for (int col = _minEnumerableCol; col <= _maxEnumerableCol; col++)
            {
                var arr = _arr[col];
                if (arr != null)
                {
                    int offsetInArr = _offsetInArrCol;
                    if ((_options & MASK_SUBBASE) != 0)
                    {
                        offsetInArr -= _subBases[col];
                    }
                    // An array is usable when the window overlaps it, and a negative offsetInArr
                    // means the first -offsetInArr wrapper rows lie before the array. For example,
                    // offsetInArr -2, length 5 and _rowCount 4 give rows 2 to min(7, 4) - 1 = 3.
                    if (offsetInArr > -_rowCount && offsetInArr < arr.Length)
                    {
                        col0 = -1;
                        if (offsetInArr < 0)
                        {
                            if (_minEnumerableRow > -offsetInArr)
                            {
                                _minEnumerableRow = -offsetInArr;
                            }
                        }
                        else if (_minEnumerableRow > 0)
                        {
                            _minEnumerableRow = 0;
                        }
                        _maxEnumerableRow = Math.Max(_maxEnumerableRow, Math.Min(arr.Length - offsetInArr, _rowCount) - 1);
                        continue;
                    }
                }
                // Null or non-overlapping columns are trimmed the same way as in InitEdge: leading
                // ones raise the minimum, and a trailing run lowers the maximum below.
                if (col == _minEnumerableCol)
                {
                    if (col == _maxEnumerableCol)
                    {
                        this.InitEmptyEdge();
                        return;
                    }
                    ++_minEnumerableCol;
                }
                else if (col1 == col)
                {
                    // 部分列为empty
                    col1++;
                }
                else
                {
                    col0 = col;
                    col1 = col + 1;
                }
            }

            // The bounds are now coarse, so the edge bit is cleared and InitEdge narrows them on
            // the first request.
            _options &= ~(MASK_EDGEINITED | MASK_EMPTY);
            if (col1 > _maxEnumerableCol)
            {
                _maxEnumerableCol = col0 - 1;
            }
            // A single remaining column gets the same _columnIndex and _arrColBase setup as the
            // one-column layout.
            if (_minEnumerableCol == _maxEnumerableCol)
            {
                _columnIndex = _minEnumerableCol;
                _arrColBase = _offsetInArrCol;
                if ((_options & MASK_SUBBASE) != 0)
                {
                    _arrColBase -= _subBases[_columnIndex];
                }
            }
        }
        /// <summary>
        /// Sets up the one-column layout for the array at _columnIndex: _arrColBase maps wrapper
        /// rows to positions, and the row bounds are clipped so that row + _arrColBase lies inside
        /// the array. A null array, or a window that misses the array, makes the wrapper empty.
        /// </summary>
        private void InitSingleEnumerableCol()
        {
            var arr = _arr[_columnIndex];
            if (arr == null)
            {
                InitEmptyEdge();
                return;
            }
            _arrColBase = _offsetInArrCol;
            if ((_options & MASK_SUBBASE) != 0)
            {
                _arrColBase -= _subBases[_columnIndex];
            }
            if (_arrColBase <= -_rowCount || _arrColBase >= arr.Length)
            {
                InitEmptyEdge();
            }
            else
            {
                _options &= ~(MASK_EDGEINITED | MASK_EMPTY);
                if (_arrColBase < 0)
                {
                    _minEnumerableRow = -_arrColBase;
                }
                else
                {
                    _minEnumerableRow = 0;
                }
                // For example, _arrColBase 3, length 5 and _rowCount 4 give rows 0 to min(2, 4) -
                // 1 = 1, which are positions 3 and 4.
                _maxEnumerableRow = Math.Min(arr.Length - _arrColBase, _rowCount) - 1;
                _minEnumerableCol = _columnIndex;
                _maxEnumerableCol = _minEnumerableCol;
            }
        }
    }
}
