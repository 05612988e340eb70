/*
 * Merges two position-ordered iterators over ranges of the same shape into one walk, and passes
 * the pair with an ICombinedAlgorithmTwo to the base class. Bits in the shared _options word track
 * the walk. MASK_NEXT1 and MASK_NEXT2 say whether each inner wrapper still has a position.
 * MASK_MATCH1 and MASK_MATCH2 say which one sits at the combined position. MASK_1D says whether
 * positions are ordered by data index or by row and then column. Each move repositions inner
 * wrappers and then calls CheckNext, which rebuilds the match bits. Slicing, copying and
 * reordering build new instances through the copy constructor from the source's option bits.
 */
using System;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.CommonInterface;


namespace Aspose.Cells.FormulaModel
{
    class RangeDataWrapperCombinedTwoSameDim : RangeDataWrapperCombinedTwoBase
    {
        /// <summary>
        /// Set when wrapper1 is a single row or column, or forced on by the slicing methods.
        /// CheckNext then orders positions by DataIndex alone, MoveNext aligns by sequence, and
        /// GetCachedWrapper picks a one-dimensional cache.
        /// </summary>
        protected const int MASK_1D = 0x1000;

        protected const int MASK_LASTDEFINED3 = 0x1000;

        public RangeDataWrapperCombinedTwoSameDim(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode wrapper1, IRangeDataWrapperFormulaNode wrapper2, ICombinedAlgorithmTwo algorithm, FormulaCalcRelInfo relInfo)
            : base(refMode, baseType, wrapper1, wrapper2, algorithm, relInfo)
        {
            // Only wrapper1's shape is tested here; every shape property of this class also reads
            // wrapper1 alone.
            if (_wrapper1.SingleRow || _wrapper1.SingleColumn) _options |= MASK_1D;
        }

        /// <summary>
        /// Copy constructor used by GetCopy, Transpose, Reverse and the slicing methods; the caller
        /// supplies the option bits to keep and the already derived inner wrappers.
        /// </summary>
        private RangeDataWrapperCombinedTwoSameDim(RangeDataWrapperCombinedTwoSameDim source, int options, IRangeDataWrapperFormulaNode wrapper1, IRangeDataWrapperFormulaNode wrapper2)
            : base(source, options, wrapper1, wrapper2)
        {
        }

        #region IRangeDataWrapperFormulaNode 成员

        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            // Copies both inner wrappers against the new relInfo and keeps the current option bits
            // as they are; unlike Transpose and Reverse, no ResetIterator call follows.
            return new RangeDataWrapperCombinedTwoSameDim(this, _options, _wrapper1.GetCopy(relInfo), _wrapper2.GetCopy(relInfo));
        }
        public override IRangeDataWrapperFormulaNode Transpose()
        {
            // Each inner wrapper is transposed on its own, and ResetIterator is called on the new
            // instance before it is returned, so the copied option bits are not used as position
            // state.
            RangeDataWrapperCombinedTwoSameDim wrapper = new RangeDataWrapperCombinedTwoSameDim(this, _options, _wrapper1.Transpose(), _wrapper2.Transpose());
            wrapper.ResetIterator();
            return wrapper;
        }
        public override IRangeDataWrapperFormulaNode Reverse()
        {
            RangeDataWrapperCombinedTwoSameDim wrapper = new RangeDataWrapperCombinedTwoSameDim(this, _options, _wrapper1.Reverse(), _wrapper2.Reverse());
            wrapper.ResetIterator();
            return wrapper;
        }

        /// <summary>
        /// Repositions both inner wrappers at (row, col) and rebuilds the match bits. If a combined
        /// value is held in _value and the wrapper the position getters follow is already at (row,
        /// col), it returns true at once so that value is kept; otherwise _value is dropped before
        /// moving.
        /// </summary>
        public override bool MoveTo(int row, int col)
        {
            if (_value != null)
            {
                if ((_options & MASK_NEXT) != 0)
                {
                    if (row == _wrapper1.RowIndex && col == _wrapper1.ColumnIndex) return true;
                }
                else if ((_options & MASK_MATCH2) != 0)
                {
                    if (row == _wrapper2.RowIndex && col == _wrapper2.ColumnIndex) return true;
                }
                _value = null;
            }
            // Each inner result is stored as a has-position bit; CheckNext reads both bits
            // together with the inner positions.
            SetFlag(MASK_NEXT1, _wrapper1.MoveTo(row, col));
            SetFlag(MASK_NEXT2, _wrapper2.MoveTo(row, col));
            return CheckNext();
        }

