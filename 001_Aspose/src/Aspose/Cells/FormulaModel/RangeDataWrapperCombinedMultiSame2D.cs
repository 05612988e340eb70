/*
 * Combines several two-dimensional range wrappers of the same shape into one, merging them cell by
 * cell through the multi-input algorithm kept by the base class. The row and column counts come
 * from the first wrapper. Each row or column slice cuts every input the same way and hands the
 * pieces to RangeDataWrapperCombinedMultiSame1D. Iteration walks the inputs in row-major order:
 * MoveTo and MoveNext keep every input positioned and mark, in _match, those on the smallest
 * current cell, with _firstMatched pointing at the first of them. The enumerable bounding box is
 * computed lazily by InitEdge and flagged by the MASK_EDGEINITED bit of _options, which copies,
 * transposes and reversals carry along.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class RangeDataWrapperCombinedMultiSame2D : RangeDataWrapperCombinedMultiBase
    {
        /// <summary>
        /// Bit in _options recording that InitEdge has filled the four enumerable bounds below.
        /// </summary>
        protected const int MASK_EDGEINITED = 128;
        protected const int MASK_LASTDEFINED3 = 128;

        /// <summary>
        /// Shape shared by all inputs; DataCount, MoveToSequence and the sentinel minimum used in
        /// MoveTo and MoveNext rely on it.
        /// </summary>
        private readonly int _rowCount;
        private readonly int _colCount;
        /// <summary>
        /// Bounds of the cells any input can enumerate, meaningful only once MASK_EDGEINITED is
        /// set; a negative _maxEnumerableRow means no input has enumerable data.
        /// </summary>
        private int _minEnumerableRow;
        private int _maxEnumerableRow;
        private int _minEnumerableCol;
        private int _maxEnumerableCol;

        public RangeDataWrapperCombinedMultiSame2D(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode[] wrappers, ICombinedAlgorithmMultiple algorithm, FormulaCalcRelInfo relInfo)
            : base(refMode, baseType, wrappers, algorithm, relInfo)
        {
            // wrappers must hold at least one element, because the shape is read from element
            // zero.
            _rowCount = wrappers[0].RowCount;
            _colCount = wrappers[0].ColumnCount;
        }

        /// <summary>
        /// Passes the source's _options to the base so the edge-inited bit survives; each caller
        /// then copies or remaps the four bounds itself.
        /// </summary>
        private RangeDataWrapperCombinedMultiSame2D(RangeDataWrapperCombinedMultiSame2D source, IRangeDataWrapperFormulaNode[] wrappers, int rowCount, int colCount)
            : base(source, source._options, wrappers)
        {
            _rowCount = rowCount;
            _colCount = colCount;
        }

        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            // When the bounds are known and empty, an empty wrapper of the same shape is returned
            // instead of cloning the inputs.
            if ((_options & MASK_EDGEINITED) != 0 && _maxEnumerableRow < 0)
            {
                return new RangeDataWrapperEmpty(DefaultValue, RefMode, BaseType, _rowCount, _colCount, ContainsVariableItem);
            }
            // Inputs are cloned against the given relInfo; the shape is unchanged, so cached
            // bounds carry over as they are.
            RangeDataWrapperCombinedMultiSame2D copy = new RangeDataWrapperCombinedMultiSame2D(this, GetClonedWrappers(relInfo), _rowCount, _colCount);
            if ((_options & MASK_EDGEINITED) != 0)
            {
                if (_maxEnumerableRow < 0)
                {
                    copy._minEnumerableRow = -1;
                    copy._minEnumerableCol = -1;
                    copy._maxEnumerableRow = -1;
                    copy._maxEnumerableCol = -1;
                }
                else
                {
                    copy._minEnumerableRow = _minEnumerableRow;
                    copy._minEnumerableCol = _minEnumerableCol;
                    copy._maxEnumerableRow = _maxEnumerableRow;
                    copy._maxEnumerableCol = _maxEnumerableCol;
                }
            }
            return copy;
        }

        public override IRangeDataWrapperFormulaNode Transpose()
        {
            // An empty combined range becomes an empty wrapper with rows and columns swapped.
            if ((_options & MASK_EDGEINITED) != 0 && _maxEnumerableRow < 0)
            {
                return new RangeDataWrapperEmpty(DefaultValue, RefMode, BaseType, _colCount, _rowCount, ContainsVariableItem);
            }
            // Every input is transposed and the counts swap, so a 3x5 range becomes 5x3.
            RangeDataWrapperCombinedMultiSame2D transposed = new RangeDataWrapperCombinedMultiSame2D(this, GetTransposedWrappers(), _colCount, _rowCount);
            if ((_options & MASK_EDGEINITED) != 0)
            {
                if (_maxEnumerableRow < 0)
                {
                    transposed._minEnumerableRow = -1;
                    transposed._minEnumerableCol = -1;
                    transposed._maxEnumerableRow = -1;
                    transposed._maxEnumerableCol = -1;
                }
                else
                {
                    // Row bounds become column bounds and column bounds become row bounds.
                    transposed._minEnumerableRow = _minEnumerableCol;
                    transposed._minEnumerableCol = _minEnumerableRow;
                    transposed._maxEnumerableRow = _maxEnumerableCol;
                    transposed._maxEnumerableCol = _maxEnumerableRow;
                }
            }
            return transposed;
        }

        public override IRangeDataWrapperFormulaNode Reverse()
        {
            if ((_options & MASK_EDGEINITED) != 0 && _maxEnumerableRow < 0)
            {
                return new RangeDataWrapperEmpty(DefaultValue, RefMode, BaseType, _rowCount, _colCount, ContainsVariableItem);
            }
            RangeDataWrapperCombinedMultiSame2D reversed = new RangeDataWrapperCombinedMultiSame2D(this, GetReversedWrappers(), _rowCount, _colCount);
            if ((_options & MASK_EDGEINITED) != 0)
            {
                if (_maxEnumerableRow < 0)
                {
                    reversed._minEnumerableRow = -1;
                    reversed._minEnumerableCol = -1;
                    reversed._maxEnumerableRow = -1;
                    reversed._maxEnumerableCol = -1;
                }
                else
                {
                    // Each index is mirrored as count - 1 - index, so the old minimum becomes the
                    // new maximum; with 10 rows and enumerable rows 2..5 the reversed rows are
                    // 4..7.
                    reversed._maxEnumerableRow = _rowCount - 1 - _minEnumerableRow;
                    reversed._maxEnumerableCol = _colCount - 1 - _minEnumerableCol;
                    reversed._minEnumerableRow = _rowCount - 1 - _maxEnumerableRow;
                    reversed._minEnumerableCol = _colCount - 1 - _maxEnumerableCol;
                }
            }
            return reversed;
        }

        public override bool MoveTo(int row, int col)
        {
            IRangeDataWrapperFormulaNode wrapper;
            // Fast path: if the first matched input already sits on the requested cell, the state
            // is kept, including the memoized _value.
            if (_firstMatched < _wrappers.Length)
            {
                wrapper = _wrappers[_firstMatched];
                if (row == wrapper.RowIndex && col == wrapper.ColumnIndex)
                {
                    return true;
                }
            }
            // _value is cleared so Current recomputes; the sentinel minimum (_rowCount, _colCount)
            // lies past the range's last cell, so the first input positioned inside the range
            // becomes the minimum.
            _value = null;
            int minRow = _rowCount;
            int minCol = _colCount;
            _firstMatched = 0;
            for (int i = 0; i < _wrappers.Length; i++)
            {
                wrapper = _wrappers[i];
                // Every input is moved to the requested cell, and _next records whether that move
                // succeeded.
                if (wrapper.MoveTo(row, col))
                {
                    _next[i] = true;
                    // Positions are compared row first, then column, i.e. in row-major order; an
                    // input tied with the current minimum joins the match set.
                    int diff = wrapper.RowIndex - minRow;
                    if (diff == 0)
                    {
                        diff = wrapper.ColumnIndex - minCol;
                        if (diff == 0)
                        {
                            _match[i] = true;
                            continue;
                        }
                    }
                    if (diff > 0)
                    {
                        _match[i] = false;
                    }
                    else
                    {
                        // A smaller position restarts the match set: flags from _firstMatched up
                        // to i are cleared and i becomes the first match. Example: inputs at
                        // (2,0), (1,5), (1,5) end with _match false, true, true and _firstMatched
                        // 1.
                        _match[i] = true;
                        minRow = wrapper.RowIndex;
                        minCol = wrapper.ColumnIndex;
                        if (_firstMatched < i)
                        {
                            _match.Fill(_firstMatched, i, false);
                            _firstMatched = i;
                        }
                    }
                }
                else
                {
                    // An input whose move fails drops out, and if it was the candidate first match
                    // _firstMatched steps past it, so it reaches _wrappers.Length when every input
                    // fails.
                    _next[i] = false;
                    _match[i] = false;
                    if (_firstMatched == i)
                    {
                        _firstMatched++;
                    }
                }
            }
            return _firstMatched < _wrappers.Length;
        }

        public override bool MoveToSequence(int dataIndex)
        {
            // Sequence indexes are row-major: with 4 columns, index 9 maps to row 2, column 1.
            return MoveTo(dataIndex / _colCount, dataIndex % _colCount);
        }

        public override bool MoveNext()
        {
            IRangeDataWrapperFormulaNode wrapper;
            // A pending _moveIndex repositions all inputs at that input's current cell through
            // MoveTo, or ends the iteration if that input has no next data; the index is reset in
            // both cases.
            if (_moveIndex > -1)
            {
                wrapper = _wrappers[_moveIndex];
                if (_next[_moveIndex])
                {
                    _moveIndex = -1;
                    return MoveTo(wrapper.RowIndex, wrapper.ColumnIndex);
                }
                _moveIndex = -1;
                return false;
            }
            _value = null;
            int minRow = _rowCount;
            int minCol = _colCount;
            _firstMatched = 0;
            for (int i = 0; i < _wrappers.Length; i++)
            {
                wrapper = _wrappers[i];
                // Only inputs that sat on the previous minimum are advanced; the others are
                // already ahead and keep their position, and inputs with _next false are skipped.
                if (_match[i])
                {
                    if (!wrapper.MoveNext())
                    {
                        _next[i] = false;
                        _match[i] = false;
                        if (_firstMatched == i)
                        {
                            _firstMatched++;
                        }
                        continue;
                    }
                }
                else if (!_next[i])
                {
                    _match[i] = false;
                    if (_firstMatched == i)
                    {
                        _firstMatched++;
                    }
                    continue;
                }
                // The same row-major minimum selection as in MoveTo picks the new match set.
                int diff = wrapper.RowIndex - minRow;
                if (diff == 0)
                {
                    diff = wrapper.ColumnIndex - minCol;
                    if (diff == 0)
                    {
                        _match[i] = true;
                        continue;
                    }
                }
                if (diff > 0)
                {
                    _match[i] = false;
                }
                else
                {
                    _match[i] = true;
                    minRow = wrapper.RowIndex;
                    minCol = wrapper.ColumnIndex;
                    if (_firstMatched < i)
                    {
                        _match.Fill(_firstMatched, i, false);
                        _firstMatched = i;
                    }
                }
            }
            return _firstMatched < _wrappers.Length;
        }

        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            // Cuts every input at the same row and joins the slices, with the same algorithm and
            // relInfo, into a one-dimensional combined wrapper.
            IRangeDataWrapperFormulaNode[] rows = new IRangeDataWrapperFormulaNode[_wrappers.Length];
            for (int i = 0; i < _wrappers.Length; i++)
            {
                rows[i] = _wrappers[i].GetSingleRow(row);
            }
            return new RangeDataWrapperCombinedMultiSame1D(RefMode, BaseType, rows, _algorithm, _relInfo);
        }

        /// <summary>
        /// The caller's refMode and baseType, not this instance's, describe the resulting slice.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            IRangeDataWrapperFormulaNode[] rows = new IRangeDataWrapperFormulaNode[_wrappers.Length];
            for (int i = 0; i < _wrappers.Length; i++)
            {
                rows[i] = _wrappers[i].GetSingleRow(row, colOffset, colCount);
            }
            return new RangeDataWrapperCombinedMultiSame1D(refMode, baseType, rows, _algorithm, _relInfo);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            IRangeDataWrapperFormulaNode[] columns = new IRangeDataWrapperFormulaNode[_wrappers.Length];
            for (int i = 0; i < _wrappers.Length; i++)
            {
                columns[i] = _wrappers[i].GetSingleColumn(column);
            }
            return new RangeDataWrapperCombinedMultiSame1D(RefMode, BaseType, columns, _algorithm, _relInfo);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
        {
            IRangeDataWrapperFormulaNode[] columns = new IRangeDataWrapperFormulaNode[_wrappers.Length];
            for (int i = 0; i < _wrappers.Length; i++)
            {
                columns[i] = _wrappers[i].GetSingleColumn(column, rowOffset, rowCount);
            }
            return new RangeDataWrapperCombinedMultiSame1D(refMode, baseType, columns, _algorithm, _relInfo);
        }

        public override IRangeDataWrapperFormulaNode GetCachedWrapper(FormulaCalcRelInfo relInfo)
        {
            // Bounds are computed on first use; a combined range with nothing to enumerate is then
            // returned without a cache.
            if ((_options & MASK_EDGEINITED) == 0)
            {
                InitEdge();
                if (_maxEnumerableRow < 0)
                {
                    return this;
                }
            }
            // Otherwise this wrapper is paired with a two-dimensional value cache seeded with
            // _defaultValue.
            return new RangeDataWrapperCombinedWithCache(this, new WrapperValueCache2D(this, _defaultValue), relInfo);
        }

        public override bool SingleRow
        {
            get { return false; }
        }

        public override bool SingleColumn
        {
            get { return false; }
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
            // Counts every cell, enumerable or not; a 3x4 range gives 12.
            get { return _rowCount * _colCount; }
        }

        public override bool EnumerableEdgeInited
        {
            get { return (_options & MASK_EDGEINITED) != 0; }
        }

        public override int MinEnumerableRowIndex
        {
            get
            {
                // Each bound getter computes all four bounds on its first call.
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
                return _minEnumerableCol;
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
                return _maxEnumerableCol;
            }
        }

        private void InitEdge()
        {
            // The flag is set before the inputs are read, and later bound reads use the stored
            // values.
            _options |= MASK_EDGEINITED;
            IRangeDataWrapperFormulaNode wrapper = _wrappers[0];
            _minEnumerableRow = wrapper.MinEnumerableRowIndex;
            _minEnumerableCol = wrapper.MinEnumerableColumnIndex;
            _maxEnumerableRow = wrapper.MaxEnumerableRowIndex;
            _maxEnumerableCol = wrapper.MaxEnumerableColumnIndex;
            for (int i = 1; i < _wrappers.Length; i++)
            {
                wrapper = _wrappers[i];
                // A negative minimum means no input with data has been seen yet, so the next
                // input's value is taken as is; otherwise only a non-negative, smaller value
                // lowers it.
                if (_minEnumerableRow < 0)
                {
                    _minEnumerableRow = wrapper.MinEnumerableRowIndex;
                }
                else
                {
                    int minRow = wrapper.MinEnumerableRowIndex;
                    if (minRow > -1 && minRow < _minEnumerableRow)
                    {
                        _minEnumerableRow = minRow;
                    }
                }
                if (_minEnumerableCol < 0)
                {
                    _minEnumerableCol = wrapper.MinEnumerableColumnIndex;
                }
                else
                {
                    int minCol = wrapper.MinEnumerableColumnIndex;
                    if (minCol > -1 && minCol < _minEnumerableCol)
                    {
                        _minEnumerableCol = minCol;
                    }
                }
                // Math.Max means an input reporting -1 never lowers a maximum. Example: inputs
                // with bounds -1..-1 and rows 2..5, cols 1..3 yield rows 2..5, cols 1..3.
                _maxEnumerableRow = System.Math.Max(_maxEnumerableRow, wrapper.MaxEnumerableRowIndex);
                _maxEnumerableCol = System.Math.Max(_maxEnumerableCol, wrapper.MaxEnumerableColumnIndex);
            }
        }
    }
}
