/*
 * Re-expresses a range wrapper so that its reported default is the null node. Positions the inner
 * wrapper leaves out are emitted explicitly with the inner default value, and inner items whose
 * single value is null are skipped. ToDefaultNull picks the form: the inner wrapper itself when
 * its default already reduces to null, an Empty1D or Empty2D wrapper that yields the default
 * everywhere when there are no inner items, a Confirmed wrapper when the default is known to be
 * non-null, and a Check wrapper that resolves the default lazily otherwise. The wrapping variants
 * walk the inner wrapper in step with their own row-major position, sharing the MASK_END bit (and,
 * for Check, MASK_CHECKED) in _options. ResetIterator must run before MoveNext, since it sets the
 * position to -1 and primes the inner wrapper with its first MoveNext.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    internal abstract class RangeDataWrapperDefaultNull : RangeDataWrapperWrapper
    {
        #region flag masks
        /// <summary>
        /// Bit 7 of _options, read and written only through IsIdle in this class and its wrapping
        /// variants.
        /// </summary>
        protected const int MASK_IDLE       = 0b_10000000;
        /// <summary>
        /// Bit 8: set once the inner wrapper has no further items, after which every remaining
        /// position reports the default without touching the inner wrapper; ResetIterator clears it
        /// when the inner wrapper yields a first item.
        /// </summary>
        protected const int MASK_END        = 0b_100000000;

        /// <summary>
        /// Highest bit used at this level; it has the same value as MASK_END.
        /// </summary>
        protected const int MASK_LASTDEFINED3 = 0b_100000000;
        #endregion

        /// <summary>
        /// Context for every GetSingleValue call that reduces an inner value to one value; copies
        /// made through the second constructor reuse the one held by their source.
        /// </summary>
        protected readonly FormulaCalcRelInfo _relInfo;
        /// <summary>
        /// Single value of the inner item at the current position, written whenever the inner
        /// wrapper is found on this position; it decides whether the position is skipped as null,
        /// and the Confirmed variants return it from Current.
        /// </summary>
        protected IFormulaCalcNode _value;

        #region factory method
        /// <summary>
        /// Chooses the lightest wrapper that gives wrapper's data a null default.
        /// DefaultValueWithoutRecursion is tried first, and DefaultValue is only evaluated when the
        /// default will surely be used: when the range has no items or its first item is not at
        /// (0,0). Example: the first inner item is at row 0, column 2 and the cheap probe returned
        /// null, so DefaultValue is reduced; a non-null result gives a Confirmed wrapper, a null
        /// one returns wrapper unchanged.
        /// </summary>
        internal static IRangeDataWrapperFormulaNode ToDefaultNull(IRangeDataWrapperFormulaNode wrapper, FormulaCalcRelInfo relInfo)
        {
            // A null reference here means the probe gave no answer, not that the default is null;
            // the later branches tell these apart.
            IFormulaCalcNode dvWrapper = wrapper.DefaultValueWithoutRecursion;
            if (dvWrapper != null)
            {
                // A default that is, or reduces to, the null node already matches the required
                // semantics, so the inner wrapper is returned as it is.
                if (dvWrapper.IsNullNode)
                    return wrapper;
                dvWrapper = dvWrapper.GetSingleValue(relInfo);
                if (dvWrapper.IsNullNode)
                    return wrapper;
            }

            // Resetting and taking one step tells whether the inner wrapper has any item at all
            // and exposes the first item's row and column for the gap test below.
            wrapper.ResetIterator();
            if (!wrapper.MoveNext())
            {
                // No items: every position would be the default, so it must be resolved here even
                // though the cheap probe failed.
                if (dvWrapper == null)
                {
                    dvWrapper = wrapper.DefaultValue.GetSingleValue(relInfo);
                    if (dvWrapper.IsNullNode)
                        return wrapper;
                }

                // An Empty wrapper replaces the inner wrapper completely, keeping its RefMode,
                // BaseType and variable-item flag; a single row is stored horizontally with
                // ColumnCount positions.
                if (wrapper.SingleRow)
                    return new RangeDataWrapperDefaultNullEmpty1D(dvWrapper, wrapper.RefMode, wrapper.BaseType,
                          wrapper.ColumnCount, false, wrapper.ContainsVariableItem);
                // A single column is stored vertically, so the vertical flag is true and the count
                // is RowCount.
                if (wrapper.SingleColumn)
                    return new RangeDataWrapperDefaultNullEmpty1D(dvWrapper, wrapper.RefMode, wrapper.BaseType,
                          wrapper.RowCount, true, wrapper.ContainsVariableItem);
                // Other shapes keep both counts, e.g. a 3 x 4 range gives 12 positions that all
                // hold the default.
                return new RangeDataWrapperDefaultNullEmpty2D(dvWrapper, wrapper.RefMode, wrapper.BaseType,
                      wrapper.RowCount, wrapper.ColumnCount, wrapper.ContainsVariableItem);
            }
            // A first item after (0,0) means the range starts with a gap that needs the default,
            // so it is resolved now; a null result leaves the inner wrapper unwrapped.
            if (dvWrapper == null && (wrapper.RowIndex > 0 || wrapper.ColumnIndex > 0))
            {
                dvWrapper = wrapper.DefaultValue.GetSingleValue(relInfo);
                if (dvWrapper.IsNullNode)
                    return wrapper;
            }
            if (dvWrapper != null)
            {// default value is not null, no need to check
                // Both tests use the inner wrapper's flags, so a 1 x 1 range takes the 1D form.
                if (wrapper.SingleRow || wrapper.SingleColumn)
                    return new RangeDataWrapperDefaultNullConfirmed1D(wrapper, relInfo, dvWrapper);
                return new RangeDataWrapperDefaultNullConfirmed2D(wrapper, relInfo, dvWrapper);
            }
            else
            {
                // Default still unknown: the Check forms start with a null default and resolve it
                // on the first gap or when the inner items run out.
                if (wrapper.SingleRow || wrapper.SingleColumn)
                    return new RangeDataWrapperDefaultNullCheck1D(wrapper, relInfo, null);
                return new RangeDataWrapperDefaultNullCheck2D(wrapper, relInfo, null);
            }
        }
        #endregion
        #region constructor
        /// <summary>
        /// Constructor for a new wrapper around an inner wrapper; positions and option bits beyond
        /// those of the base are set by the variant constructors and ResetIterator.
        /// </summary>
        protected RangeDataWrapperDefaultNull(IRangeDataWrapperFormulaNode wrapper, FormulaCalcRelInfo relInfo)
            : base(wrapper)
        {
            _relInfo = relInfo;
        }
        /// <summary>
        /// Copy constructor used through GetInstance: takes the given option bits and source's
        /// relInfo while wrapping a different inner wrapper.
        /// </summary>
        protected RangeDataWrapperDefaultNull(RangeDataWrapperDefaultNull source, int options,
            IRangeDataWrapperFormulaNode wrapper) : base(wrapper, options)
        {
            _relInfo = source._relInfo;
        }
        #endregion
        #region iterator method
        /// <summary>
        /// IsIdle lives in the MASK_IDLE bit of _options and is changed through SetFlag.
        /// </summary>
        public override bool IsIdle
        {
            get { return (_options & MASK_IDLE) != 0; }
            set { SetFlag(MASK_IDLE, value); }
        }
        #endregion
        /// <summary>
        /// Reports the null node as default: positions this wrapper leaves out stand for null,
        /// which is why MoveNext skips inner items whose single value is null.
        /// </summary>
        public override IFormulaCalcNode DefaultValue
        {
            get { return FormulaCalcNodeNull.Instance; }
        }
        public override IFormulaCalcNode DefaultValueWithoutRecursion
        {
            get { return FormulaCalcNodeNull.Instance; }
        }
        #region array method
        /// <summary>
        /// True when the inner wrapper stands on the same position as this wrapper (or when it is
        /// used directly), so the inner wrapper can convert the data itself.
        /// </summary>
        protected abstract bool MatchForToArray { get; }
        /// <summary>
        /// True right after ResetIterator, when the inner wrapper can be restarted and converted
        /// from its beginning.
        /// </summary>
        protected abstract bool ResetForToArray { get; }
        /// <summary>
        /// Converts to a flat array of doubles. When this wrapper has just been reset or is in step
        /// with the inner wrapper, the inner wrapper does the work; otherwise the base
        /// implementation walks this wrapper. opts.ProcessDefault is set to true for the call and
        /// put back to false afterwards, so a caller that passed false gets its options back as
        /// they were.
        /// </summary>
        public override IFormulaCalcNode ToDoubleArray(double[] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
        {
            if (opts.ProcessDefault)
            {
                if (ResetForToArray)
                {
                    // ResetIterator has already stepped the inner wrapper once, so it is reset
                    // again before it converts from its start.
                    _wrapper.ResetIterator();
                    return _wrapper.ToDoubleArray(arrValue, relInfo, opts);
                }
                else if (MatchForToArray)
                {
                    return _wrapper.ToDoubleArray(arrValue, relInfo, opts);
                }
                return base.ToDoubleArray(arrValue, relInfo, opts);
            }
            else
            {
                // Set only for the delegated call; the original false value is restored below
                // before returning.
                opts.ProcessDefault = true;
                IFormulaCalcNode result;
                if (ResetForToArray)
                {
                    _wrapper.ResetIterator();
                    result = _wrapper.ToDoubleArray(arrValue, relInfo, opts);
                }
                else if (MatchForToArray)
                {
                    result = _wrapper.ToDoubleArray(arrValue, relInfo, opts);
                }
                else
                {
                    result = base.ToDoubleArray(arrValue, relInfo, opts);
                }
                opts.ProcessDefault = false;
                return result;
            }
        }

        /// <summary>
        /// Jagged-array form of the method above, with the same choice between the inner wrapper
        /// and the base walk and the same temporary ProcessDefault setting; its result is an error
        /// node.
        /// </summary>
        public override FormulaNodeError ToDoubleArray(double[][] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
        {
            if (opts.ProcessDefault)
            {
                if (ResetForToArray)
                {
                    _wrapper.ResetIterator();
                    return _wrapper.ToDoubleArray(arrValue, relInfo, opts);
                }
                else if (MatchForToArray)
                {
                    return _wrapper.ToDoubleArray(arrValue, relInfo, opts);
                }
                return base.ToDoubleArray(arrValue, relInfo, opts);
            }
            else
            {
                opts.ProcessDefault = true;
                FormulaNodeError result;
                if (ResetForToArray)
                {
                    _wrapper.ResetIterator();
                    result = _wrapper.ToDoubleArray(arrValue, relInfo, opts);
                }
                else if (MatchForToArray)
                {
                    result = _wrapper.ToDoubleArray(arrValue, relInfo, opts);
                }
                else
                {
                    result = base.ToDoubleArray(arrValue, relInfo, opts);
                }
                opts.ProcessDefault = false;
                return result;
            }
        }
        #endregion
        #region inner class 5: default null check in 1d
        /// <summary>
        /// 1D wrapper whose default is resolved lazily. _dataIndex is -1 after reset,
        /// 0..DataCount-1 while walking, or -2 once the default proved to be null, in which state
        /// every member simply delegates to the inner wrapper. The MASK_CHECKED bit records that
        /// CheckDefault has run, so the default is resolved at most once.
        /// </summary>
        class RangeDataWrapperDefaultNullCheck1D : RangeDataWrapperDefaultNull
        {
            /// <summary>
            /// Bit 9: CheckDefault has been run, whether or not it switched to delegation.
            /// </summary>
            protected new const int MASK_CHECKED = 0b_1000000000;
            /// <summary>
            /// Highest bit used by this variant; same value as MASK_CHECKED.
            /// </summary>
            protected new const int MASK_LASTDEFINED4 = 0b_1000000000;

            /// <summary>
            /// Null until CheckDefault resolves it (the factory passes null); afterwards the inner
            /// default reduced to a single value.
            /// </summary>
            private IFormulaCalcNode _defaultValue;
            /// <summary>
            /// Current position in 0..DataCount-1, -1 before the first MoveNext, or -2 for
            /// delegation.
            /// </summary>
            private int _dataIndex;

            internal RangeDataWrapperDefaultNullCheck1D(IRangeDataWrapperFormulaNode wrapper,
                FormulaCalcRelInfo relInfo, IFormulaCalcNode dvWrapper) : base(wrapper, relInfo)
            {
                _defaultValue = dvWrapper;
            }
            /// <summary>
            /// Copies the resolved default and the position from source, so the copy carries on
            /// from the same place.
            /// </summary>
            protected RangeDataWrapperDefaultNullCheck1D(RangeDataWrapperDefaultNullCheck1D source, int options,
                IRangeDataWrapperFormulaNode wrapper) : base(source, options, wrapper)
            {
                _defaultValue = source._defaultValue;
                _dataIndex = source._dataIndex;
            }
            protected override bool ResetForToArray { get { return _dataIndex == -1; } }
            /// <summary>
            /// True in delegation mode, or when the position is in range, the inner data is not
            /// exhausted and the inner wrapper is on the same index.
            /// </summary>
            protected override bool MatchForToArray
            {
                get
                {
                    return _dataIndex < -1 || _dataIndex > -1 && _dataIndex < _wrapper.DataCount
                        && (_options & MASK_END) == 0 && _dataIndex == _wrapper.DataIndex;
                }
            }

            /// <summary>
            /// Delegation mode needs no wrapper; once the default is checked a new Confirmed1D with
            /// that default is used; otherwise a Check1D copy carries over the flags, default and
            /// position.
            /// </summary>
            protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
            {
                if (_dataIndex < -1)
                    return source;
                if ((_options & MASK_CHECKED) != 0)
                    return new RangeDataWrapperDefaultNullConfirmed1D(source, _relInfo, _defaultValue);
                return new RangeDataWrapperDefaultNullCheck1D(this, _options, source);
            }
            /// <summary>
            /// A single-row range always reports row 0, its position running along the columns; in
            /// delegation mode the inner row is used.
            /// </summary>
            public override int RowIndex
            {
                get
                {
                    if (_wrapper.SingleRow)
                        return 0;
                    return _dataIndex < -1 ? _wrapper.RowIndex : _dataIndex;
                }
            }
            /// <summary>
            /// Mirrors RowIndex: a single-column range always reports column 0.
            /// </summary>
            public override int ColumnIndex
            {
                get
                {
                    if (_wrapper.SingleColumn)
                        return 0;
                    return _dataIndex < -1 ? _wrapper.ColumnIndex : _dataIndex;
                }
            }
            public override int DataIndex { get { return _dataIndex < -1 ? _wrapper.DataIndex : _dataIndex; } }
            /// <summary>
            /// Gives the inner item when the inner wrapper stands on this position and is not
            /// exhausted, and the resolved default when it is ahead (a gap) or done. Unlike
            /// Confirmed1D it returns the inner value itself, not its reduced single value.
            /// </summary>
            public override IFormulaCalcNode Current
            {
                get
                {
                    return _dataIndex < -1 || (_options & MASK_END) == 0 && _dataIndex == _wrapper.DataIndex
                        ? _wrapper.Current : _defaultValue;
                }
            }
            /// <summary>
            /// Restarts both iterators and primes the inner wrapper with one MoveNext so later
            /// calls can compare positions. The default is resolved here only when it will surely
            /// be needed: no inner item at all, or a first item after index 0. Example: inner items
            /// at 2 and 5 leave a gap at 0, so CheckDefault runs now.
            /// </summary>
            public override void ResetIterator()
            {
                _wrapper.ResetIterator();
                if (_dataIndex < -1)
                    return;
                _dataIndex = -1;
                if (_wrapper.MoveNext())
                {
                    _options &= ~MASK_END;
                    if (_wrapper.DataIndex == 0) // default value can not be null now
                        return;
                }
                else
                    _options |= MASK_END;

                if ((_options & MASK_CHECKED) == 0)
                    CheckDefault();
            }
            /// <summary>
            /// Order of steps: advance the own index; past DataCount ends the walk; after inner
            /// exhaustion every position is a default; a lagging inner wrapper is stepped; if it is
            /// ahead the position is a gap; otherwise the inner single value is read and null
            /// values are skipped through MoveWrapper. Example: DataCount 5, inner items at 0
            /// (value 7) and 3 (value 8): positions 0 to 4 are produced, with 1, 2 and 4 giving the
            /// default.
            /// </summary>
            public override bool MoveNext()
            {
                // Delegation mode: the inner wrapper's own sparse walk is used as it is.
                if (_dataIndex < -1)
                    return _wrapper.MoveNext();
                _dataIndex++;
                if (_dataIndex >= _wrapper.DataCount)
                    return false;

                // Inner data exhausted: every remaining position is a default.
                if ((_options & MASK_END) != 0)
                    return true;

                // The inner wrapper can only lag when it stood on the previous position, so one
                // step brings it to this position or beyond.
                if (_wrapper.DataIndex < _dataIndex && !_wrapper.MoveNext()) // must >= _dataCount
                {
                    _options |= MASK_END;
                    if ((_options & MASK_CHECKED) != 0)
                        return true;
                    // Exhausted before the default was known: it is resolved now, and a null
                    // default ends the walk by switching to delegation.
                    return CheckDefault();
                }
                // Inner wrapper ahead: this position is a gap. If CheckDefault switches to
                // delegation here, Current and DataIndex report the inner item instead, so
                // returning true still lands on a real item.
                if (_wrapper.DataIndex > _dataIndex)
                {
                    if ((_options & MASK_CHECKED) == 0)
                        CheckDefault();
                    return true;
                }
                // The inner wrapper is on this position; a null single value is skipped, since
                // this wrapper's default already stands for null.
                _value = _wrapper.Current.GetSingleValue(_relInfo);
                if (!_value.IsNullNode)
                    return true;
                return MoveWrapper();
            }
            /// <summary>
            /// Maps (row, col) to a sequence index, e.g. in a single-column range row 4, column 0
            /// gives 4 * 1 + 0 = 4.
            /// </summary>
            public override bool MoveTo(int row, int col)
            {
                return MoveToSequence(row * _wrapper.ColumnCount + col);
            }
            /// <summary>
            /// Jumps to dataIndex. A failed inner move (no inner item at or after it) or a later
            /// inner index both mean this position holds the default, which is resolved first if
            /// needed. An inner item with a null single value makes the search carry on through
            /// MoveWrapper, so the final position can lie past dataIndex.
            /// </summary>
            public override bool MoveToSequence(int dataIndex)
            {
                if (_dataIndex < -1)
                    return _wrapper.MoveToSequence(dataIndex);
                _dataIndex = dataIndex;
                if (!_wrapper.MoveToSequence(dataIndex))
                {
                    _options |= MASK_END;
                    if ((_options & MASK_CHECKED) != 0)
                        return true;
                    return CheckDefault();
                }
                else if (_wrapper.DataIndex > dataIndex)
                {
                    if ((_options & MASK_CHECKED) != 0)
                        return true;
                    return CheckDefault();
                }
                _value = _wrapper.Current.GetSingleValue(_relInfo);
                if (!_value.IsNullNode)
                    return true;
                return MoveWrapper();
            }
            /// <summary>
            /// Marks the default as checked and resolves it if unknown. A null default switches to
            /// delegation (-2) and returns false; any other outcome returns true. Callers that
            /// ignore the result rely on Current and DataIndex delegating after the switch.
            /// </summary>
            bool CheckDefault()
            {
                _options |= MASK_CHECKED;
                if (_defaultValue == null)
                {
                    _defaultValue = _wrapper.DefaultValue.GetSingleValue(_relInfo);
                    if (_defaultValue.IsNullNode)
                    {
                        _dataIndex = -2;
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Skips forward from a position whose inner value was null: each pass steps the own
            /// index and the inner wrapper together, stopping at a gap, at inner exhaustion, at the
            /// end of the range or at a non-null value. It is entered only while both stand on the
            /// same index, which is why the inner wrapper is stepped without a position test.
            /// </summary>
            private bool MoveWrapper()
            {
                while (true)
                {
                    _dataIndex++;
                    if (_dataIndex >= _wrapper.DataCount)
                        return false;
                    if (!_wrapper.MoveNext()) // must >= _dataCount
                    {
                        _options |= MASK_END;
                        if ((_options & MASK_CHECKED) != 0)
                            return true;
                        return CheckDefault();
                    }
                    if (_wrapper.DataIndex > _dataIndex)
                    {
                        if ((_options & MASK_CHECKED) == 0)
                            CheckDefault();
                        return true;
                    }
                    _value = _wrapper.Current.GetSingleValue(_relInfo);
                    if (!_value.IsNullNode)
                        return true;
                }
            }
        }
        #endregion
        #region inner class 6: default null check in 2d
        /// <summary>
        /// Row-and-column form of Check1D: (_rowIndex, _colIndex) walk the range row by row,
        /// _rowIndex -1 means just reset and -2 means delegation after the default proved null.
        /// </summary>
        class RangeDataWrapperDefaultNullCheck2D : RangeDataWrapperDefaultNull
        {
            /// <summary>
            /// Bit 9: CheckDefault has been run, whether or not it switched to delegation.
            /// </summary>
            protected new const int MASK_CHECKED = 0b_1000000000;
            protected new const int MASK_LASTDEFINED4 = 0b_1000000000;

            /// <summary>
            /// Null until CheckDefault resolves it; afterwards the inner default reduced to a
            /// single value.
            /// </summary>
            private IFormulaCalcNode _defaultValue;
            /// <summary>
            /// -1 before the first MoveNext, -2 for delegation, otherwise the current row.
            /// </summary>
            private int _rowIndex;
            private int _colIndex;

            internal RangeDataWrapperDefaultNullCheck2D(IRangeDataWrapperFormulaNode wrapper,
                FormulaCalcRelInfo relInfo, IFormulaCalcNode dvWrapper) : base(wrapper, relInfo)
            {
                _defaultValue = dvWrapper;
            }
            protected RangeDataWrapperDefaultNullCheck2D(RangeDataWrapperDefaultNullCheck2D source, int options,
                IRangeDataWrapperFormulaNode wrapper) : base(source, options, wrapper)
            {
                _defaultValue = source._defaultValue;
                _rowIndex = source._rowIndex;
                _colIndex = source._colIndex;
            }
            protected override bool ResetForToArray { get { return _rowIndex == -1; } }
            /// <summary>
            /// True in delegation mode, or when the row is in range, the inner data is not
            /// exhausted and the inner wrapper is on the same row and column.
            /// </summary>
            protected override bool MatchForToArray
            {
                get
                {
                    return _rowIndex < -1 || _rowIndex > -1 && _rowIndex < _wrapper.RowCount
                        && (_options & MASK_END) == 0 && _rowIndex == _wrapper.RowIndex && _colIndex == _wrapper.ColumnIndex;
                }
            }
            /// <summary>
            /// Same choice as in Check1D: no wrapper in delegation mode, a new Confirmed2D once the
            /// default is checked, otherwise a Check2D copy with the same flags and position.
            /// </summary>
            protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
            {
                if (_rowIndex < -1)
                    return source;
                if ((_options & MASK_CHECKED) != 0)
                    return new RangeDataWrapperDefaultNullConfirmed2D(source, _relInfo, _defaultValue);
                return new RangeDataWrapperDefaultNullCheck2D(this, _options, source);
            }
            public override int RowIndex { get { return _rowIndex < -1 ? _wrapper.RowIndex : _rowIndex; } }
            public override int ColumnIndex { get { return _rowIndex < -1 ? _wrapper.ColumnIndex : _colIndex; } }
            /// <summary>
            /// Row-major index, e.g. with 4 columns, (2, 1) gives 2 * 4 + 1 = 9.
            /// </summary>
            public override int DataIndex
            { get { return _rowIndex < -1 ? _wrapper.DataIndex : _rowIndex * _wrapper.ColumnCount + _colIndex; } }

            /// <summary>
            /// The inner item when the inner wrapper is on exactly this row and column and not
            /// exhausted; the resolved default for a gap or after the inner data ends.
            /// </summary>
            public override IFormulaCalcNode Current
            {
                get
                {
                    return _rowIndex < -1 || (_options & MASK_END) == 0 && _rowIndex == _wrapper.RowIndex
                        && _colIndex == _wrapper.ColumnIndex
                        ? _wrapper.Current : _defaultValue;
                }
            }
            /// <summary>
            /// Same priming and lazy default check as Check1D.ResetIterator, with a gap meaning a
            /// first inner item not at (0,0).
            /// </summary>
            public override void ResetIterator()
            {
                _wrapper.ResetIterator();
                if (_rowIndex < -1)
                    return;
                _rowIndex = -1;
                // Starting on the last column makes the first MoveNext wrap to (0,0): with 3
                // columns, column 2 + 1 = 3 wraps, row -1 becomes 0 and column 0.
                _colIndex = _wrapper.ColumnCount - 1;
                if (_wrapper.MoveNext())
                {
                    _options &= ~MASK_END;
                    if (_wrapper.RowIndex == 0 && _wrapper.ColumnIndex == 0)
                        return;
                }
                else
                    _options |= MASK_END;

                if ((_options & MASK_CHECKED) == 0)
                    CheckDefault();
            }
            /// <summary>
            /// Row-major form of Check1D.MoveNext: advance the cell, wrap to the next row at the
            /// end of a row, then compare with the inner wrapper's row and column to decide between
            /// default, inner value or skipping a null value.
            /// </summary>
            public override bool MoveNext()
            {
                if (_rowIndex < -1)
                    return _wrapper.MoveNext();
                _colIndex++;
                if (_colIndex >= _wrapper.ColumnCount)
                {
                    _rowIndex++;
                    if (_rowIndex >= _wrapper.RowCount)
                        return false;
                    _colIndex = 0; // must <= cols of wrapper
                }
                if ((_options & MASK_END) != 0)
                    return true;

                // Inner wrapper behind in row-major order; as in 1D this only happens when it
                // stood on the previous cell, so one step suffices.
                if (_wrapper.RowIndex < _rowIndex || _wrapper.RowIndex == _rowIndex && _wrapper.ColumnIndex < _colIndex)
                {
                    if (!_wrapper.MoveNext())
                    {
                        _options |= MASK_END;
                        if ((_options & MASK_CHECKED) != 0)
                            return true;
                        return CheckDefault();
                    }
                }
                // Inner wrapper on a later row, or later in this row: this cell is a gap.
                if (_wrapper.ColumnIndex > _colIndex || _wrapper.RowIndex > _rowIndex)
                {
                    if ((_options & MASK_CHECKED) == 0)
                        CheckDefault();
                    return true;
                }
                // Inner wrapper on this cell; a null single value is skipped.
                _value = _wrapper.Current.GetSingleValue(_relInfo);
                if (!_value.IsNullNode)
                    return true;
                return MoveWrapper();
            }
            /// <summary>
            /// Splits a sequence index by ColumnCount: index 7 with 3 columns is row 2, column 1.
            /// </summary>
            public override bool MoveToSequence(int dataIndex)
            { return MoveTo(dataIndex / _wrapper.ColumnCount, dataIndex % _wrapper.ColumnCount); }
            /// <summary>
            /// Jumps to (row, col) with the same outcomes as Check1D.MoveToSequence: default for a
            /// failed inner move or a later inner cell, the inner value if not null, otherwise
            /// forward through MoveWrapper.
            /// </summary>
            public override bool MoveTo(int row, int col)
            {
                if (_rowIndex < -1)
                    return _wrapper.MoveTo(row, col);
                _rowIndex = row;
                _colIndex = col;
                if (!_wrapper.MoveTo(row, col))
                {
                    _options |= MASK_END;
                    if ((_options & MASK_CHECKED) != 0)
                        return true;
                    return CheckDefault();
                }
                else if (_wrapper.ColumnIndex > col || _wrapper.RowIndex > row)
                {
                    if ((_options & MASK_CHECKED) != 0)
                        return true;
                    return CheckDefault();
                }
                _value = _wrapper.Current.GetSingleValue(_relInfo);
                if (!_value.IsNullNode)
                    return true;
                return MoveWrapper();
            }
            /// <summary>
            /// Same as Check1D.CheckDefault, except that delegation is marked by setting the row to
            /// -2.
            /// </summary>
            bool CheckDefault()
            {
                _options |= MASK_CHECKED;
                if (_defaultValue == null)
                {
                    _defaultValue = _wrapper.DefaultValue.GetSingleValue(_relInfo);
                    if (_defaultValue.IsNullNode)
                    {
                        _rowIndex = -2;
                        return false;
                    }
                }
                return true;
            }
            /// <summary>
            /// Row-major form of Check1D.MoveWrapper, entered only while the inner wrapper is on
            /// this cell.
            /// </summary>
            private bool MoveWrapper()
            {
                while (true)
                {
                    _colIndex++;
                    if (_colIndex >= _wrapper.ColumnCount)
                    {
                        _rowIndex++;
                        if (_rowIndex >= _wrapper.RowCount)
                            return false;
                        _colIndex = 0; // must <= internal col
                    }
                    if (!_wrapper.MoveNext())
                    {
                        _options |= MASK_END;
                        if ((_options & MASK_CHECKED) != 0)
                            return true;
                        return CheckDefault();
                    }
                    if (_wrapper.ColumnIndex > _colIndex || _wrapper.RowIndex > _rowIndex)
                    {
                        if ((_options & MASK_CHECKED) == 0)
                            CheckDefault();
                        return true;
                    }
                    _value = _wrapper.Current.GetSingleValue(_relInfo);
                    if (!_value.IsNullNode)
                        return true;
                }
            }
        }
        #endregion
        #region inner class 7: to default null confirmed in 1d
        /// <summary>
        /// 1D walk used when the default is known to be non-null, so it has no delegation mode and
        /// no CheckDefault: gaps and positions after the inner data report _defaultValue, and inner
        /// items whose single value is null are skipped.
        /// </summary>
        class RangeDataWrapperDefaultNullConfirmed1D : RangeDataWrapperDefaultNull
        {
            private readonly IFormulaCalcNode _defaultValue;
            /// <summary>
            /// -1 before the first MoveNext, then the current position.
            /// </summary>
            private int _dataIndex;
            internal RangeDataWrapperDefaultNullConfirmed1D(IRangeDataWrapperFormulaNode wrapper,
                FormulaCalcRelInfo relInfo, IFormulaCalcNode dvWrapper) : base(wrapper, relInfo)
            {
                _defaultValue = dvWrapper;
            }
            internal RangeDataWrapperDefaultNullConfirmed1D(RangeDataWrapperDefaultNullConfirmed1D source, int options,
                IRangeDataWrapperFormulaNode wrapper) : base(source, options, wrapper)
            {
                _defaultValue = source._defaultValue;
                _dataIndex = source._dataIndex;
            }
            protected override bool ResetForToArray { get { return _dataIndex == -1; } }
            /// <summary>
            /// True while the position is within range, the inner data is not exhausted and the
            /// inner wrapper is on the same index.
            /// </summary>
            protected override bool MatchForToArray
            {
                get
                {
                    return _dataIndex > -1 && _dataIndex < _wrapper.ColumnCount
                        && (_options & MASK_END) == 0 && _dataIndex == _wrapper.DataIndex;
                }
            }
            /// <summary>
            /// Wraps the given inner wrapper in a copy that keeps this wrapper's default, options
            /// and position.
            /// </summary>
            protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
            {
                return new RangeDataWrapperDefaultNullConfirmed1D(this, _options, source);
            }
            /// <summary>
            /// A single-row range reports row 0 with the position along the columns; a
            /// single-column range reports column 0.
            /// </summary>
            public override int RowIndex { get { return _wrapper.SingleRow ? 0 : _dataIndex; } }
            public override int ColumnIndex { get { return _wrapper.SingleColumn ? 0 : _dataIndex; } }
            public override int DataIndex { get { return _dataIndex; } }
            /// <summary>
            /// The inner wrapper is never behind this position between calls, so DataIndex &lt;=
            /// _dataIndex means it is on it and the reduced value applies; ahead or exhausted means
            /// the default.
            /// </summary>
            public override IFormulaCalcNode Current
            {
                get
                {
                    return (_options & MASK_END) == 0 && _wrapper.DataIndex <= _dataIndex ? _value : _defaultValue;
                }
            }
            /// <summary>
            /// Restarts both iterators and primes the inner wrapper with one MoveNext; MASK_END
            /// tells whether it had any item. No default check is needed, since the default is
            /// already known.
            /// </summary>
            public override void ResetIterator()
            {
                _wrapper.ResetIterator();
                _dataIndex = -1;
                if (_wrapper.MoveNext())
                    _options &= ~MASK_END;
                else
                    _options |= MASK_END;
            }
            /// <summary>
            /// Same steps as Check1D.MoveNext without resolving a default: gaps and positions after
            /// the inner data simply return true with the default as Current.
            /// </summary>
            public override bool MoveNext()
            {
                _dataIndex++;
                if (_dataIndex >= _wrapper.DataCount)
                    return false;

                if ((_options & MASK_END) != 0)
                    return true;

                if (_wrapper.DataIndex < _dataIndex && !_wrapper.MoveNext()) // must >= _dataCount
                {
                    _options |= MASK_END;
                    return true;
                }
                if (_wrapper.DataIndex > _dataIndex)
                    return true;
                _value = _wrapper.Current.GetSingleValue(_relInfo);
                if (!_value.IsNullNode)
                    return true;
                return MoveWrapper();
            }
            /// <summary>
            /// Maps (row, col) to row * ColumnCount + col, e.g. row 0, column 6 of a single row
            /// gives 6.
            /// </summary>
            public override bool MoveTo(int row, int col)
            {
                return MoveToSequence(row * _wrapper.ColumnCount + col);
            }
            /// <summary>
            /// Jumps to dataIndex: a failed inner move or a later inner index gives the default;
            /// otherwise the inner single value is used, or the search moves on through MoveWrapper
            /// when it is null.
            /// </summary>
            public override bool MoveToSequence(int dataIndex)
            {
                _dataIndex = dataIndex;
                if (!_wrapper.MoveToSequence(dataIndex))
                {
                    _options |= MASK_END;
                    return true;
                }
                else if (_wrapper.DataIndex > dataIndex)
                {
                    return true;
                }
                _value = _wrapper.Current.GetSingleValue(_relInfo);
                if (!_value.IsNullNode)
                    return true;
                return MoveWrapper();
            }

            /// <summary>
            /// Skips forward past null inner values in step with the inner wrapper, stopping at a
            /// gap, inner exhaustion, the end of the range or a non-null value; entered only while
            /// both are on the same index.
            /// </summary>
            private bool MoveWrapper()
            {
                while (true)
                {
                    _dataIndex++;
                    if (_dataIndex >= _wrapper.DataCount)
                        return false;
                    if (!_wrapper.MoveNext()) // must >= _dataCount
                    {
                        _options |= MASK_END;
                        return true;
                    }
                    if (_wrapper.DataIndex > _dataIndex)
                        return true;
                    _value = _wrapper.Current.GetSingleValue(_relInfo);
                    if (!_value.IsNullNode)
                        return true;
                }
            }
        }
        #endregion
        #region inner class 8: to default null confirmed in 2d
        /// <summary>
        /// Row-and-column form of Confirmed1D for a known non-null default, walking the range row
        /// by row.
        /// </summary>
        class RangeDataWrapperDefaultNullConfirmed2D : RangeDataWrapperDefaultNull
        {
            private readonly IFormulaCalcNode _defaultValue;
            private int _rowIndex;
            /// <summary>
            /// Starts at the last column after ResetIterator so the first MoveNext wraps to (0,0).
            /// </summary>
            private int _colIndex;
            internal RangeDataWrapperDefaultNullConfirmed2D(IRangeDataWrapperFormulaNode wrapper,
                FormulaCalcRelInfo relInfo, IFormulaCalcNode dvWrapper) : base(wrapper, relInfo)
            {
                _defaultValue = dvWrapper;
            }
            internal RangeDataWrapperDefaultNullConfirmed2D(RangeDataWrapperDefaultNullConfirmed2D source, int options,
                IRangeDataWrapperFormulaNode wrapper) : base(source, options, wrapper)
            {
                _defaultValue = source._defaultValue;
                _rowIndex = source._rowIndex;
                _colIndex = source._colIndex;
            }
            protected override bool ResetForToArray { get { return _rowIndex == -1; } }
            protected override bool MatchForToArray
            {
                get
                {
                    return _rowIndex > -1 && _rowIndex < _wrapper.RowCount
                        && (_options & MASK_END) == 0 && _rowIndex == _wrapper.RowIndex
                        && _colIndex == _wrapper.ColumnIndex;
                }
            }
            /// <summary>
            /// Wraps the given inner wrapper in a copy with the same default, options and cell.
            /// </summary>
            protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
            {
                return new RangeDataWrapperDefaultNullConfirmed2D(this, _options, source);
            }
            public override int RowIndex { get { return _rowIndex; } }
            public override int ColumnIndex { get { return _colIndex; } }
            /// <summary>
            /// Row-major index, e.g. with 5 columns, (1, 3) gives 1 * 5 + 3 = 8.
            /// </summary>
            public override int DataIndex { get { return _rowIndex * _wrapper.ColumnCount + _colIndex; } }
            /// <summary>
            /// The inner wrapper never lags between calls, so being at or before this cell in both
            /// row and column means it is on it and the reduced value applies; otherwise the
            /// default.
            /// </summary>
            public override IFormulaCalcNode Current
            {
                get
                {
                    return (_options & MASK_END) == 0 && _wrapper.ColumnIndex <= _colIndex
                        && _wrapper.RowIndex <= _rowIndex ? _value : _defaultValue;
                }
            }
            /// <summary>
            /// Restarts both iterators; the last-column start makes the first MoveNext land on
            /// (0,0), and MASK_END records whether the inner wrapper had any item.
            /// </summary>
            public override void ResetIterator()
            {
                _wrapper.ResetIterator();
                _rowIndex = -1;
                _colIndex = _wrapper.ColumnCount - 1;
                if (_wrapper.MoveNext())
                    _options &= ~MASK_END;
                else
                    _options |= MASK_END;
            }
            /// <summary>
            /// Row-major form of Confirmed1D.MoveNext: advance the cell, wrap rows, and pick
            /// default, inner value or a skip past null values by comparing with the inner row and
            /// column.
            /// </summary>
            public override bool MoveNext()
            {
                _colIndex++;
                if (_colIndex >= _wrapper.ColumnCount)
                {
                    _rowIndex++;
                    if (_rowIndex >= _wrapper.RowCount)
                        return false;
                    _colIndex = 0; // must <= cols of wrapper
                }
                if ((_options & MASK_END) != 0)
                    return true;

                // The inner wrapper lags only when it stood on the previous cell, so one step
                // brings it to this cell or beyond.
                if (_wrapper.RowIndex < _rowIndex || _wrapper.RowIndex == _rowIndex && _wrapper.ColumnIndex < _colIndex)
                {
                    if (!_wrapper.MoveNext())
                    {
                        _options |= MASK_END;
                        return true;
                    }
                }
                if (_wrapper.ColumnIndex > _colIndex || _wrapper.RowIndex > _rowIndex)
                    return true;
                _value = _wrapper.Current.GetSingleValue(_relInfo);
                if (!_value.IsNullNode)
                    return true;
                return MoveWrapper();
            }
            /// <summary>
            /// Splits a sequence index by ColumnCount, e.g. 10 with 4 columns gives row 2, column
            /// 2.
            /// </summary>
            public override bool MoveToSequence(int dataIndex)
            { return MoveTo(dataIndex / _wrapper.ColumnCount, dataIndex % _wrapper.ColumnCount); }
            /// <summary>
            /// Jumps to (row, col): a failed inner move or a later inner cell gives the default;
            /// otherwise the inner single value, or a search forward through MoveWrapper when it is
            /// null.
            /// </summary>
            public override bool MoveTo(int row, int col)
            {
                _rowIndex = row;
                _colIndex = col;
                if (!_wrapper.MoveTo(row, col))
                {
                    _options |= MASK_END;
                    return true;
                }
                else if (_wrapper.ColumnIndex > col || _wrapper.RowIndex > row)
                {
                    return true;
                }
                _value = _wrapper.Current.GetSingleValue(_relInfo);
                if (!_value.IsNullNode)
                    return true;
                return MoveWrapper();
            }

            /// <summary>
            /// Skips forward row by row past null inner values in step with the inner wrapper;
            /// entered only while the inner wrapper is on this cell.
            /// </summary>
            private bool MoveWrapper()
            {
                while (true)
                {
                    _colIndex++;
                    if (_colIndex >= _wrapper.ColumnCount)
                    {
                        _rowIndex++;
                        if (_rowIndex >= _wrapper.RowCount)
                            return false;
                        _colIndex = 0; // must <= internal col
                    }
                    if (!_wrapper.MoveNext())
                    {
                        _options |= MASK_END;
                        return true;
                    }
                    if (_wrapper.ColumnIndex > _colIndex || _wrapper.RowIndex > _rowIndex)
                        return true;
                    _value = _wrapper.Current.GetSingleValue(_relInfo);
                    if (!_value.IsNullNode)
                        return true;
                }
            }
        }
        #endregion
        #region inner class 9: empty single wrapper
        /// <summary>
        /// Range with no inner data in which each of _dataCount positions holds the same default
        /// value; the MASK_VERTICAL bit tells whether the positions run down a column or across a
        /// row, and it drives every row/column answer.
        /// </summary>
        class RangeDataWrapperDefaultNullEmpty1D : RangeDataWrapperAbstract
        {
            #region flag masks
            /// <summary>
            /// Bit 7 of _options, backing IsIdle in this class.
            /// </summary>
            protected const int MASK_IDLE = 0b_10000000;
            /// <summary>
            /// Records the hasVar argument given to the public constructor.
            /// </summary>
            protected const int MASK_HASVAR = 0b_100000000;
            /// <summary>
            /// Set when the positions run down a single column; clear for a single row.
            /// </summary>
            protected const int MASK_VERTICAL = 0b_1000000000;

            /// <summary>
            /// Highest bit this class uses; same value as MASK_VERTICAL.
            /// </summary>
            protected new const int MASK_LASTDEFINED2 = 0b_1000000000;
            #endregion
            /// <summary>
            /// Value reported for every position.
            /// </summary>
            private readonly IFormulaCalcNode _defaultValue;
            /// <summary>
            /// Number of positions, fixed for the life of the object; slices and copies create new
            /// instances.
            /// </summary>
            private readonly int _dataCount;
            /// <summary>
            /// -1 after ResetIterator; may reach _dataCount once MoveNext has run past the end.
            /// </summary>
            private int _dataIndex;
            /// <summary>
            /// Builds the wrapper from RefMode and BaseType, then sets the orientation and
            /// variable-item bits.
            /// </summary>
            internal RangeDataWrapperDefaultNullEmpty1D(IFormulaCalcNode dvWrapper,
                RefMode refMode, FormulaNodeType baseType, int dataCount, bool vertical, bool hasVar)
                : base(refMode, baseType)
            {
                _defaultValue = dvWrapper;
                _dataCount = dataCount;
                if (vertical)
                    _options |= MASK_VERTICAL;
                if (hasVar)
                    _options |= MASK_HASVAR;
            }
            /// <summary>
            /// Used by copies and slices: the option bits, including orientation, variable-item and
            /// idle flags, come over as they are.
            /// </summary>
            private RangeDataWrapperDefaultNullEmpty1D(IFormulaCalcNode dvWrapper, int options, int dataCount)
                : base(options)
            {
                _defaultValue = dvWrapper;
                _dataCount = dataCount;
            }
            public override IRangeDataWrapperFormulaNode GetCopy() // no need to create a wrapper instance
            {
                // Every position holds the same value, so a copy needs only the default, options
                // and count; the position is not carried over.
                return new RangeDataWrapperDefaultNullEmpty1D(_defaultValue, _options, _dataCount);
            }
            public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
            {
                // relInfo is not needed, since the stored default is already a single value.
                return new RangeDataWrapperDefaultNullEmpty1D(_defaultValue, _options, _dataCount);
            }
            public override void ResetIterator()
            {
                _dataIndex = -1;
            }
            /// <summary>
            /// Example with _dataCount 3: after reset at -1, calls give 0, 1 and 2 (true), then 3
            /// (false); the guard stops the index from growing past 3 on later calls.
            /// </summary>
            public override bool MoveNext()
            {
                if (_dataIndex >= _dataCount)
                    return false;
                _dataIndex++;
                return _dataIndex != _dataCount;
            }
            /// <summary>
            /// Only the coordinate along the orientation counts: the row for a vertical range, the
            /// column for a horizontal one.
            /// </summary>
            public override bool MoveTo(int row, int col)
            {
                return MoveToSequence((_options & MASK_VERTICAL) != 0 ? row : col);
            }
            /// <summary>
            /// Any index below _dataCount is reported as present, since every position holds the
            /// default.
            /// </summary>
            public override bool MoveToSequence(int dataIndex)
            {
                _dataIndex = dataIndex;
                return dataIndex < _dataCount;
            }
            public override IFormulaCalcNode Current { get { return _defaultValue; } }
            public override IFormulaCalcNode GetValue(int row, int col) { return _defaultValue; }
            public override bool IsIdle
            {
                get { return (_options & MASK_IDLE) != 0; }
                set { SetFlag(MASK_IDLE, value); }
            }
            /// <summary>
            /// Compares value against this wrapper's default through the base helper.
            /// </summary>
            public override bool IsDefault(IFormulaCalcNode value)
            {
                return IsDefault(value, _defaultValue);
            }
            #region single method
            /// <summary>
            /// In a vertical range one row is a single cell, so a one-position wrapper with the
            /// same options is returned; a horizontal range already is a single row. The row number
            /// does not matter, as every position holds the same value.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
            {
                if ((_options & MASK_VERTICAL) != 0)
                    return new RangeDataWrapperDefaultNullEmpty1D(_defaultValue, _options, 1);
                return this;
            }
            /// <summary>
            /// A horizontal range returns itself when its full width is requested, otherwise a copy
            /// with colCount positions; the offset changes nothing, as every position is the same.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount)
            {
                if ((_options & MASK_VERTICAL) != 0)
                    return new RangeDataWrapperDefaultNullEmpty1D(_defaultValue, _options, 1);
                if (colOffset == 0 && colCount == _dataCount)
                    return this;
                return new RangeDataWrapperDefaultNullEmpty1D(_defaultValue, _options, colCount);
            }
            /// <summary>
            /// As above, but this is returned only when IsOf accepts refMode and baseType;
            /// otherwise the new wrapper receives them through Update.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount,
                RefMode refMode, FormulaNodeType baseType)
            {
                if ((_options & MASK_VERTICAL) != 0)
                    return new RangeDataWrapperDefaultNullEmpty1D(_defaultValue, _options, 1);
                if (colOffset == 0 && colCount == _dataCount && IsOf(refMode, baseType))
                    return this;
                RangeDataWrapperDefaultNullEmpty1D result = new RangeDataWrapperDefaultNullEmpty1D(_defaultValue, _options, colCount);
                result.Update(refMode, baseType);
                return result;
            }

            /// <summary>
            /// Mirrors GetSingleRow: in a horizontal range one column is a single cell; a vertical
            /// range already is a single column.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
            {
                if ((_options & MASK_VERTICAL) == 0)
                    return new RangeDataWrapperDefaultNullEmpty1D(_defaultValue, _options, 1);
                return this;
            }
            /// <summary>
            /// A vertical range returns itself when all its rows are requested, otherwise a copy
            /// with rowCount positions.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount)
            {
                if ((_options & MASK_VERTICAL) == 0)
                    return new RangeDataWrapperDefaultNullEmpty1D(_defaultValue, _options, 1);
                if (rowOffset == 0 && rowCount == _dataCount)
                    return this;
                return new RangeDataWrapperDefaultNullEmpty1D(_defaultValue, _options, rowCount);
            }
            /// <summary>
            /// As above, returning this only when IsOf accepts refMode and baseType; a new wrapper
            /// gets them through Update.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount,
                RefMode refMode, FormulaNodeType baseType)
            {
                if ((_options & MASK_VERTICAL) == 0)
                    return new RangeDataWrapperDefaultNullEmpty1D(_defaultValue, _options, 1);
                if (rowOffset == 0 && rowCount == _dataCount && IsOf(refMode, baseType))
                    return this;
                RangeDataWrapperDefaultNullEmpty1D result = new RangeDataWrapperDefaultNullEmpty1D(_defaultValue, _options, rowCount);
                result.Update(refMode, baseType);
                return result;
            }
            /// <summary>
            /// Same orientation: this or a copy resized to dataCount; opposite orientation: a copy
            /// whose MASK_VERTICAL bit is flipped by XOR. dataOffset has no effect, since every
            /// position holds the same value.
            /// </summary>
            public override IRangeDataWrapperFormulaNode To1D(int dataOffset, int dataCount, bool vertical)
            {
                if (vertical == ((_options & MASK_VERTICAL) != 0))
                {
                    if (dataOffset == 0 && dataCount == _dataCount)
                        return this;
                    return new RangeDataWrapperDefaultNullEmpty1D(_defaultValue, _options, dataCount);
                }
                return new RangeDataWrapperDefaultNullEmpty1D(_defaultValue, _options ^ MASK_VERTICAL, dataCount);
            }
            /// <summary>
            /// Same outcome as the overload above, except that a copy is made and given refMode and
            /// baseType through Update whenever IsOf does not accept them.
            /// </summary>
            public override IRangeDataWrapperFormulaNode To1D(int dataOffset, int dataCount, bool vertical,
                RefMode refMode, FormulaNodeType baseType)
            {
                if (vertical == ((_options & MASK_VERTICAL) != 0))
                {
                    if (IsOf(refMode, baseType))
                    {
                        if (dataOffset == 0 && dataCount == _dataCount)
                            return this;
                        return new RangeDataWrapperDefaultNullEmpty1D(_defaultValue, _options, dataCount);
                    }
                    else
                    {
                        RangeDataWrapperDefaultNullEmpty1D result = new RangeDataWrapperDefaultNullEmpty1D(
                            _defaultValue, _options, dataCount);
                        result.Update(refMode, baseType);
                        return result;
                    }
                }
                else
                {
                    if (IsOf(refMode, baseType))
                    {
                        return new RangeDataWrapperDefaultNullEmpty1D(_defaultValue, _options ^ MASK_VERTICAL, dataCount);
                    }
                    else
                    {
                        RangeDataWrapperDefaultNullEmpty1D result = new RangeDataWrapperDefaultNullEmpty1D(
                            _defaultValue, _options ^ MASK_VERTICAL, dataCount);
                        result.Update(refMode, baseType);
                        return result;
                    }
                }
            }
            #endregion
            /// <summary>
            /// Fills the flat array from the one default value over _dataCount positions through
            /// the base helper.
            /// </summary>
            public override IFormulaCalcNode ToDoubleArray(double[] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
            {
                return SingleToDoubleArray(arrValue, _defaultValue, relInfo, opts, _dataCount);
            }

            /// <summary>
            /// RowCount and ColumnCount follow the orientation, e.g. a vertical range of 4 becomes
            /// 4 x 1.
            /// </summary>
            public override FormulaNodeError ToDoubleArray(double[][] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
            {
                return RangeDataWrapperEmpty.SingleToDoubleArray(_defaultValue, RowCount, ColumnCount,
                    arrValue, relInfo, opts);
            }

            /// <summary>
            /// All positions hold the same value, so the first error, if any, is at index 0, and -1
            /// means none; resetIterator has no effect.
            /// </summary>
            public override int ToFirstError(FormulaCalcRelInfo relInfo, bool resetIterator)
            {
                return _defaultValue.IsErrorNode ? 0 : -1;
            }
            /// <summary>
            /// Vertical: _dataCount rows and one column; horizontal: one row and _dataCount
            /// columns.
            /// </summary>
            public override int RowCount { get { return (_options & MASK_VERTICAL) != 0 ? _dataCount : 1; } }
            public override int ColumnCount { get { return (_options & MASK_VERTICAL) != 0 ? 1 : _dataCount; } }
            public override int DataCount { get { return _dataCount; } }
            public override int RowIndex { get { return (_options & MASK_VERTICAL) != 0 ? _dataIndex : 0; } }
            public override int ColumnIndex { get { return (_options & MASK_VERTICAL) != 0 ? 0 : _dataIndex; } }
            public override int DataIndex { get { return _dataIndex; } }

            /// <summary>
            /// Fewer than two positions counts as single in every sense, whatever the orientation.
            /// </summary>
            public override bool Single { get { return _dataCount < 2; } }
            public override bool SingleRow { get { return _dataCount < 2 || (_options & MASK_VERTICAL) == 0; } }
            public override bool SingleColumn { get { return _dataCount < 2 || (_options & MASK_VERTICAL) != 0; } }

            #region special row column, always provide single wrapper
            /// <summary>
            /// The enumerable edges always span the full range, e.g. a vertical range of 5 gives
            /// rows 0 to 4, column 0 and data 0 to 4.
            /// </summary>
            public override bool EnumerableEdgeInited { get { return true; } }
            public override int MaxEnumerableRowIndex
            {
                get { return (_options & MASK_VERTICAL) != 0 ? _dataCount - 1 : 0; }
            }
            public override int MinEnumerableRowIndex { get { return 0; } }
            public override int MaxEnumerableColumnIndex
            {
                get { return (_options & MASK_VERTICAL) != 0 ? 0 : _dataCount - 1; }
            }
            public override int MinEnumerableColumnIndex { get { return 0; } }
            public override int MaxEnumerableDataIndex { get { return _dataCount - 1; } }
            public override int MinEnumerableDataIndex { get { return 0; } }
            #endregion
        }
        #endregion
        #region inner class 10: empty ranged wrapper
        /// <summary>
        /// Rectangular range with no inner data: each of _rowCount x _colCount cells holds the same
        /// default value, walked row by row.
        /// </summary>
        class RangeDataWrapperDefaultNullEmpty2D : RangeDataWrapperAbstract
        {
            #region flag masks
            /// <summary>
            /// Bit 7 of _options, backing IsIdle in this class.
            /// </summary>
            protected const int MASK_IDLE = 0b_10000000;
            /// <summary>
            /// Records the hasVar argument and is passed on when To1D builds a 1D wrapper.
            /// </summary>
            protected const int MASK_HASVAR = 0b_100000000;

            /// <summary>
            /// Highest bit this class uses; same value as MASK_HASVAR.
            /// </summary>
            protected new const int MASK_LASTDEFINED2 = 0b_100000000;
            #endregion
            private readonly IFormulaCalcNode _defaultValue;
            private readonly int _rowCount;
            private readonly int _colCount;

            /// <summary>
            /// -1 after ResetIterator; reaches _rowCount once MoveNext has run past the last row.
            /// </summary>
            private int _rowIndex;
            private int _colIndex;
            internal RangeDataWrapperDefaultNullEmpty2D(IFormulaCalcNode dvWrapper,
                RefMode refMode, FormulaNodeType baseType, int rowCount, int colCount, bool hasVar)
                : base(refMode, baseType)
            {
                _defaultValue = dvWrapper;
                _rowCount = rowCount;
                _colCount = colCount;

                if (hasVar)
                    _options |= MASK_HASVAR;
            }
            private RangeDataWrapperDefaultNullEmpty2D(IFormulaCalcNode dvWrapper, int options,
                int rowCount, int colCount) : base(options)
            {
                _defaultValue = dvWrapper;
                _rowCount = rowCount;
                _colCount = colCount;
            }
            public override IRangeDataWrapperFormulaNode GetCopy() // no need to create a wrapper instance
            {
                return new RangeDataWrapperDefaultNullEmpty2D(_defaultValue, _options, _rowCount, _colCount);
            }
            public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
            {
                return new RangeDataWrapperDefaultNullEmpty2D(_defaultValue, _options, _rowCount, _colCount);
            }
            /// <summary>
            /// Starting on the last column makes the first MoveNext wrap to (0,0).
            /// </summary>
            public override void ResetIterator()
            {
                _rowIndex = -1;
                _colIndex = _colCount - 1;
            }
            /// <summary>
            /// Example with 2 x 2: after reset at (-1, 1), calls give (0,0), (0,1), (1,0), (1,1),
            /// then (2,0) returns false; later calls stop at the guard.
            /// </summary>
            public override bool MoveNext()
            {
                if (_rowIndex >= _rowCount)
                    return false;
                _colIndex++;
                if (_colIndex >= _colCount)
                {
                    _colIndex = 0;
                    _rowIndex++;
                }
                return _rowIndex != _rowCount;
            }
            /// <summary>
            /// Any cell is accepted and reported present, since each holds the default.
            /// </summary>
            public override bool MoveTo(int row, int col)
            {
                _rowIndex = row;
                _colIndex = col;
                return true;
            }
            /// <summary>
            /// Splits the index by _colCount, e.g. 5 with 2 columns gives row 2, column 1.
            /// </summary>
            public override bool MoveToSequence(int dataIndex)
            {
                return MoveTo(dataIndex / _colCount, dataIndex % _colCount);
            }
            public override IFormulaCalcNode Current { get { return _defaultValue; } }
            public override IFormulaCalcNode GetValue(int row, int col) { return _defaultValue; }
            public override bool IsIdle
            {
                get { return (_options & MASK_IDLE) != 0; }
                set { SetFlag(MASK_IDLE, value); }
            }
            public override bool IsDefault(IFormulaCalcNode value)
            {
                return IsDefault(value, _defaultValue);
            }
            #region single method
            /// <summary>
            /// Every row holds the same values, so any row becomes a 1 x _colCount wrapper with the
            /// same options.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
            {
                return new RangeDataWrapperDefaultNullEmpty2D(_defaultValue, _options, 1, _colCount);
            }
            /// <summary>
            /// The offset is not used; only the requested column count shapes the result.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount)
            {
                return new RangeDataWrapperDefaultNullEmpty2D(_defaultValue, _options, 1, colCount);
            }
            /// <summary>
            /// As above, giving the new wrapper refMode and baseType through Update when IsOf does
            /// not accept them.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount,
                RefMode refMode, FormulaNodeType baseType)
            {
                if (IsOf(refMode, baseType))
                {
                    return new RangeDataWrapperDefaultNullEmpty2D(_defaultValue, _options, 1, colCount);
                }
                else
                {
                    RangeDataWrapperDefaultNullEmpty2D result = new RangeDataWrapperDefaultNullEmpty2D(_defaultValue, _options, 1, colCount);
                    result.Update(refMode, baseType);
                    return result;
                }
            }
            /// <summary>
            /// Every column holds the same values, so any column becomes a _rowCount x 1 wrapper
            /// with the same options.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
            {
                return new RangeDataWrapperDefaultNullEmpty2D(_defaultValue, _options, _rowCount, 1);
            }
            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount)
            {
                return new RangeDataWrapperDefaultNullEmpty2D(_defaultValue, _options, rowCount, 1);
            }
            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount,
                RefMode refMode, FormulaNodeType baseType)
            {
                if (IsOf(refMode, baseType))
                {
                    return new RangeDataWrapperDefaultNullEmpty2D(_defaultValue, _options, rowCount, 1);
                }
                else
                {
                    RangeDataWrapperDefaultNullEmpty2D result = new RangeDataWrapperDefaultNullEmpty2D(_defaultValue, _options, rowCount, 1);
                    result.Update(refMode, baseType);
                    return result;
                }
            }
            /// <summary>
            /// Builds an Empty1D through its public constructor, carrying RefMode, BaseType and the
            /// variable-item flag; other option bits such as idle are not carried. The offset has
            /// no effect.
            /// </summary>
            public override IRangeDataWrapperFormulaNode To1D(int dataOffset, int dataCount, bool vertical)
            {
                return new RangeDataWrapperDefaultNullEmpty1D(_defaultValue, this.RefMode, this.BaseType,
                    dataCount, vertical, (_options & MASK_HASVAR) != 0);
            }
            /// <summary>
            /// As above, but with the requested refMode and baseType.
            /// </summary>
            public override IRangeDataWrapperFormulaNode To1D(int dataOffset, int dataCount, bool vertical,
                RefMode refMode, FormulaNodeType baseType)
            {
                return new RangeDataWrapperDefaultNullEmpty1D(_defaultValue, refMode, baseType,
                    dataCount, vertical, (_options & MASK_HASVAR) != 0);
            }
            #endregion
            /// <summary>
            /// Fills the flat array from the one default value over _rowCount * _colCount positions
            /// through the base helper.
            /// </summary>
            public override IFormulaCalcNode ToDoubleArray(double[] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
            {
                return SingleToDoubleArray(arrValue, _defaultValue, relInfo, opts, _rowCount * _colCount);
            }

            public override FormulaNodeError ToDoubleArray(double[][] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
            {
                return RangeDataWrapperEmpty.SingleToDoubleArray(_defaultValue, _rowCount, _colCount,
                    arrValue, relInfo, opts);
            }

            /// <summary>
            /// All cells hold the same value, so the first error, if any, is at index 0, and -1
            /// means none.
            /// </summary>
            public override int ToFirstError(FormulaCalcRelInfo relInfo, bool resetIterator)
            {
                return _defaultValue.IsErrorNode ? 0 : -1;
            }
            public override int RowCount { get { return _rowCount; } }
            public override int ColumnCount { get { return _colCount; } }
            public override int DataCount { get { return _rowCount * _colCount; } }
            public override int RowIndex { get { return _rowIndex; } }
            public override int ColumnIndex { get { return _colIndex; } }
            /// <summary>
            /// Row-major index, e.g. with 3 columns, (1, 2) gives 1 * 3 + 2 = 5.
            /// </summary>
            public override int DataIndex { get { return _rowIndex * _colCount + _colIndex; } }

            /// <summary>
            /// Single only when both counts are below two; each of SingleRow and SingleColumn looks
            /// at one count.
            /// </summary>
            public override bool Single { get { return _rowCount < 2 && _colCount < 2; } }
            public override bool SingleRow { get { return _rowCount < 2; } }
            public override bool SingleColumn { get { return _colCount < 2; } }
            #region special row column, always provide single wrapper
            /// <summary>
            /// The enumerable edges always span every row and column, e.g. 3 x 4 gives rows 0 to 2,
            /// columns 0 to 3 and data 0 to 11.
            /// </summary>
            public override bool EnumerableEdgeInited { get { return true; } }
            public override int MaxEnumerableRowIndex { get { return _rowCount - 1; } }
            public override int MinEnumerableRowIndex { get { return 0; } }
            public override int MaxEnumerableColumnIndex { get { return _colCount - 1; } }
            public override int MinEnumerableColumnIndex { get { return 0; } }
            public override int MaxEnumerableDataIndex { get { return _rowCount * _colCount - 1; } }
            public override int MinEnumerableDataIndex { get { return 0; } }
            #endregion
        }
        #endregion
    }
}