        /// <summary>
        /// Same as MoveTo but by sequence index: the shortcut compares dataIndex with the followed
        /// wrapper's DataIndex.
        /// </summary>
        public override bool MoveToSequence(int dataIndex)
        {
            if (_value != null)
            {
                if ((_options & MASK_NEXT) != 0)
                {
                    if (dataIndex == _wrapper1.DataIndex) return true;
                }
                else if ((_options & MASK_MATCH2) != 0)
                {
                    if (dataIndex == _wrapper2.DataIndex) return true;
                }
                _value = null;
            }
            SetFlag(MASK_NEXT1, _wrapper1.MoveToSequence(dataIndex));
            SetFlag(MASK_NEXT2, _wrapper2.MoveToSequence(dataIndex));
            return CheckNext();
        }

        /// <summary>
        /// Decides which inner wrapper or wrappers stand at the combined position and returns
        /// whether any does. With both present, rel is wrapper1's position minus wrapper2's.
        /// Example: wrapper1 at (2,5) and wrapper2 at (3,0) give rel = -1, so only wrapper1
        /// matches; both at (3,0) give 0, so both match.
        /// </summary>
        private bool CheckNext()
        {
            if ((_options & MASK_NEXT1) != 0)
            {
                if ((_options & MASK_NEXT2) != 0)
                {
                    int rel;
                    // Under MASK_1D only DataIndex is compared; otherwise rows are compared first
                    // and columns break the tie, which is row-major order.
                    if ((_options & MASK_1D) != 0)
                    {
                        rel = _wrapper1.DataIndex - _wrapper2.DataIndex;
                    }
                    else
                    {
                        rel = _wrapper1.RowIndex - _wrapper2.RowIndex;
                        if (rel == 0)
                        {
                            rel = _wrapper1.ColumnIndex - _wrapper2.ColumnIndex;
                        }
                    }
                    // rel > 0 means wrapper2 comes first. Clearing MASK_NEXT makes the position
                    // getters follow wrapper2, and MASK_MATCH2 marks wrapper2 for the next
                    // advance.
                    if (rel > 0)
                    {
                        _options &= ~MASK_NEXT;
                        _options |= MASK_MATCH2;
                        return true;
                    }
                    else if (rel == 0)
                    {
                        _options |= MASK_MATCH1 | MASK_MATCH2;
                        return true;
                    }
                }
                // Reached when wrapper1 comes first (rel < 0) or wrapper2 has no position: only
                // wrapper1 is marked as matched.
                _options |= MASK_MATCH1;
                _options &= ~MASK_MATCH2;
                return true;
            }
            else if ((_options & MASK_NEXT2) != 0)
            {
                // Only wrapper2 still has a position, so the getters follow it.
                _options &= ~MASK_NEXT;
                _options |= MASK_MATCH2;
                return true;
            }
            else
            {
                // Neither inner wrapper has a position, so the combined walk has ended.
                _options &= ~(MASK_MATCH1 | MASK_MATCH2);
                return false;
            }
        }

