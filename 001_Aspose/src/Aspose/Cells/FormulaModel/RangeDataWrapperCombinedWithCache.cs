/*
 * Memoizes an inner wrapper's items in an IWrapperValueCache so repeated reads and walks reuse
 * earlier results. Each item fetched from the inner wrapper is normalized before it is stored.
 * Fully shareable items are collapsed with GetSingleValue; others are deep-cloned into the Cached
 * state unless the inner wrapper is in raw value mode, and then marked with Cache(false). The
 * cache keeps its own iterator position, which the position getters report. Moves reposition the
 * inner wrapper only when the cache has no item there, and MASK_MOVETO records that the inner
 * wrapper was left behind.
 */
using Aspose.Cells.FormulaModel;
using Aspose.Cells.CommonInterface;


namespace Aspose.Cells.FormulaModel
{
    class RangeDataWrapperCombinedWithCache : RangeDataWrapperWrapper
    {
        /// <summary>
        /// Set when the last move was answered from the cache without moving the inner wrapper, so
        /// the next MoveNext must jump the inner wrapper with MoveTo rather than step it.
        /// </summary>
        protected const int MASK_MOVETO = 0x80;

        protected const int MASK_LASTDEFINED3 = 0x80;

        /// <summary>
        /// Used for shareability tests and GetSingleValue when normalizing items, and passed on to
        /// copies.
        /// </summary>
        private readonly FormulaCalcRelInfo _relInfo;

        private readonly IWrapperValueCache _cache;

        public RangeDataWrapperCombinedWithCache(IRangeDataWrapperFormulaNode wrapper, IWrapperValueCache cache, FormulaCalcRelInfo relInfo)
            : base(wrapper)
        {
            _relInfo = relInfo;
            _cache = cache;
        }

