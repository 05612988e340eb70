/*
 * Caches calculated nodes for a single line of a two-dimensional reference range in a
 * one-dimensional array: when vertical the array runs down the rows of one column, otherwise along
 * the columns of one row, and _indexD2 picks that line among _countD2 parallel ones. Callers walk
 * it like an iterator (ResetIterator or MoveTo, then MoveNext and Current), fill slots with
 * SetCurrent or SetCache, and pad skipped slots with the default through the CacheDefault methods.
 * Copies, single-row and single-column views and Shift reuse the same array and
 * WrapperCacheCounter and change only the offset and window, so writes through any of them are
 * seen by all. Once the counter reports the range fully cached, ToWrapper turns the array into the
 * most compact range wrapper.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    internal class WrapperValueCache2DFrom1D : IWrapperValueCache
    {
        private readonly IRangeDataWrapperFormulaNode _wrapper;
        /// <summary>
        /// Shared storage; a range position p along the main axis lives at index p + _offsetInArr.
        /// </summary>
        private readonly IFormulaCalcNode[] _arr;
        private readonly WrapperCacheCounter _counter;
        private readonly bool _vertical;
        private readonly int _totalCount;
        private readonly int _countD2;
        private readonly bool _shiftRow;
        private readonly bool _shiftCol;
        private int _baseRow;
        private int _baseCol;
        /// <summary>
        /// Position of this line across the other axis; outside 0.._countD2-1 the window is empty.
        /// </summary>
        private int _indexD2;
        private int _offsetInArr;
        private int _cursor;
        /// <summary>
        /// [_start, _end) is the window of array indexes that belong to the range; _cursor is the
        /// iterator position within it.
        /// </summary>
        private int _start;
        private int _end;
        private IFormulaCalcNode _defaultValue;
        private IFormulaCalcNode _value;
        /// <summary>
        /// _defaultValue is fetched lazily from the wrapper; until then this stays true and
        /// MoveNext returns every slot, including unfilled nulls.
        /// </summary>
        private bool _initDefault = true;

        public WrapperValueCache2DFrom1D(FormulaCalcRelInfo relInfo, IRangeDataWrapperFormulaNode wrapper,
            bool vertical, int minEnumerableIndex, int maxEnumerableIndex, int totalCount, int indexD2,
            int countD2, bool shiftRow, bool shiftCol, WrapperCacheCounter counter)
        {
            _wrapper = wrapper;
            _arr = new IFormulaCalcNode[maxEnumerableIndex - minEnumerableIndex + 1];
            _counter = counter;
            _vertical = vertical;
            _totalCount = totalCount;
            _countD2 = countD2;
            _baseRow = relInfo.BaseRow;
            _baseCol = relInfo.BaseColumn;
            _shiftRow = shiftRow;
            _shiftCol = shiftCol;
            _indexD2 = indexD2;

            // Example: indexes 2..6 give a five-slot array and offset -2; when vertical with
            // shiftRow, a base row of 10 over an area starting at row 8 adds 2, so the offset
            // becomes 0 and range row 3 maps to slot 3.
            _offsetInArr = -minEnumerableIndex;
            if (_vertical)
            {
                if (shiftRow)
                {
                    _offsetInArr += _baseRow - relInfo.RangeFormulaArea.StartRow;
                }
            }
            else
            {
                if (shiftCol)
                {
                    _offsetInArr += _baseCol - relInfo.RangeFormulaArea.StartColumn;
                }
            }

            // A positive offset leaves the low slots outside the window; _end is clipped to the
            // array length so the window never runs past it.
            _start = Math.Max(0, _offsetInArr);
            if (_indexD2 < 0 || _indexD2 >= _countD2)
            {
                _end = _start;
            }
            else
            {
                _end = Math.Min(_arr.Length, _offsetInArr + _totalCount);
            }
        }

        /// <summary>
        /// Builds a view over the parent's array and counter, taking the parent's default state at
        /// this moment; a later InitDefault on either object does not update the other's fields.
        /// </summary>
        private WrapperValueCache2DFrom1D(WrapperValueCache2DFrom1D p, IRangeDataWrapperFormulaNode wrapper,
            int offsetInArr, int totalCount, int indexD2, int countD2)
        {
            _wrapper = wrapper;
            _initDefault = p._initDefault;
            _defaultValue = p._defaultValue;
            _counter = p._counter;
            _arr = p._arr;
            _vertical = p._vertical;
            _totalCount = totalCount;
            _countD2 = countD2;
            _baseRow = p._baseRow;
            _baseCol = p._baseCol;
            _shiftRow = p._shiftRow;
            _shiftCol = p._shiftCol;
            _indexD2 = indexD2;
            _offsetInArr = offsetInArr;
            _start = Math.Max(0, _offsetInArr);
            if (_indexD2 < 0 || _indexD2 >= _countD2)
            {
                _end = _start;
            }
            else
            {
                _end = Math.Min(_arr.Length, _offsetInArr + _totalCount);
            }
        }

        public IWrapperValueCache GetCopy(IRangeDataWrapperFormulaNode wrapper)
        {
            return new WrapperValueCache2DFrom1D(this, wrapper, _offsetInArr, _totalCount, _indexD2, _countD2);
        }

        /// <summary>
        /// Places the cursor just before _start so the first MoveNext reads the first slot of the
        /// window.
        /// </summary>
        public void ResetIterator()
        {
            _cursor = _start - 1;
        }

        /// <summary>
        /// Advances to the next slot in the window, skipping slots that hold the default node
        /// (compared by reference) once the default is known, and loads it into Current; returns
        /// false with the cursor at _end when none remain.
        /// </summary>
        public bool MoveNext()
        {
            _cursor++;
            if (_cursor < _end)
            {
                _value = _arr[_cursor];
                if (_initDefault || _value != _defaultValue)
                {
                    return true;
                }
                _cursor++;
                if (_cursor < _end)
                {
                    for (;;)
                    {
                        _value = _arr[_cursor];
                        if (_initDefault || _value != _defaultValue)
                        {
                            return true;
                        }
                        _cursor++;
                        if (_cursor == _end)
                        {
                            break;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Positions on the first slot at or after (row, col) in row-major order and reads it
        /// through MoveNext, so default slots can be skipped past the target. Vertical: a col at or
        /// before _indexD2 includes the target row, a later col starts at the next row. Horizontal:
        /// rows before this line restart from _start, rows after it exhaust the iterator. A target
        /// already under the cursor returns without moving.
        /// </summary>
        public bool MoveTo(int row, int col)
        {
            if (_vertical)
            {
                row += _offsetInArr;
                if (row < 0)
                {
                    _cursor = -1;
                }
                else
                {
                    if (row == _cursor)
                    {
                        return _cursor < _end;
                    }
                    if (row >= _end)
                    {
                        _cursor = _end;
                        return false;
                    }
                    _cursor = row;
                    if (col <= _indexD2)
                    {
                        _cursor--;
                    }
                }
            }
            else
            {
                if (row > _indexD2)
                {
                    _cursor = _end;
                    return false;
                }
                if (row < _indexD2)
                {
                    if (_cursor == _start)
                    {
                        return true;
                    }
                    _cursor = _start - 1;
                }
                else
                {
                    col += _offsetInArr;
                    if (col < _start)
                    {
                        _cursor = _start - 1;
                    }
                    else
                    {
                        if (col == _cursor)
                        {
                            return _cursor < _end;
                        }
                        if (col >= _end)
                        {
                            _cursor = _end;
                            return false;
                        }
                        _cursor = col - 1;
                    }
                }
            }
            return MoveNext();
        }

        /// <summary>
        /// dataIndex is row-major over the whole area, whose width is _countD2 columns when
        /// vertical and _totalCount otherwise; for example, vertical with _countD2 3 turns index 7
        /// into row 2, column 1.
        /// </summary>
        public bool MoveTo(int dataIndex)
        {
            int row, col;
            if (_vertical)
            {
                col = dataIndex%_countD2;
                row = dataIndex/_countD2;
            }
            else
            {
                col = dataIndex%_totalCount;
                row = dataIndex/_totalCount;
            }

            return MoveTo(row, col);
        }

        public IFormulaCalcNode Current
        {
            get { return _value; }
        }

        public int RowIndex
        {
            get { return _vertical ? _cursor - _offsetInArr : _indexD2; }
        }

        public int ColumnIndex
        {
            get { return _vertical ? _indexD2 : _cursor - _offsetInArr; }
        }

        /// <summary>
        /// Inverse of MoveTo(dataIndex): vertical with offset 0, cursor 2, _countD2 3 and _indexD2
        /// 1 gives 2*3+1 = 7.
        /// </summary>
        public int DataIndex
        {
            get
            {
                return _vertical
                           ? (_cursor - _offsetInArr)*_countD2 + _indexD2
                           : _indexD2*_totalCount + (_cursor - _offsetInArr);
            }
        }

        /// <summary>
        /// Returns null until the counter reports every cell cached. The default is the counter's
        /// significant value if it has one, else this cache's default.
        /// </summary>
        public IRangeDataWrapperFormulaNode ToWrapper(FormulaCalcRelInfo relInfo, RefMode refMode,
                                                      FormulaNodeType baseType)
        {
            if (!_counter.FullyCached)
            {
                return null;
            }
            var defaultValue = _counter.SignificantValue;
            if (defaultValue == null)
            {
                defaultValue = _defaultValue;
            }

            var nDefaultValue = _counter.CountForWrapper(defaultValue);
            // Fewer than half the cached values are the default (for example 4 of 10, since 8 <
            // 10), so the whole array is kept.
            if (nDefaultValue*2 < _counter.CacheSize)
            {
                return new RangeDataWrapperArray2DFrom1D(refMode, baseType,
                                                         FormulaNodeValueUtil.BuildArray(_arr, 0, _arr.Length,
                                                                                         _defaultValue), _vertical, _offsetInArr, _totalCount,
                                                         _indexD2, _countD2, defaultValue, _baseRow, _baseCol, _shiftRow, _shiftCol, false);
            }

            // Otherwise the array is trimmed to the span from the first to the last non-default
            // slot and the offset shifts by the trimmed start; a single non-default slot becomes
            // an isolated-value wrapper, and no non-default slot at all gives an empty wrapper.
            for (var start = 0; start < _arr.Length; start++)
            {
                if (_arr[start] != defaultValue)
                {
                    for (var end = _arr.Length - 1; end > start; end--)
                    {
                        if (_arr[end] != defaultValue)
                        {
                            return new RangeDataWrapperArray2DFrom1D(refMode, baseType,
                                                                     FormulaNodeValueUtil.BuildArray(_arr,
                                                                                                     start,
                                                                                                     end + 1,
                                                                                                     _defaultValue), _vertical,
                                                                     _offsetInArr - start,
                                                                     _totalCount, _indexD2, _countD2, defaultValue, _baseRow,
                                                                     _baseCol, _shiftRow, _shiftCol, false);
                        }
                    }
                    // Only one non-default slot: its range position is start - _offsetInArr along
                    // the main axis and _indexD2 across, with the dimension and position arguments
                    // ordered by orientation.
                    if (_vertical)
                    {
                        return new RangeDataWrapperIsolated(refMode, baseType, _arr[start], defaultValue, _totalCount,
                                                            _countD2, start - _offsetInArr, _indexD2, _baseRow,
                                                            _baseCol, _shiftRow, _shiftCol, false);
                    }
                    return new RangeDataWrapperIsolated(refMode, baseType, _arr[start], defaultValue, _countD2,
                                                        _totalCount, _indexD2, start - _offsetInArr, _baseRow, _baseCol,
                                                        _shiftRow, _shiftCol, false);
                }
            }

            if (_vertical)
            {
                return new RangeDataWrapperEmpty(defaultValue, refMode, baseType, _totalCount, _countD2);
            }
            return new RangeDataWrapperEmpty(defaultValue, refMode, baseType, _countD2, _totalCount);
        }

        /// <summary>
        /// Returns a one-row view sharing the array, or this when the range already has one row.
        /// Vertical: the view's window is the single slot for that row (offset row + _offsetInArr,
        /// length 1). Horizontal: _indexD2 - row is 0 only when the row is this line; otherwise the
        /// view's window is empty.
        /// </summary>
        public IWrapperValueCache GetSingleRow(int row)
        {
            if (_vertical)
            {
                if (_totalCount == 1)
                {
                    return this;
                }
                return new WrapperValueCache2DFrom1D(this, _wrapper, row + _offsetInArr, 1, _indexD2, _countD2);
            }
            if (_countD2 == 1)
            {
                return this;
            }
            return new WrapperValueCache2DFrom1D(this, _wrapper, _offsetInArr, _totalCount, _indexD2 - row, 1);
        }

        /// <summary>
        /// Mirror of GetSingleRow for one column: horizontal picks one slot, vertical keeps the
        /// line only when column equals _indexD2.
        /// </summary>
        public IWrapperValueCache GetSingleColumn(int column)
        {
            if (_vertical)
            {
                if (_countD2 == 1)
                {
                    return this;
                }
                return new WrapperValueCache2DFrom1D(this, _wrapper, _offsetInArr, _totalCount, _indexD2 - column, 1);
            }
            if (_totalCount == 1)
            {
                return this;
            }
            return new WrapperValueCache2DFrom1D(this, _wrapper, column + _offsetInArr, 1, _indexD2, _countD2);
        }

        /// <summary>
        /// Follows a move of the formula's base cell. Along the main axis the offset grows by the
        /// base delta: vertical with shiftRow, a base moving from row 10 to 12 adds 2, so range row
        /// r now reads the slot that held row r + 2. Across, _indexD2 drops by the delta, and the
        /// window empties once it leaves 0.._countD2-1. _end is recomputed in every case.
        /// </summary>
        public void Shift(FormulaCalcRelInfo relInfo)
        {
            if (_vertical)
            {
                if (_shiftRow)
                {
                    if (relInfo.BaseRow != _baseRow)
                    {
                        _offsetInArr += relInfo.BaseRow - _baseRow;
                        _baseRow = relInfo.BaseRow;
                        _start = Math.Max(0, _offsetInArr);
                    }
                }
                if (_shiftCol)
                {
                    if (relInfo.BaseColumn != _baseCol)
                    {
                        _indexD2 -= relInfo.BaseColumn - _baseCol;
                        _baseCol = relInfo.BaseColumn;
                    }
                }
            }
            else
            {
                if (_shiftCol)
                {
                    _offsetInArr += relInfo.BaseColumn - _baseCol;
                    _baseCol = relInfo.BaseColumn;
                    _start = Math.Max(0, _offsetInArr);
                }
                if (_shiftRow)
                {
                    if (relInfo.BaseRow != _baseRow)
                    {
                        _indexD2 -= relInfo.BaseRow - _baseRow;
                        _baseRow = relInfo.BaseRow;
                    }
                }
            }
            _end = _indexD2 < 0 || _indexD2 >= _countD2
                       ? _start
                       : Math.Min(_arr.Length, _offsetInArr + _totalCount);
        }

        /// <summary>
        /// Stores the default in unfilled slots from the cursor up to the target (row, column),
        /// counting each one, and leaves Current on the target. The slot under the cursor is
        /// overwritten unconditionally; later slots are written only if still null.
        /// </summary>
        public void CacheDefaultTo(int row, int column)
        {
            if (_vertical)
            {
                row += _offsetInArr;
                if (row > _cursor)
                {
                    if (_initDefault)
                    {
                        InitDefault(_wrapper.DefaultValue);
                    }
                    _arr[_cursor] = _defaultValue;
                    _counter.IncreaseDefaultValueCounter();
                    _cursor++;
                    if (row > _cursor)
                    {
                        while (true)
                        {
                            if (_arr[_cursor] == null)
                            {
                                _arr[_cursor] = _defaultValue;
                                _counter.IncreaseDefaultValueCounter();
                            }
                            _cursor++;
                            if (_cursor == row)
                            {
                                break;
                            }
                        }
                    }
                    _value = _arr[_cursor];
                }

                // The target lies after this column in its row, so its slot is padded too and the
                // cursor steps past it.
                if (column > _indexD2)
                {
                    if (_value == null)
                    {
                        if (_initDefault)
                        {
                            InitDefault(_wrapper.DefaultValue);
                        }
                        _arr[_cursor] = _defaultValue;
                        _counter.IncreaseDefaultValueCounter();
                    }
                    _cursor++;
                    _value = _arr[_cursor];
                }
            }
            else if (row > _indexD2)
            {
                // Horizontal target on a later row: every remaining slot of this line is padded.
                CacheDefaultToEnd();
            }
            else if (row == _indexD2)
            {
                // Target on this line: pad up to its column; rows before this line need nothing.
                column += _offsetInArr;

                if (column > _cursor)
                {
                    if (_initDefault)
                    {
                        InitDefault(_wrapper.DefaultValue);
                    }
                    _arr[_cursor] = _defaultValue;
                    _counter.IncreaseDefaultValueCounter();
                    _cursor++;
                    if (column > _cursor)
                    {
                        while (true)
                        {
                            if (_arr[_cursor] == null)
                            {
                                _arr[_cursor] = _defaultValue;
                                _counter.IncreaseDefaultValueCounter();
                            }
                            _cursor++;
                            if (_cursor == column)
                            {
                                break;
                            }
                        }
                    }
                    _value = _arr[_cursor];
                }
            }
        }

        public void CacheDefaultTo(int dataIndex)
        {
            int row, col;
            if (_vertical)
            {
                col = dataIndex%_countD2;
                row = dataIndex/_countD2;
            }
            else
            {
                col = dataIndex%_totalCount;
                row = dataIndex/_totalCount;
            }

            CacheDefaultTo(row, col);
        }

        /// <summary>
        /// Pads from the cursor to _end, overwriting the cursor slot and filling later slots only
        /// where null; does nothing once the cursor is at _end.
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
                    while (true)
                    {
                        if (_arr[_cursor] == null)
                        {
                            _arr[_cursor] = _defaultValue;
                            _counter.IncreaseDefaultValueCounter();
                        }
                        _cursor++;
                        if (_cursor == _end)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores what the counter returns for the value, which also becomes Current; the cursor
        /// must be on a slot of the window.
        /// </summary>
        public void SetCurrent(IFormulaCalcNode value)
        {
            _value = _counter.IncreaseCounter(value);
            _arr[_cursor] = _value;
        }

        /// <summary>
        /// Returns the cached slot when (row, column) is on this line and inside the window, which
        /// may still be null if not yet computed; otherwise returns the default, fetching it first
        /// if needed.
        /// </summary>
        public IFormulaCalcNode GetCache(int row, int column)
        {
            if (_vertical)
            {
                if (column == _indexD2)
                {
                    row += _offsetInArr;
                    if (row >= _start && row < _end)
                    {
                        return _arr[row];
                    }
                }
            }
            else
            {
                if (row == _indexD2)
                {
                    column += _offsetInArr;
                    if (column >= _start && column < _end)
                    {
                        return _arr[column];
                    }
                }
            }
            if (_initDefault)
            {
                InitDefault(_wrapper.DefaultValue);
            }
            return _defaultValue;
        }

        public IFormulaCalcNode GetCache(int dataIndex)
        {
            int row, col;
            if (_vertical)
            {
                col = dataIndex%_countD2;
                row = dataIndex/_countD2;
            }
            else
            {
                col = dataIndex%_totalCount;
                row = dataIndex/_totalCount;
            }

            return GetCache(row, col);
        }

        /// <summary>
        /// Writes the default at the main-axis position without checking the other coordinate or
        /// the window.
        /// </summary>
        public void CacheDefault(int row, int column)
        {
            if (_initDefault)
            {
                InitDefault(_wrapper.DefaultValue);
            }
            _arr[(_vertical ? row : column) + _offsetInArr] = _defaultValue;
            _counter.IncreaseDefaultValueCounter();
        }

        /// <summary>
        /// Vertical takes the row (dataIndex / _countD2), horizontal the column (dataIndex %
        /// _totalCount).
        /// </summary>
        public void CacheDefault(int dataIndex)
        {
            if (_initDefault)
            {
                InitDefault(_wrapper.DefaultValue);
            }
            if (_vertical)
            {
                _arr[dataIndex/_countD2 + _offsetInArr] = _defaultValue;
            }
            else
            {
                _arr[dataIndex%_totalCount + _offsetInArr] = _defaultValue;
            }
            _counter.IncreaseDefaultValueCounter();
        }

        /// <summary>
        /// Like SetCurrent but addressed by position; only the main-axis coordinate selects the
        /// slot.
        /// </summary>
        public void SetCache(int row, int column, IFormulaCalcNode value)
        {
            _arr[(_vertical ? row : column) + _offsetInArr] = _counter.IncreaseCounter(value);
        }

        public void SetCache(int dataIndex, IFormulaCalcNode value)
        {
            if (_vertical)
            {
                _arr[dataIndex/_countD2 + _offsetInArr] = _counter.IncreaseCounter(value);
            }
            else
            {
                _arr[dataIndex%_totalCount + _offsetInArr] = _counter.IncreaseCounter(value);
            }
        }

        /// <summary>
        /// Takes the default from the wrapper once and keeps the counter's SetDefault result;
        /// clearing _initDefault turns on default skipping in MoveNext.
        /// </summary>
        private void InitDefault(IFormulaCalcNode defaultValue)
        {
            _initDefault = false;
            _defaultValue = _counter.SetDefault(defaultValue);
        }
    }
}