        public override bool MoveNext()
        {
            // While MASK_INIT1 is set, the call clears it and aligns instead of stepping. If
            // MASK_MATCH1 is set and wrapper2 has a position, wrapper1 is moved to wrapper2's
            // position; otherwise, if wrapper1 has a position, wrapper2 is moved to wrapper1's.
            // Alignment uses DataIndex under MASK_1D and row and column otherwise. If only one
            // inner wrapper has a position, the call returns false.
            if ((_options & MASK_INIT1) != 0)
            {
                _options &= ~MASK_INIT1;
                _value = null;
                if ((_options & MASK_MATCH1) != 0)
                {
                    if ((_options & MASK_NEXT2) != 0)
                    {
                        if ((_options & MASK_1D) != 0)
                        {
                            SetFlag(MASK_NEXT1, _wrapper1.MoveToSequence(_wrapper2.DataIndex));
                        }
                        else
                        {
                            SetFlag(MASK_NEXT1, _wrapper1.MoveTo(_wrapper2.RowIndex, _wrapper2.ColumnIndex));
                        }
                        return CheckNext();
                    }
                }
                else if ((_options & MASK_NEXT1) != 0)
                {
                    if ((_options & MASK_1D) != 0)
                    {
                        SetFlag(MASK_NEXT2, _wrapper2.MoveToSequence(_wrapper1.DataIndex));
                    }
                    else
                    {
                        SetFlag(MASK_NEXT2, _wrapper2.MoveTo(_wrapper1.RowIndex, _wrapper1.ColumnIndex));
                    }
                    return CheckNext();
                }
                return false;
            }
            else
            {
                // Normal step: every wrapper marked as matched is advanced once and loses its
                // has-position bit when exhausted. CheckNext then selects the next combined
                // position from what remains.
                _value = null;
                if ((_options & MASK_MATCH1) != 0)
                {
                    if (!_wrapper1.MoveNext())
                    {
                        _options &= ~MASK_NEXT1;
                    }
                    if ((_options & MASK_MATCH2) != 0)
                    {
                        if (!_wrapper2.MoveNext())
                        {
                            _options &= ~MASK_NEXT2;
                        }
                    }
                    return CheckNext();
                }
                else if ((_options & MASK_MATCH2) != 0)
                {
                    if (!_wrapper2.MoveNext())
                    {
                        _options &= ~MASK_NEXT2;
                    }
                    return CheckNext();
                }
                else return false;
            }
        }
        /// <summary>
        /// Already a single row returns itself. A single column reduces the row to its one cell,
        /// wrapped as a RangeDataWrapperSingle. Otherwise the pair of row slices is combined with
        /// MASK_1D forced on, because a row is one-dimensional; _defaultValue is cleared and the
        /// iterator is reset.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            if (_wrapper1.SingleRow)
            {
                return this;
            }
            else if (_wrapper1.SingleColumn)
            {
                return new RangeDataWrapperSingle(GetValue(row, 0), RefMode, BaseType, ContainsVariableItem);
            }
            else
            {
                RangeDataWrapperCombinedTwoSameDim wrapper = new RangeDataWrapperCombinedTwoSameDim(this, _options | MASK_1D, _wrapper1.GetSingleRow(row), _wrapper2.GetSingleRow(row));
                wrapper._defaultValue = null;
                wrapper.ResetIterator();
                return wrapper;
            }
        }

        /// <summary>
        /// A single column gives the one cell as a RangeDataWrapperSingle. This instance is
        /// returned only when it is already a single row covering every column (colOffset 0,
        /// colCount equal to ColumnCount) and IsOf accepts the requested mode and type; otherwise
        /// sliced inner wrappers get the requested mode and type through Update.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            if (_wrapper1.SingleColumn)
            {
                return new RangeDataWrapperSingle(GetValue(row, 0), refMode, baseType, ContainsVariableItem);
            }
            else if (_wrapper1.SingleRow && colOffset == 0 && colCount == _wrapper1.ColumnCount && IsOf(refMode, baseType))
            {
                return this;
            }
            else
            {
                RangeDataWrapperCombinedTwoSameDim wrapper = new RangeDataWrapperCombinedTwoSameDim(this, _options | MASK_1D, _wrapper1.GetSingleRow(row, colOffset, colCount), _wrapper2.GetSingleRow(row, colOffset, colCount));
                wrapper.Update(refMode, baseType);
                wrapper._defaultValue = null;
                wrapper.ResetIterator();
                return wrapper;
            }
        }

        /// <summary>
        /// Mirror of GetSingleRow(int): itself when already a single column, the one cell when a
        /// single row, otherwise a one-dimensional pair of column slices.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            if (_wrapper1.SingleColumn)
            {
                return this;
            }
            else if (_wrapper1.SingleRow)
            {
                return new RangeDataWrapperSingle(GetValue(0, column), RefMode, BaseType, ContainsVariableItem);
            }
            else
            {
                RangeDataWrapperCombinedTwoSameDim wrapper = new RangeDataWrapperCombinedTwoSameDim(this, _options | MASK_1D, _wrapper1.GetSingleColumn(column), _wrapper2.GetSingleColumn(column));
                wrapper._defaultValue = null;
                wrapper.ResetIterator();
                return wrapper;
            }
        }

        /// <summary>
        /// Mirror of the ranged GetSingleRow, with rows in place of columns: this instance only for
        /// a full-height single column of a matching mode and type.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
        {
            if (_wrapper1.SingleRow)
            {
                return new RangeDataWrapperSingle(GetValue(0, column), refMode, baseType, ContainsVariableItem);
            }
            else if (_wrapper1.SingleColumn && rowOffset == 0 && rowCount == _wrapper1.RowCount && IsOf(refMode, baseType))
            {
                return this;
            }
            else
            {
                RangeDataWrapperCombinedTwoSameDim wrapper = new RangeDataWrapperCombinedTwoSameDim(this, _options | MASK_1D, _wrapper1.GetSingleColumn(column, rowOffset, rowCount), _wrapper2.GetSingleColumn(column, rowOffset, rowCount));
                wrapper.Update(refMode, baseType);
                wrapper._defaultValue = null;
                wrapper.ResetIterator();
                return wrapper;
            }
        }
        /// <summary>
        /// Returns itself when neither inner wrapper has an enumerable row (both
        /// MaxEnumerableRowIndex values negative). Otherwise it wraps this instance, not a copy, in
        /// a RangeDataWrapperCombinedWithCache. The cache is 1D or 2D according to MASK_1D and
        /// starts from the current _defaultValue.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetCachedWrapper(FormulaCalcRelInfo relInfo)
        {
            if (_wrapper1.MaxEnumerableRowIndex < 0 && _wrapper2.MaxEnumerableRowIndex < 0)
            {
                return this;
            }
            IWrapperValueCache cache;
            if ((_options & MASK_1D) != 0)
            {
                cache = new WrapperValueCache1D(this, _defaultValue);
            }
            else
            {
                cache = new WrapperValueCache2D(this, _defaultValue);
            }
            return new RangeDataWrapperCombinedWithCache(this, cache, relInfo);
        }

        /// <summary>
        /// All three position getters follow wrapper1 while MASK_NEXT is set and wrapper2
        /// otherwise, matching the choice CheckNext made.
        /// </summary>
        public override int RowIndex
        {
            get { return (_options & MASK_NEXT) != 0 ? _wrapper1.RowIndex : _wrapper2.RowIndex; }
        }

        public override int ColumnIndex
        {
            get { return (_options & MASK_NEXT) != 0 ? _wrapper1.ColumnIndex : _wrapper2.ColumnIndex; }
        }

        public override int DataIndex
        {
            get { return (_options & MASK_NEXT) != 0 ? _wrapper1.DataIndex : _wrapper2.DataIndex; }
        }

        /// <summary>
        /// Shape and counts are reported from wrapper1 alone.
        /// </summary>
        public override bool SingleRow
        {
            get { return _wrapper1.SingleRow; }
        }

        public override bool SingleColumn
        {
            get { return _wrapper1.SingleColumn; }
        }

        public override int RowCount
        {
            get { return _wrapper1.RowCount; }
        }

        public override int ColumnCount
        {
            get { return _wrapper1.ColumnCount; }
        }

        public override int DataCount
        {
            get { return _wrapper1.DataCount; }
        }

        #endregion

        #region IRangeDataWrapperFormulaNode2 成员

        /// <summary>
        /// True only when both inner wrappers report it.
        /// </summary>
        public override bool EnumerableEdgeInited
        {
            get { return _wrapper1.EnumerableEdgeInited && _wrapper2.EnumerableEdgeInited; }
        }

        /// <summary>
        /// A negative value means no enumerable row. The smaller non-negative value wins, for
        /// example 5 and 3 give 3, and 5 with -1 gives 5. If wrapper1's value is negative,
        /// wrapper2's is returned as is, which may also be negative.
        /// </summary>
        public override int MinEnumerableRowIndex
        {
            get
            {
                int row1 = _wrapper1.MinEnumerableRowIndex;
                if (row1 < 0)
                {
                    return _wrapper2.MinEnumerableRowIndex;
                }
                int row2 = _wrapper2.MinEnumerableRowIndex;
                if (row2 < 0 || row2 > row1)
                {
                    return row1;
                }
                else return row2;
            }
        }

        /// <summary>
        /// Math.Max is negative only when both inner values are negative.
        /// </summary>
        public override int MaxEnumerableRowIndex
        {
            get { return Math.Max(_wrapper1.MaxEnumerableRowIndex, _wrapper2.MaxEnumerableRowIndex); }
        }

        /// <summary>
        /// Same rule as MinEnumerableRowIndex, applied to columns.
        /// </summary>
        public override int MinEnumerableColumnIndex
        {
            get
            {
                int col1 = _wrapper1.MinEnumerableColumnIndex;
                if (col1 < 0)
                {
                    return _wrapper2.MinEnumerableColumnIndex;
                }
                int col2 = _wrapper2.MinEnumerableColumnIndex;
                if (col2 < 0 || col2 > col1)
                {
                    return col1;
                }
                else return col2;
            }
        }

        public override int MaxEnumerableColumnIndex
        {
            get { return Math.Max(_wrapper1.MaxEnumerableColumnIndex, _wrapper2.MaxEnumerableColumnIndex); }
        }

        /// <summary>
        /// Same rule as MinEnumerableRowIndex, applied to data indexes.
        /// </summary>
        public override int MinEnumerableDataIndex
        {
            get
            {
                int data1 = _wrapper1.MinEnumerableDataIndex;
                if (data1 < 0)
                {
                    return _wrapper2.MinEnumerableDataIndex;
                }
                int data2 = _wrapper2.MinEnumerableDataIndex;
                if (data2 < 0 || data2 > data1)
                {
                    return data1;
                }
                else return data2;
            }
        }

        public override int MaxEnumerableDataIndex
        {
            get { return Math.Max(_wrapper1.MaxEnumerableDataIndex, _wrapper2.MaxEnumerableDataIndex); }
        }

        #endregion
    }
}