        /// <summary>
        /// sameData is not consulted; the cache is copied for the new source so it belongs to that
        /// instance.
        /// </summary>
        protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
        {
            return new RangeDataWrapperCombinedWithCache(source, _cache.GetCopy(source), _relInfo);
        }

        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            // The inner wrapper is copied first so the cache copy can be tied to that new copy.
            IRangeDataWrapperFormulaNode wrapper = _wrapper.GetCopy(_relInfo);
            return new RangeDataWrapperCombinedWithCache(wrapper, _cache.GetCopy(wrapper), _relInfo);
        }
        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            IRangeDataWrapperFormulaNode wrapper = _wrapper.GetCopy(relInfo);
            return new RangeDataWrapperCombinedWithCache(wrapper, _cache.GetCopy(wrapper), relInfo);
        }

        /// <summary>
        /// A hit returns the stored item. A miss fetches from the inner wrapper, normalizes the
        /// item and stores it under (row, column), so the next read of that cell is a hit.
        /// </summary>
        public override IFormulaCalcNode GetValue(int row, int column)
        {
            IFormulaCalcNode item = _cache.GetCache(row, column);
            if (item != null)
            {
                return item;
            }
            item = _wrapper.GetValue(row, column);
            // An item shareable in all dimensions is reduced to its single value. Any other item
            // is deep-cloned unless the inner wrapper is raw, so the stored copy does not follow
            // later changes to the inner one.
            if (item.GetShareableDimensionType(_relInfo, false) == ShareableDimensionType.All)
            {
                item = item.GetSingleValue(_relInfo);
            }
            else
            {
                if (!_wrapper.RawValueMode)
                {
                    item = item.DeepClone(FormulaCalcOutputState.Cached);
                }
                item.Cache(false);
            }
            _cache.SetCache(row, column, item);
            return item;
        }

        /// <summary>
        /// Same as GetValue, keyed by sequence index.
        /// </summary>
        public override IFormulaCalcNode GetValueBySequence(int dataIndex)
        {
            IFormulaCalcNode item = _cache.GetCache(dataIndex);
            if (item != null)
            {
                return item;
            }
            item = _wrapper.GetValueBySequence(dataIndex);
            if (item.GetShareableDimensionType(_relInfo, false) == ShareableDimensionType.All)
            {
                item = item.GetSingleValue(_relInfo);
            }
            else
            {
                if (!_wrapper.RawValueMode)
                {
                    item = item.DeepClone(FormulaCalcOutputState.Cached);
                }
                item.Cache(false);
            }
            _cache.SetCache(dataIndex, item);
            return item;
        }

        /// <summary>
        /// Both iterators restart together, so MASK_MOVETO is cleared and the next MoveNext steps
        /// the inner wrapper normally.
        /// </summary>
        public override void ResetIterator()
        {
            _cache.ResetIterator();
            _wrapper.ResetIterator();
            _options &= ~MASK_MOVETO;
        }

        public override bool MoveTo(int row, int col)
        {
            // If the cache cannot reach the position, the call returns false without touching the
            // inner wrapper.
            if (_cache.MoveTo(row, col))
            {
                // A cached item is served directly; the inner wrapper stays where it was, so
                // MASK_MOVETO is set.
                if (_cache.Current != null)
                {
                    _options |= MASK_MOVETO;
                    return true;
                }
                // The inner wrapper is moved, and its landing position is passed to the cache
                // through CacheDefaultTo. MASK_MOVETO is cleared because the inner wrapper is now
                // in step.
                if (_wrapper.MoveTo(row, col))
                {
                    _cache.CacheDefaultTo(_wrapper.RowIndex, _wrapper.ColumnIndex);
                    _options &= ~MASK_MOVETO;
                    return true;
                }
                // The inner wrapper has no position at or after the target, so the cache is told
                // through CacheDefaultToEnd and the call returns false.
                _cache.CacheDefaultToEnd();
            }
            return false;
        }

        public override bool MoveToSequence(int dataIndex)
        {
            // Same flow as MoveTo, addressed by sequence index.
            if (_cache.MoveTo(dataIndex))
            {
                if (_cache.Current != null)
                {
                    _options |= MASK_MOVETO;
                    return true;
                }
                if (_wrapper.MoveToSequence(dataIndex))
                {
                    _cache.CacheDefaultTo(_wrapper.DataIndex);
                    _options &= ~MASK_MOVETO;
                    return true;
                }
                _cache.CacheDefaultToEnd();
            }
            return false;
        }

        public override bool MoveNext()
        {
            if (_cache.MoveNext())
            {
                if (_cache.Current != null)
                {
                    _options |= MASK_MOVETO;
                    return true;
                }
                // The inner wrapper lags behind the cache, so it jumps straight to the cache
                // position instead of stepping.
                if ((_options & MASK_MOVETO) != 0)
                {
                    if (_wrapper.MoveTo(_cache.RowIndex, _cache.ColumnIndex))
                    {
                        _cache.CacheDefaultTo(_wrapper.RowIndex, _wrapper.ColumnIndex);
                        _options &= ~MASK_MOVETO;
                        return true;
                    }
                }
                else
                {
                    // The inner wrapper steps once, and its position is compared row-major with
                    // the cache's. If it is behind, it jumps with MoveTo. If it is ahead, the
                    // cache is told through CacheDefaultTo. If both are equal, it is already in
                    // step. Example: with the cache at (2,3), landing at (2,1) triggers
                    // MoveTo(2,3), and landing at (4,0) triggers CacheDefaultTo(4,0) and returns
                    // true.
                    if (_wrapper.MoveNext())
                    {
                        int rowIndex = _wrapper.RowIndex;
                        int colIndex = _wrapper.ColumnIndex;
                        if (rowIndex == _cache.RowIndex)
                        {
                            if (colIndex < _cache.ColumnIndex)
                            {
                                if (_wrapper.MoveTo(_cache.RowIndex, _cache.ColumnIndex))
                                {
                                    _cache.CacheDefaultTo(_wrapper.RowIndex, _wrapper.ColumnIndex);
                                    return true;
                                }
                            }
                            else
                            {
                                if (colIndex > _cache.ColumnIndex)
                                {
                                    _cache.CacheDefaultTo(rowIndex, colIndex);
                                }
                                return true;
                            }
                        }
                        else if (rowIndex < _cache.RowIndex)
                        {
                            if (_wrapper.MoveTo(_cache.RowIndex, _cache.ColumnIndex))
                            {
                                _cache.CacheDefaultTo(_wrapper.RowIndex, _wrapper.ColumnIndex);
                                return true;
                            }
                        }
                        else
                        {
                            _cache.CacheDefaultTo(rowIndex, colIndex);
                            return true;
                        }
                    }
                }
                // Reached whenever the inner wrapper runs out; the cache is told through
                // CacheDefaultToEnd and the call returns false.
                _cache.CacheDefaultToEnd();
            }
            return false;
        }

        public override IFormulaCalcNode Current
        {
            get
            {
                // No cached item at this position: the inner Current is normalized the same way as
                // in GetValue and stored with SetCurrent, so the next read is served from the
                // cache.
                if (_cache.Current == null)
                {
                    IFormulaCalcNode value = _wrapper.Current;
                    if (value.GetShareableDimensionType(_relInfo, false) == ShareableDimensionType.All)
                    {
                        value = value.GetSingleValue(_relInfo);
                    }
                    else
                    {
                        if (!_wrapper.RawValueMode)
                        {
                            value = value.DeepClone(FormulaCalcOutputState.Cached);
                        }
                        value.Cache(false);
                    }
                    _cache.SetCurrent(value);
                }
                return _cache.Current;
            }
        }

        /// <summary>
        /// Positions come from the cache iterator, which can be ahead of the inner wrapper while
        /// MASK_MOVETO is set.
        /// </summary>
        public override int RowIndex
        {
            get { return _cache.RowIndex; }
        }

        public override int ColumnIndex
        {
            get { return _cache.ColumnIndex; }
        }

        public override int DataIndex
        {
            get { return _cache.DataIndex; }
        }

        /// <summary>
        /// Itself when already a single row. A single column gives the one cell as a
        /// RangeDataWrapperSingle. Otherwise both the inner wrapper and the cache are sliced to the
        /// row.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            if (_wrapper.SingleRow)
            {
                return this;
            }
            else if (_wrapper.SingleColumn)
            {
                return new RangeDataWrapperSingle(GetValue(row, 0), RefMode, BaseType, ContainsVariableItem);
            }
            else return new RangeDataWrapperCombinedWithCache(_wrapper.GetSingleRow(row), _cache.GetSingleRow(row), _relInfo);
        }

        /// <summary>
        /// Mirror of GetSingleRow for columns.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            if (_wrapper.SingleColumn)
            {
                return this;
            }
            else if (_wrapper.SingleRow)
            {
                return new RangeDataWrapperSingle(GetValue(0, column), RefMode, BaseType, ContainsVariableItem);
            }
            else return new RangeDataWrapperCombinedWithCache(_wrapper.GetSingleColumn(column), _cache.GetSingleColumn(column), _relInfo);
        }
        /// <summary>
        /// Asks the cache to build a standalone wrapper with the inner wrapper's mode and type. If
        /// it does, that wrapper is marked IsIdle and returned; otherwise this instance is
        /// returned.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetCachedWrapper(FormulaCalcRelInfo relInfo)
        {
            IRangeDataWrapperFormulaNode wrapper = _cache.ToWrapper(relInfo, _wrapper.RefMode, _wrapper.BaseType);
            if (wrapper != null)
            {
                wrapper.IsIdle = true;
                return wrapper;
            }
            return this;
        }
        public override void Shift(FormulaCalcRelInfo relInfo)
        {
            // After base.Shift, the cache is shifted with the same relInfo.
            base.Shift(relInfo);
            _cache.Shift(relInfo);
        }

        public override bool CacheItemPreference
        {
            get { return false; }
        }
    }
}
