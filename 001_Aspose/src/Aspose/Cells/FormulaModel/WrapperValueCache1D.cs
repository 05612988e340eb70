/*
 * Caches the computed values of a range wrapper along one row or column, so they can be read,
 * iterated and later compressed into a smaller wrapper. WrapperValueCache1D keeps one flat array
 * addressed by data index plus an offset. WrapperValueCache1DFrom2D views one fixed column of a
 * jagged array of rows, creating rows on demand. Callers reset the iterator, step with MoveNext or
 * MoveTo (which skip slots already holding the default), store results with SetCurrent or
 * SetCache, and fill gaps with the CacheDefault methods; each store is reported to a
 * WrapperCacheCounter shared by all views over the same array. ToWrapper turns a filled cache into
 * an empty, isolated, boolean-duality or array wrapper, and Shift moves the offsets when the base
 * cell of a shared formula changes.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Cache contents for a single-row or single-column wrapper.
    /// </summary>
    internal class WrapperValueCache1D : IWrapperValueCache
    {
        private readonly IRangeDataWrapperFormulaNode _wrapper;
        /// <summary>
        /// Backing store, shared with copies from GetCopy; slot = data index + _offsetInArr, and a
        /// null slot means the value is not cached yet.
        /// </summary>
        private readonly IFormulaCalcNode[] _arr;
        /// <summary>
        /// Shared by all views over _arr; its size is the slot count of the array it was created
        /// for.
        /// </summary>
        private readonly WrapperCacheCounter _counter;

        private readonly bool _vertical;
        private readonly bool _shift;
        private readonly int _wrapperDim; //the row count or column count of wrapper

        /// <summary>
        /// Base row (vertical) or base column that the offset refers to; Shift moves the offset by
        /// the change in it.
        /// </summary>
        private int _baseCellIndex;
        private int _offsetInArr;

        /// <summary>
        /// Exclusive upper slot bound: the smaller of the array length and the slot just past the
        /// last data index.
        /// </summary>
        private int _end;
        /// <summary>
        /// Current slot; -1 before the first slot and _end after the last.
        /// </summary>
        private int _cursor;
        /// <summary>
        /// True until the default node is resolved; while true, MoveNext returns every slot, since
        /// no slot can yet be recognised as default.
        /// </summary>
        private bool _initDefault = true;
        /// <summary>
        /// Normalized default (the shared zero node for a numeric zero), compared to slots by
        /// reference.
        /// </summary>
        private IFormulaCalcNode _defaultValue;
        private IFormulaCalcNode _value;
        

        /// <summary>
        /// The array spans the wrapper's enumerable data index range, so data index
        /// MinEnumerableDataIndex lands in slot 0. Example: Min 2, Max 6 and DataCount 10 give five
        /// slots, offset -2 and _end = min(5, 8) = 5.
        /// </summary>
        public WrapperValueCache1D(IRangeDataWrapperFormulaNode wrapper, IFormulaCalcNode defaultValue)
        {
            _wrapper = wrapper;
            _arr = new IFormulaCalcNode[wrapper.MaxEnumerableDataIndex - wrapper.MinEnumerableDataIndex + 1];
            // Must exist before InitDefault below, which registers the default with this counter;
            // its size is the slot count, so FullyCached means as many fills as slots.
            _counter = new WrapperCacheCounter(_arr.Length);
            if (defaultValue != null)
            {
                InitDefault(defaultValue);
            }
            else
            {
                _initDefault = true;
            }
            _wrapperDim = wrapper.DataCount;
            _vertical = wrapper.SingleColumn;
            _shift = false;

            _offsetInArr = -wrapper.MinEnumerableDataIndex;
            _baseCellIndex = 0;
            _end = Math.Min(_arr.Length, _offsetInArr + _wrapperDim);
        }

        /// <summary>
        /// Builds a view over an existing array and counter, as GetCopy and
        /// WrapperValueCache1DFrom2D.GetSingleRow do; nothing is copied, so writes show in every
        /// view.
        /// </summary>
        public WrapperValueCache1D(IFormulaCalcNode[] arr, IRangeDataWrapperFormulaNode wrapper, IFormulaCalcNode defaultValue,
            int offsetInArr, int wrapperDim, int baseCellIndex, bool vertical, bool shift, WrapperCacheCounter counter)
        {
            _arr = arr;
            _wrapper = wrapper;
            _counter = counter;
            if (defaultValue != null)
            {
                InitDefault(defaultValue);
            }
            else
            {
                _initDefault = true;
            }

            _vertical = vertical;
            _shift = shift;
            _baseCellIndex = baseCellIndex;

            _wrapperDim = wrapperDim;
            _offsetInArr = offsetInArr;
            _end = Math.Min(_arr.Length, _offsetInArr + _wrapperDim);
        }
        

        public IWrapperValueCache GetCopy(IRangeDataWrapperFormulaNode wrapper)
        {
            // The copy gets its own cursor and offset but shares the array, counter and resolved
            // default, so values cached through one view are seen by all.
            return new WrapperValueCache1D(_arr, wrapper, _defaultValue, _offsetInArr, _wrapperDim, _baseCellIndex, _vertical, _shift, _counter);
        }

        public void ResetIterator()
        {
            // The next MoveNext lands on data index 0, or on slot 0 when data index 0 lies before
            // the array. Example: offset 3 puts the cursor at 2 and MoveNext on slot 3; offset -2
            // puts it at -1 and MoveNext on slot 0, data index 2.
            _cursor = Math.Max(_offsetInArr - 1, -1);
        }

        /// <summary>
        /// Advances to the next slot below _end whose value is not the default node by reference
        /// (any slot, while the default is unresolved), so null slots needing computation are
        /// returned. Returns false with the cursor at _end when none is left.
        /// </summary>
        public bool MoveNext()
        {
            _cursor++;
            if (_cursor < _end)
            {
                _value = _arr[_cursor];
                if ((_initDefault || _value != _defaultValue))
                {
                    return true;
                }
                else
                {
                    _cursor++;
                    if (_cursor < _end)
                    {
                        do
                        {
                            _value = _arr[_cursor];
                            if ((_initDefault || _value != _defaultValue))
                            {
                                return true;
                            }
                            _cursor++;
                        } while (_cursor != _end);
                    }
                    return false;
                }
            }
            return false;
        }

        public bool MoveTo(int row, int col)
        {
            return MoveTo(_vertical ? row : col);
        }

        /// <summary>
        /// Lands on the given data index, or on the next non-default slot after it; a target at or
        /// before slot 0 scans from slot 0. A target equal to the cursor only reports whether it is
        /// in range and leaves Current unchanged. Example: offset 0, default D, slots [x,D,y]:
        /// MoveTo(1) ends on slot 2 with Current y.
        /// </summary>
        public bool MoveTo(int dataIndex)
        {
            dataIndex += _offsetInArr;
            if (dataIndex <= 0)
            {
                _cursor = -1;
            }
            else if (dataIndex == _cursor)
            {
                return _cursor < _end;
            }
            else if (dataIndex >= _end)
            {
                _cursor = _end;
                return false;
            }
            else
            {
                _cursor = dataIndex - 1;
            }
            return MoveNext();
        }

        public IFormulaCalcNode Current => _value;

        /// <summary>
        /// RowIndex and ColumnIndex give the data index on the wrapper's axis and 0 on the other
        /// axis.
        /// </summary>
        public int RowIndex => _vertical ? _cursor - _offsetInArr : 0;

        public int ColumnIndex => _vertical ? 0 : _cursor - _offsetInArr;

        public int DataIndex => _cursor - _offsetInArr;

        /// <summary>
        /// Returns null until the counter is full, or when a needed default cannot be resolved;
        /// otherwise it picks a default, counts its cells and returns one of several compact
        /// wrapper forms.
        /// </summary>
        public IRangeDataWrapperFormulaNode ToWrapper(FormulaCalcRelInfo relInfo, RefMode refMode, FormulaNodeType baseType)
        {
            if (!_counter.FullyCached)
            {
                return null;
            }

            // determine default value
            IFormulaCalcNode defaultValue = null;
            int defaultCount;
            var dim = _wrapperDim;
            // A shared formula reads the wrapper again at shifted positions, so the length to
            // cover grows by the area's extent minus one. Example: vertical, 10 rows, shiftable,
            // area height 4 gives dim 13.
            if (relInfo.CacheForShare)
            {
                //must check whether RangeDataWrapper is shiftable for W-formula
                if (_vertical)
                {
                    if (_wrapper.ShiftableRowForRangeFormula && !relInfo.RangeFormulaArea.IsSingleRow)
                    {
                        dim += relInfo.RangeFormulaArea.Height - 1;
                    }
                }
                else
                {
                    if (_wrapper.ShiftableColumnForRangeFormula && !relInfo.RangeFormulaArea.IsSingleColumn)
                    {
                        dim += relInfo.RangeFormulaArea.Width - 1;
                    }
                }

            }
            // Positions beyond the cached slots count as default. Example: dim 13, cache size 5,
            // with 2 cached zeros as the default, gives 8 + 2 = 10 default cells.
            if (dim > _counter.CacheSize)
            {
                //use the declared default value
                if (_defaultValue == null)
                {
                    _defaultValue = _wrapper.DefaultValueWithoutRecursion;
                    if (_defaultValue == null)
                    {
                        return null;
                    }
                }

                defaultValue = _defaultValue;
                defaultCount = (dim - _counter.CacheSize) + _counter.CountForWrapper(defaultValue);
            }
            else
            {
                // Otherwise the most frequent special constant becomes the default, falling back
                // to the cache's own default when SignificantValue gives null; a non-special
                // default counts 0 here.
                defaultValue = _counter.SignificantValue;
                if (defaultValue == null)
                {
                    defaultValue = _defaultValue;
                }
                defaultCount = _counter.CountForWrapper(defaultValue);

                if (defaultValue == null)
                {
                    defaultValue = _defaultValue;
                }
            }


            // When the default cells cover dim, the result holds only the default; the empty
            // wrapper is sized by _wrapperDim, not by the enlarged dim.
            if (defaultCount >= dim)
            {
                //all cells are default value
                if (_vertical)
                {
                    return new RangeDataWrapperEmpty(defaultValue, refMode, baseType, _wrapperDim, 1);
                }
                else
                {
                    return new RangeDataWrapperEmpty(defaultValue, refMode, baseType, 1, _wrapperDim);
                }

            }
            else
            {
                //try to build a wrapper of duality
                if (defaultValue == FormulaNodeBoolean.TrueInstance)
                {
                    // When TRUE and FALSE together cover dim, every cell is one of the two, so a
                    // duality wrapper is built from the whole array with FALSE and its count
                    // passed first.
                    int falseDataCount = _counter.CountForWrapper(FormulaNodeBoolean.FalseInstance);
                    if (defaultCount + falseDataCount >= dim)
                    {
                        return RangeDataWrapperUtil.BuildWrapperOfDuality(refMode, baseType, _arr, FormulaNodeBoolean.FalseInstance, FormulaNodeBoolean.TrueInstance, falseDataCount, 0, _arr.Length,
                            _offsetInArr, _wrapperDim, _vertical, _baseCellIndex, _shift);
                    }
                }
                else if (defaultValue == FormulaNodeBoolean.FalseInstance)
                {
                    int trueDataCount = _counter.CountForWrapper(FormulaNodeBoolean.TrueInstance);
                    if (defaultCount + trueDataCount >= dim)
                    {
                        return RangeDataWrapperUtil.BuildWrapperOfDuality(refMode, baseType, _arr, FormulaNodeBoolean.TrueInstance, FormulaNodeBoolean.FalseInstance, trueDataCount, 0, _arr.Length,
                            _offsetInArr, _wrapperDim, _vertical, _baseCellIndex, _shift);
                    }
                }


                // Trims leading and trailing default slots: start is the first non-default slot,
                // end the last one after it. Example: default D and slots [D,D,x,D,y,D] give start
                // 2, end 4 and the sub-array [x,D,y]; the offset becomes _offsetInArr - 2 so data
                // indices still line up.
                for (int start = 0; start < _arr.Length; start++)
                {
                    if (_arr[start] == defaultValue)
                    {
                        continue;
                    }

                    //find the last element of the array which is not default value
                    for (int end = _arr.Length - 1; end > start; end--)
                    {
                        if (_arr[end] == defaultValue)
                        {
                            continue;
                        }

                        // Copied backwards from end down to start, reusing end as the loop
                        // variable.
                        IFormulaCalcNode[] subArray = new IFormulaCalcNode[end - start + 1];
                        for (; end >= start; end--)
                        {
                            subArray[end - start] = _arr[end];
                        }

                        return new RangeDataWrapperArray1D(refMode, baseType, FormulaNodeValueUtil.BuildArray(subArray, 0, subArray.Length, null), _vertical,
                            _offsetInArr - start, _wrapperDim, defaultValue, _baseCellIndex, _shift, false);
                    }

                    //just one non-default value, build RangeDataWrapperIsolated
                    if (_vertical)
                    {
                        // No non-default slot follows start, so only one cell differs from the
                        // default; its data index is start - _offsetInArr.
                        return new RangeDataWrapperIsolated(refMode, baseType, _arr[start], defaultValue, _wrapperDim, 1, start - _offsetInArr, 0, _baseCellIndex, 0, _shift, false, false);
                    }
                    return new RangeDataWrapperIsolated(refMode, baseType, _arr[start], defaultValue, 1, _wrapperDim, 0, start - _offsetInArr, 0, _baseCellIndex, false, _shift, false);
                }
                //all the elements of the array is default value
                if (_vertical)
                {
                    return new RangeDataWrapperEmpty(defaultValue, refMode, baseType, _wrapperDim, 1);
                }
                else
                {
                    return new RangeDataWrapperEmpty(defaultValue, refMode, baseType, 1, _wrapperDim);
                }
            }
        }

        public IWrapperValueCache GetSingleRow(int row)
        {
            //nothing to do
            return this;
        }

        public IWrapperValueCache GetSingleColumn(int column)
        {
            //nothing to do
            return this;
        }

        

        /// <summary>
        /// Only shiftable caches move: the offset grows by the change in base row (vertical) or
        /// base column, and _end is recomputed. Example: base 3 to 5 adds 2, so data index 0 now
        /// reads the slot data index 2 read before.
        /// </summary>
        public void Shift(FormulaCalcRelInfo relInfo)
        {
            if (_shift)
            {
                //No need to do something in most cases.
                if (_vertical)
                {
                    if (relInfo.BaseRow != _baseCellIndex)
                    {
                        _offsetInArr += relInfo.BaseRow - _baseCellIndex;
                        _baseCellIndex = relInfo.BaseRow;
                        _end = Math.Min(_arr.Length, _offsetInArr + _wrapperDim);
                    }
                }
                else if (relInfo.BaseColumn != _baseCellIndex)
                {
                    _offsetInArr += relInfo.BaseColumn - _baseCellIndex;
                    _baseCellIndex = relInfo.BaseColumn;
                    _end = Math.Min(_arr.Length, _offsetInArr + _wrapperDim);
                }
            }
        }

        public void CacheDefaultTo(int row, int column)
        {
            CacheDefaultTo(_vertical ? row : column);
        }

        /// <summary>
        /// Fills the slots from the cursor up to, but not including, the target with the default,
        /// counting each write, then leaves the cursor on the target with Current holding its slot.
        /// The cursor slot is always overwritten; later slots only when still null, so values
        /// stored by SetCache stay. Expects the cursor on a valid slot and the target inside the
        /// array; a target not past the cursor does nothing.
        /// </summary>
        public void CacheDefaultTo(int dataIndex)
        {
            dataIndex += _offsetInArr;
            if (dataIndex > _cursor)
            {
                // The default is resolved from the wrapper on first use when none was given to the
                // constructor.
                if (_initDefault)
                {
                    InitDefault(_wrapper.DefaultValue);
                }
                _arr[_cursor] = _defaultValue;
                _counter.IncreaseDefaultValueCounter();
                _cursor++;
                if (dataIndex > _cursor)
                {
                    do
                    {
                        if (_arr[_cursor] == null)
                        {
                            _arr[_cursor] = _defaultValue;
                            _counter.IncreaseDefaultValueCounter();
                        }

                        _cursor++;
                    } while (_cursor != dataIndex);
                }
                _value = _arr[dataIndex];
            }
        }

        /// <summary>
        /// Same filling as CacheDefaultTo but up to _end, leaving the cursor at _end so a later
        /// MoveNext returns false.
        /// </summary>
        public void CacheDefaultToEnd()
        {
            if (_cursor < _end)
            {
                if (_initDefault)
                {
                    InitDefault(_wrapper.DefaultValue);
                }
                _arr[_cursor] = _defaultValue;
                _counter.IncreaseDefaultValueCounter();
                _cursor++;
                if (_cursor < _end)
                {
                    do
                    {
                        if (_arr[_cursor] == null)
                        {
                            _arr[_cursor] = _defaultValue;
                            _counter.IncreaseDefaultValueCounter();
                        }
                        _cursor++;
                    } while (_cursor != _end);
                }
            }
        }

        /// <summary>
        /// Stores the counted value at the cursor; a numeric zero is replaced by the shared zero
        /// node so later default checks by reference match.
        /// </summary>
        public void SetCurrent(IFormulaCalcNode value)
        {
            _value = _counter.IncreaseCounter(value);
            _arr[_cursor] = _value;
        }

        public IFormulaCalcNode GetCache(int row, int column)
        {
            return GetCache(_vertical ? row : column);
        }

        /// <summary>
        /// Slots before the array or at or past _end are never cached, so they read as the default
        /// (resolved on demand); in-range slots return their entry, null when not yet computed.
        /// </summary>
        public IFormulaCalcNode GetCache(int dataIndex)
        {
            dataIndex += _offsetInArr;
            if (dataIndex < 0 || dataIndex >= _end)
            {
                if (_initDefault)
                {
                    InitDefault(_wrapper.DefaultValue);
                }
                return _defaultValue;
            }
            return _arr[dataIndex];
        }

        public void CacheDefault(int row, int column)
        {
            CacheDefault(_vertical ? row : column);
        }

        /// <summary>
        /// Writes the default to one slot and counts it as a default fill.
        /// </summary>
        public void CacheDefault(int dataIndex)
        {
            if (_initDefault)
            {
                InitDefault(_wrapper.DefaultValue);
            }
            _arr[dataIndex + _offsetInArr] = _defaultValue;
            _counter.IncreaseDefaultValueCounter();
        }

        /// <summary>
        /// Both SetCache overloads count the value and store what the counter returns, so a numeric
        /// zero lands as the shared zero node.
        /// </summary>
        public void SetCache(int row, int column, IFormulaCalcNode value)
        {
            if (_vertical)
            {
                _arr[row + _offsetInArr] = _counter.IncreaseCounter(value);
            }
            else
            {
                _arr[column + _offsetInArr] = _counter.IncreaseCounter(value);
            }
        }

        public void SetCache(int dataIndex, IFormulaCalcNode value)
        {
            _arr[dataIndex + _offsetInArr] = _counter.IncreaseCounter(value);
        }

        /// <summary>
        /// Clears _initDefault so MoveNext starts skipping default slots, and keeps the counter's
        /// normalized node so a zero default equals cached zeros by reference.
        /// </summary>
        private void InitDefault(IFormulaCalcNode defaultValue)
        {
            _initDefault = false;
            _defaultValue = _counter.SetDefault(defaultValue);
        }
    }

    /// <summary>
    /// One column of a jagged array of rows: _arr holds row arrays of length _rowDataLength, and
    /// this view walks rows at the fixed column _colIndex, sharing the array and counter with other
    /// views.
    /// </summary>
    internal class WrapperValueCache1DFrom2D : IWrapperValueCache
    {
        private readonly IRangeDataWrapperFormulaNode _wrapper;
        private readonly IFormulaCalcNode[][] _arr;
        private readonly WrapperCacheCounter _counter;

        private readonly int _rowCount;
        /// <summary>
        /// Length of each row array created on demand.
        /// </summary>
        private readonly int _rowDataLength;

        private readonly bool _shiftRow;
        private readonly bool _shiftCol;

        /// <summary>
        /// Base cell passed on to built wrappers; Shift compares relInfo's base against these.
        /// </summary>
        private int _baseRow;
        private int _baseCol;

        /// <summary>
        /// Row slot = row data index + _offsetInArrRow; the column slot is _offsetInArrCol.
        /// </summary>
        private int _offsetInArrRow;
        private int _offsetInArrCol;
       
        private int _rowIndex;//index in wrapper
        private int _colIndex;//index in wrapper

        /// <summary>
        /// Rows walked are [_rowStart, _rowEnd); the range is empty when the column slot falls
        /// outside a row array.
        /// </summary>
        private int _rowStart;
        private int _rowEnd;

        private bool _initDefault = true;
        private IFormulaCalcNode _defaultValue;
        private IFormulaCalcNode _currentItem;

        /// <summary>
        /// Example: row offset -1, rowCount 5 and 10 row arrays give _rowStart 0 and _rowEnd 4; a
        /// column offset of 12 with row length 8 sets _rowEnd to _rowStart, so nothing is iterated.
        /// The counter is set before InitDefault, which uses it.
        /// </summary>
        public WrapperValueCache1DFrom2D(IFormulaCalcNode[][] arr, IRangeDataWrapperFormulaNode wrapper, IFormulaCalcNode defaultValue,
            int offsetInArrRow, int offsetInArrCol, int rowCount, int rowDataLength, int baseCellRow, int baseCellCol, bool shiftRow, bool shiftCol, WrapperCacheCounter counter)
        {
            _arr = arr;
            _wrapper = wrapper;
            _counter = counter;
            if (defaultValue != null)
            {
                InitDefault(defaultValue);
            }
            else
            {
                _initDefault = true;
            }

            _offsetInArrRow = offsetInArrRow;
            _offsetInArrCol = offsetInArrCol;
            _colIndex = _offsetInArrCol;
            _rowCount = rowCount;
            _rowDataLength = rowDataLength;


            _baseRow = baseCellRow;
            _baseCol = baseCellCol;
            _shiftRow = shiftRow;
            _shiftCol = shiftCol;

            _counter = counter;

            _rowStart = Math.Max(0, _offsetInArrRow);
            _rowEnd = Math.Min(_arr.Length, _offsetInArrRow + _rowCount);
            if (_offsetInArrCol < 0 || _offsetInArrCol >= _rowDataLength)
            {
                _rowEnd = _rowStart;
            }
        }

        public IWrapperValueCache GetCopy(IRangeDataWrapperFormulaNode wrapper)
        {
            return new WrapperValueCache1DFrom2D(_arr, wrapper, _defaultValue, _offsetInArrRow, _offsetInArrCol, _rowCount, _rowDataLength, _baseRow, 
                _baseCol, _shiftRow, _shiftCol, _counter);
        }

        /// <summary>
        /// The next MoveNext starts at _rowStart.
        /// </summary>
        public void ResetIterator()
        {
            _rowIndex = _rowStart - 1;
        }

        /// <summary>
        /// As in the 1D cache, but a row array that does not exist yet is created on the spot and
        /// reported with Current null, meaning the cell still needs computing.
        /// </summary>
        public bool MoveNext()
        {
            //Similar to 1D logic
            _rowIndex++;
            if (_rowIndex >= _rowEnd)
            {
                return false;
            }
            else if (_arr[_rowIndex] == null)
            {
                _arr[_rowIndex] = new IFormulaCalcNode[_rowDataLength];
                _currentItem = null;
                return true;
            }
            else
            {
                _currentItem = _arr[_rowIndex][_colIndex];
                if ((_initDefault || _currentItem != _defaultValue))
                {
                    return true;
                }
                else
                {
                    _rowIndex++;
                    if (_rowIndex < _rowEnd)
                    {
                        do
                        {
                            if (_arr[_rowIndex] == null)
                            {
                                _arr[_rowIndex] = new IFormulaCalcNode[_rowDataLength];
                                _currentItem = null;
                                return true;
                            }
                            _currentItem = _arr[_rowIndex][_colIndex];
                            if ((_initDefault || _currentItem != _defaultValue))
                            {
                                return true;
                            }
                            _rowIndex++;
                        } while (_rowIndex != _rowEnd);
                    }
                    return false;
                }
            }
        }

        public bool MoveTo(int row, int col)
        {
            return MoveTo(row);
        }

        /// <summary>
        /// Targets before _rowStart scan from _rowStart; a target equal to the cursor keeps
        /// Current; a target of exactly _rowEnd falls through to MoveNext, which then returns
        /// false.
        /// </summary>
        public bool MoveTo(int dataIndex)
        {
            dataIndex += _offsetInArrRow;
            if (dataIndex > _rowEnd)
            {
                _rowIndex = _rowEnd;
                return false;
            }
            else if (dataIndex < _rowStart)
            {
                _rowIndex = _rowStart - 1;
                return MoveNext();
            }
            else if (dataIndex == _rowIndex)
            {
                return _rowIndex < _rowEnd;
            }
            else
            {
                _rowIndex = dataIndex - 1;
                return MoveNext();
            }
        }

        public IFormulaCalcNode Current => _currentItem;

        public int RowIndex => _rowIndex - _offsetInArrRow;

        /// <summary>
        /// Always 0, since the view covers a single column.
        /// </summary>
        public int ColumnIndex => 0;

        public int DataIndex => _rowIndex - _offsetInArrRow;

        /// <summary>
        /// With the shared counter full, the work goes to the 2D builder with a width of one
        /// column. Otherwise this column is checked cell by cell, and null is returned if any row
        /// array or cell in [_rowStart, _rowEnd) is missing.
        /// </summary>
        public IRangeDataWrapperFormulaNode ToWrapper(FormulaCalcRelInfo relInfo, RefMode refMode, FormulaNodeType baseType)
        {

            if (_counter.FullyCached)
            {
                return WrapperValueCache2D.ToWrapper(refMode, baseType, _arr, _rowDataLength, _defaultValue, _offsetInArrRow, _offsetInArrCol, _rowCount, 1, 
                    _baseRow, _baseCol, _shiftRow, _shiftCol);
            }
            else
            {
                for (int i = _rowStart; i < _rowEnd; i++)
                {
                    if (_arr[i] == null || _arr[i][_colIndex] == null)
                    {
                        return null;
                    }
                }

                // An empty row range means every row reads as the default.
                if (_rowStart >= _rowEnd)
                {
                    return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, _rowCount, 1);
                }
                else
                {
                    int start = _rowStart;
                    while (true)
                    {
                        //找到第一个非默认值出现的地址
                        if (_arr[start][_colIndex] != _defaultValue)
                        {
                            break;
                        }

                        start++;
                        if (start == _rowEnd)
                        {
                            return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, _rowCount, 1);
                        }
                    }

                    // end starts at the last row; when it equals start, or when scanning down
                    // finds only defaults, a single non-default cell remains and an isolated
                    // wrapper is built.
                    int end = _rowEnd - 1;
                    if (start == end)
                    {
                        return new RangeDataWrapperIsolated(refMode, baseType, _arr[start][_colIndex], _defaultValue, _rowCount, 1, start - _offsetInArrRow, 0,
                            _baseRow, _baseCol, _shiftRow, _shiftCol, false);
                    }
                    else
                    {
                        while (true)
                        {
                            if (_arr[end][_colIndex] != _defaultValue)
                            {
                                break;
                            }

                            end--;
                            if (end == start)
                            {
                                return new RangeDataWrapperIsolated(refMode, baseType, _arr[start][_colIndex], _defaultValue, _rowCount, 1, start - _offsetInArrRow, 0,
                                    _baseRow, _baseCol, _shiftRow, _shiftCol, false);
                            }
                        }

                        IFormulaCalcNode[] subArray = new IFormulaCalcNode[end - start + 1];
                        IFormulaCalcNode val = _arr[start][_colIndex];
                        subArray[0] = val;

                        // The first and last values decide whether one common type can be used:
                        // both numeric starts a Double check, both integral adds an integer check,
                        // both Boolean starts a Boolean check; other types skip the checks.
                        bool checkConsistency = false;
                        bool checkInt = false;
                        FormulaNodeType commonType = val.NodeType;
                        if (commonType == FormulaNodeType.Double)
                        {
                            double ff = ((FormulaCalcNodeDouble)val).DoubleValue;
                            val = _arr[end][_colIndex];
                            subArray[end - start] = val;
                            if (val.IsNumericNode)
                            {
                                checkConsistency = true;
                                commonType = FormulaNodeType.Double;
                                if (ff == (int)ff && ((FormulaCalcNodeDouble)val).DoubleValue == ((FormulaCalcNodeDouble)val).IntValue)
                                {
                                    checkInt = true;
                                }
                            }

                        }
                        else if (commonType == FormulaNodeType.Boolean)
                        {

                            val = _arr[end][_colIndex];
                            subArray[end - start] = val;
                            if (val.NodeType == FormulaNodeType.Boolean)
                            {
                                checkConsistency = true;
                                commonType = FormulaNodeType.Boolean;
                            }
                        }
                        else
                        {
                            subArray[end - start] = _arr[end][_colIndex];
                        }
                        end--;

                        // Middle cells, from end - 1 down to start + 1: under the integer check, a
                        // non-Double drops both checks and a non-integral Double drops only the
                        // integer one; under the type check alone, any other node type drops it.
                        // Example: [1, 2.5, 3] keeps Double but not integer.
                        if (end > start)
                        {
                            do
                            {
                                if (checkInt)
                                {
                                    val = _arr[end][_colIndex];
                                    subArray[end - start] = val;
                                    if (val.NodeType != FormulaNodeType.Double)
                                    {
                                        checkInt = false;
                                        checkConsistency = false;
                                    }
                                    else if (((FormulaCalcNodeDouble)val).DoubleValue != ((FormulaCalcNodeDouble)val).IntValue)
                                    {
                                        checkInt = false;
                                    }
                                    continue;
                                }

                                if (checkConsistency)
                                {
                                    val = _arr[end][_colIndex];
                                    subArray[end - start] = val;
                                    if (val.NodeType != commonType)
                                    {
                                        checkConsistency = false;
                                    }
                                    continue;
                                }

                                subArray[end - start] = _arr[end][_colIndex];
                            } while (--end != start);
                        }

                        // The typed BuildArray overload is used only when all checked cells share
                        // commonType; the offset _offsetInArrRow - start keeps data indices
                        // aligned with the trimmed sub-array.
                        return new RangeDataWrapperArray1D(refMode, baseType,
                            checkConsistency ? FormulaNodeValueUtil.BuildArray(subArray, 0, subArray.Length, null, commonType, checkInt) : FormulaNodeValueUtil.BuildArray(subArray, 0, subArray.Length, null), true,
                            _offsetInArrRow - start, _rowCount, _defaultValue, _baseRow, _shiftRow, false);
                    }
                }
            }
        }

        /// <summary>
        /// Rows outside the range give an empty 1x1 cache holding the default; otherwise the row
        /// array is created if needed and wrapped in a horizontal one-cell WrapperValueCache1D at
        /// the column offset, sharing the counter.
        /// </summary>
        public IWrapperValueCache GetSingleRow(int row)
        {
            row += _offsetInArrRow;
            if (row < _rowStart || row >= _rowEnd)
            {
                return new WrapperValueCacheEmpty(_defaultValue, 1, 1);
            }
            if (_arr[row] == null)
            {
                _arr[row] = new IFormulaCalcNode[_rowDataLength];
            }
            return new WrapperValueCache1D(_arr[row], _wrapper, _defaultValue, _offsetInArrCol, 1, _baseCol, false, _shiftCol, _counter);
        }

        public IWrapperValueCache GetSingleColumn(int column)
        {
            //nothing to do
            return this;
        }

        

        /// <summary>
        /// Row shifts move the row offset and recompute the row range; column shifts move the
        /// column slot and empty the range when it leaves the row arrays.
        /// </summary>
        public void Shift(FormulaCalcRelInfo relInfo)
        {
            if (_shiftRow && relInfo.BaseRow != _baseRow)
            {
                _offsetInArrRow += relInfo.BaseRow - _baseRow;
                _rowStart = Math.Max(0, _offsetInArrRow);
                _rowEnd = Math.Min(_arr.Length, _offsetInArrRow + _rowCount);
            }
            if (_shiftCol && relInfo.BaseColumn != _baseCol)
            {
                _offsetInArrCol += relInfo.BaseColumn - _baseCol;
                _colIndex = _offsetInArrCol;
                if (_offsetInArrCol < 0 || _offsetInArrCol >= _rowDataLength)
                {
                    _rowEnd = _rowStart;
                }
            }
        }

        public void CacheDefaultTo(int row, int column)
        {
            CacheDefaultTo(row);
        }

        /// <summary>
        /// Same filling as the 1D version, along rows of the fixed column; expects the row arrays
        /// from the cursor to the target to exist, as the rows MoveNext and GetCache visit do.
        /// </summary>
        public void CacheDefaultTo(int dataIndex)
        {
            dataIndex += _offsetInArrRow;
            if (dataIndex <= _rowIndex)
            {
                return;
            }

            if (_initDefault)
            {
                InitDefault(_wrapper.DefaultValue);
            }
            _arr[_rowIndex][_colIndex] = _defaultValue;
            _counter.IncreaseDefaultValueCounter();
            _rowIndex++;
            if (_rowIndex < dataIndex)
            {
                do
                {
                    if (_arr[_rowIndex][_colIndex] == null)
                    {
                        _arr[_rowIndex][_colIndex] = _defaultValue;
                        _counter.IncreaseDefaultValueCounter();
                    }
                    _rowIndex++;
                } while (_rowIndex != dataIndex);
            }

            _currentItem = _arr[_rowIndex][_colIndex];
        }

        /// <summary>
        /// Fills to _rowEnd the same way, leaving the cursor at _rowEnd.
        /// </summary>
        public void CacheDefaultToEnd()
        {
            if (_rowIndex >= _rowEnd)
            {
                return;
            }

            if (_initDefault)
            {
                InitDefault(_wrapper.DefaultValue);
            }
            _arr[_rowIndex][_colIndex] = _defaultValue;
            _counter.IncreaseDefaultValueCounter();
            _rowIndex++;
            if (_rowIndex >= _rowEnd)
            {
                return;
            }

            do
            {
                if (_arr[_rowIndex][_colIndex] == null)
                {
                    _arr[_rowIndex][_colIndex] = _defaultValue;
                    _counter.IncreaseDefaultValueCounter();
                }
                _rowIndex++;
            } while (_rowIndex != _rowEnd);
        }

        public void SetCurrent(IFormulaCalcNode value)
        {
            _currentItem = _counter.IncreaseCounter(value);
            _arr[_rowIndex][_colIndex] = _currentItem;
        }

        public IFormulaCalcNode GetCache(int row, int column)
        {
            return GetCache(row);
        }

        /// <summary>
        /// Out-of-range rows read as the default; a missing row array is created and null returned,
        /// so the caller computes the cell.
        /// </summary>
        public IFormulaCalcNode GetCache(int dataIndex)
        {
            dataIndex += _offsetInArrRow;
            if (dataIndex < _rowStart || dataIndex >= _rowEnd)
            {
                if (_initDefault)
                {
                    InitDefault(_wrapper.DefaultValue);
                }
                return _defaultValue;
            }

            if (_arr[dataIndex] == null)
            {
                _arr[dataIndex] = new IFormulaCalcNode[_rowDataLength];
                return null;
            }
            return _arr[dataIndex][_colIndex];
        }

        /// <summary>
        /// The column argument is ignored; the cell is always at _colIndex.
        /// </summary>
        public void CacheDefault(int row, int column)
        {
            if (_initDefault)
            {
                InitDefault(_wrapper.DefaultValue);
            }

            _arr[row + _offsetInArrRow][_colIndex] = _defaultValue;
            _counter.IncreaseDefaultValueCounter();
        }

        public void CacheDefault(int dataIndex)
        {
            if (_initDefault)
            {
                InitDefault(_wrapper.DefaultValue);
            }

            _arr[dataIndex + _offsetInArrRow][_colIndex] = _defaultValue;
            _counter.IncreaseDefaultValueCounter();
        }

        public void SetCache(int row, int column, IFormulaCalcNode value)
        {
            _arr[row + _offsetInArrRow][_colIndex] = _counter.IncreaseCounter(value);
        }

        public void SetCache(int dataIndex, IFormulaCalcNode value)
        {
            _arr[dataIndex + _offsetInArrRow][_colIndex] = _counter.IncreaseCounter(value);
        }

        /// <summary>
        /// As in the 1D cache: resolves and normalizes the default through the shared counter and
        /// starts default skipping in MoveNext.
        /// </summary>
        private void InitDefault(IFormulaCalcNode defaultValue)
        {
            _initDefault = false;
            _defaultValue = _counter.SetDefault(defaultValue);
        }
    }
}
