/*
 * Caches computed cell values for a rectangular range in a jagged array whose rows are allocated
 * only when first reached, mapping range coordinates to array indexes through row and column
 * offsets that Shift can move when the base cell changes. A caller resets the iterator, steps with
 * MoveNext or MoveTo to each slot that is still null or holds something other than the default
 * reference, and fills it with SetCurrent, SetCache or the CacheDefault methods, which all report
 * to a counter. Once the counter says the array is fully cached, ToWrapper turns it into a dense,
 * trimmed or empty range wrapper. Copies and single-row or single-column views work on the same
 * array.
 */
using System;
using System.Linq;
using PlatformDependent = Aspose.Cells.Internal.Porting.PalArrayUtil;

namespace Aspose.Cells.FormulaModel
{
    internal class WrapperValueCache2D:IWrapperValueCache
    {
        private readonly IRangeDataWrapperFormulaNode _wrapper;
        /// <summary>
        /// True until InitDefault runs, so the wrapper's DefaultValue is only requested the first
        /// time a default is actually needed.
        /// </summary>
        private bool _initDefault=true;
        /// <summary>
        /// Jagged value store indexed by array row, then array column; a null row or null slot
        /// means nothing has been cached there yet.
        /// </summary>
        private readonly IFormulaCalcNode[][] _arr;
        private readonly WrapperCacheCounter _counter;
        private readonly int _rowCount;
        private readonly int _colCount;
        /// <summary>
        /// Length given to every row array; this can exceed the visible column window, which is
        /// bounded by _colStart and _colEnd.
        /// </summary>
        private readonly int _rowDataLength;

        private readonly bool _shiftRow;
        private readonly bool _shiftCol;
        private int _baseRow;
        private int _baseCol;

        /// <summary>
        /// Added to a range row index to get the array row index, and subtracted to go back; the
        /// column offset works the same way.
        /// </summary>
        private int _offsetInArrRow;
        private int _offsetInArrCol;

        private int _rowIndex;
        private int _colIndex;

        /// <summary>
        /// Half-open window [_rowStart, _rowEnd) x [_colStart, _colEnd) of array indexes that the
        /// iterator and the fill methods are allowed to touch.
        /// </summary>
        private int _rowStart;
        private int _rowEnd;
        private int _colStart;
        private int _colEnd;

        /// <summary>
        /// Cells holding exactly this reference, compared by identity, count as cached defaults and
        /// are skipped by the iterator.
        /// </summary>
        private IFormulaCalcNode _defaultValue;
        private IFormulaCalcNode[] _currentRow;
        private IFormulaCalcNode _currentItem;

        public WrapperValueCache2D(IRangeDataWrapperFormulaNode wrapper,IFormulaCalcNode defaultValue)
        {
            _wrapper = wrapper;
            // Offsets cancel the wrapper's minimum indexes, e.g. a minimum row of 2 and a maximum
            // of 5 give an offset of -2 and four array rows.
            _offsetInArrRow = -wrapper.MinEnumerableRowIndex;
            _offsetInArrCol = -wrapper.MinEnumerableColumnIndex;
            _arr = new IFormulaCalcNode[wrapper.MaxEnumerableRowIndex + _offsetInArrRow + 1][];
            _rowDataLength = wrapper.MaxEnumerableColumnIndex + _offsetInArrCol + 1;
            // The counter is sized to the whole array area, which is the number of slots that must
            // be filled before ToWrapper will build anything.
            _counter = new WrapperCacheCounter(_arr.Length*_rowDataLength);

            _rowCount = wrapper.RowCount;
            _colCount = wrapper.ColumnCount;

            if (defaultValue != null)
            {
                InitDefault(defaultValue);
            }
            else
            {
                _initDefault = true;
            }

            _shiftRow = false;
            _shiftCol = false;
            _baseRow = 0;
            _baseCol = 0;

            _rowStart = 0;
            _colStart = 0;
            _colEnd = _rowDataLength;
            _rowEnd = _arr.Length;
        }

        /// <summary>
        /// Rebuilds a cache over an existing array with stored offsets and base cell, clamping the
        /// window to the array; used by GetCopy, so both caches read and write the same rows but
        /// keep separate counters.
        /// </summary>
        public WrapperValueCache2D(IFormulaCalcNode[][] arr,IRangeDataWrapperFormulaNode wrapper, IFormulaCalcNode defaultValue,
            int rowDataLength,int rowCount,int colCount, int offsetInArrRow,int offsetInArrCol, int baseRow, int baseCol,
            bool shiftRow, bool shiftCol)
        {
            _arr = arr;
            _wrapper = wrapper;
            _counter = new WrapperCacheCounter(_arr.Length * rowDataLength);
            if (defaultValue != null)
            {
                InitDefault(defaultValue);
            }
            else
            {
                _initDefault = true;
            }

            _rowCount = rowCount;
            _colCount = colCount;

            _rowDataLength = rowDataLength;

            _offsetInArrRow = offsetInArrRow;
            _offsetInArrCol = offsetInArrCol;
            _shiftRow = shiftRow;
            _shiftCol = shiftCol;
            _baseRow = baseRow;
            _baseCol = baseCol;

            // Example: offset -2, rowCount 10 and an array of 4 rows give _rowStart 0 and _rowEnd
            // min(4, 8) = 4.
            _rowStart = Math.Max(0, _offsetInArrRow);
            _colStart = Math.Max(_offsetInArrCol, 0);
            _colEnd = Math.Min(_rowDataLength,_offsetInArrCol+_colCount);
            // When the column window is empty, _rowEnd is set equal to _rowStart so iteration
            // produces no rows at all.
            if (_colStart < _colEnd)
            {
                _rowEnd = Math.Min(_arr.Length,_offsetInArrRow+_rowCount);
            }
            else
            {
                _rowEnd = _rowStart;
            }
        }

        public IWrapperValueCache GetCopy(IRangeDataWrapperFormulaNode wrapper)
        {
            return new WrapperValueCache2D(_arr, wrapper, _defaultValue, _rowDataLength, _rowCount, _colCount, _offsetInArrRow,
                _offsetInArrCol, _baseRow, _baseCol, _shiftRow, _shiftCol);
        }

        /// <summary>
        /// Positions the iterator just before the first slot of the window, so the first MoveNext
        /// lands on column _colStart; the first row is allocated here if missing.
        /// </summary>
        public void ResetIterator()
        {
            _rowIndex = _rowStart;

            if (_rowIndex >= _rowEnd)
            {
                // With no rows in the window, setting the column to the end makes the next
                // MoveNext fall through and report no more data.
                _colIndex = _colEnd;
            }
            else
            {
                _currentRow = _arr[_rowIndex];
                if (_currentRow == null)
                {
                    _currentRow = new IFormulaCalcNode[_rowDataLength];
                    _arr[_rowIndex] = _currentRow;
                }
                _colIndex = _colStart - 1;
            }
        }

        /// <summary>
        /// Advances to the next slot whose value is not the default reference; a null slot (when
        /// the default is non-null) stops the walk so the caller can compute and store it. A newly
        /// allocated row returns at once with Current null, because all its slots are uncached.
        /// </summary>
        public bool MoveNext()
        {
            if (MoveInRow())
            {
                return true;
            }
            _rowIndex++;
            if (_rowIndex>=_rowEnd)
            {
                return false;
            }

            _currentRow = _arr[_rowIndex];
            _colIndex = _colStart;
            if (_currentRow == null)
            {
                _currentRow = new IFormulaCalcNode[_rowDataLength];
                _arr[_rowIndex] = _currentRow;
                _currentItem = null;
                return true;
            }
            _currentItem = _currentRow[_colIndex];
            // Resolving the default here matters because the identity test just below compares
            // against _defaultValue.
            if (_initDefault)
            {
                InitDefault(_wrapper.DefaultValue);
            }

            if (!ReferenceEquals(_currentItem, _defaultValue))
            {
                return true;
            }

            if (MoveInRow())
            {
                return true;
            }

            _rowIndex++;
            // After the check above failed, the row index is below _rowEnd and grows by one, so an
            // equality test is enough to detect the end.
            if (_rowIndex == _rowEnd)
            {
                return false;
            }

            while (true)
            {
                _currentRow = _arr[_rowIndex];
                _colIndex = _colStart;
                if (_currentRow == null)
                {
                    _currentRow = new IFormulaCalcNode[_rowDataLength];
                    _arr[_rowIndex] = _currentRow;
                    _currentItem = null;
                    return true;
                }
                _currentItem = _currentRow[_colIndex];

                if (!ReferenceEquals(_currentItem, _defaultValue))
                {
                    return true;
                }

                if (MoveInRow())
                {
                    return true;
                }

                _rowIndex++;
                if (_rowIndex == _rowEnd)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Steps along the current row skipping default cells and returns false when _colEnd is
        /// reached; the first test uses &gt;= because ResetIterator may leave the column index
        /// already at the end.
        /// </summary>
        private bool MoveInRow()
        {
            _colIndex++;
            if (_colIndex >= _colEnd)
            {
                return false;
            }
            _currentItem = _currentRow[_colIndex];
            if (_initDefault)
            {
                InitDefault(_wrapper.DefaultValue);
            }

            if (!ReferenceEquals(_currentItem, _defaultValue))
            {
                return true;
            }
            // From here the index only grows one at a time from below _colEnd, so later end tests
            // use equality.
            _colIndex++;
            if (_colIndex == _colEnd)
            {
                return false;
            }
            while (true)
            {
                _currentItem = _currentRow[_colIndex];
                if (!ReferenceEquals(_currentItem, _defaultValue))
                {
                    return true;
                }
                _colIndex++;
                if (_colIndex == _colEnd)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Moves the iterator to a range cell, or to the first later slot that still needs a value,
        /// and returns false when no such slot remains in the window. A target above the window
        /// jumps to the start of the first window row, and a column past the window wraps to the
        /// next row.
        /// </summary>
        public bool MoveTo(int row, int col)
        {
            row += _offsetInArrRow;
            if (row >= _rowEnd)
            {
                _colIndex = _colEnd;
                return false;
            }
            if (row < _rowStart)
            {
                row = _rowStart;
                col = _offsetInArrCol;
            }
            else
            {
                col += _offsetInArrCol;
                if (col >= _colEnd)
                {
                    row += 1;
                    col = _offsetInArrCol;
                    if (row >= _rowEnd)
                    {
                        _colIndex = _colEnd;
                        return false;
                    }
                }
            }
            if (col < _colStart)
            {
                col = _colStart;
            }

            // Staying on the same row and column returns true without rereading the slot, keeping
            // the current item as it is.
            if (row == _rowIndex)
            {
                if (col == _colIndex)
                {
                    return true;
                }
                _colIndex = col;
            }
            else
            {
                _rowIndex = row;
                _currentRow = _arr[row];
                _colIndex = col;
                if (_currentRow == null)
                {
                    _currentRow = new IFormulaCalcNode[_rowDataLength];
                    _arr[row] = _currentRow;
                    _currentItem = null;
                    return true;
                }
            }
            
            _currentItem = _currentRow[_colIndex];
            if (_initDefault)
            {
                InitDefault(_wrapper.DefaultValue);
            }

            if (!ReferenceEquals(_currentItem, _defaultValue))
            {
                return true;
            }

            // The target holds the default, so the search continues forward from there just as in
            // normal iteration.
            return MoveNext();
        }

        /// <summary>
        /// Range cells are numbered row by row, e.g. with 3 columns index 7 is row 2, column 1.
        /// </summary>
        public bool MoveTo(int dataIndex)
        {
            return MoveTo(dataIndex/ _colCount, dataIndex%_colCount);
        }

        public IFormulaCalcNode Current
        {
            get { return _currentItem; }
        }

        public int RowIndex
        {
            get { return _rowIndex - _offsetInArrRow; }
        }

        public int ColumnIndex
        {
            get { return _colIndex - _offsetInArrCol; }
        }

        /// <summary>
        /// Inverse of the decomposition in MoveTo(int): array row 3 with row offset 1 and array
        /// column 1 with column offset 0 give (3-1)*3 + 1 = 7 for a 3-column range.
        /// </summary>
        public int DataIndex
        {
            get { return ((_rowIndex - _offsetInArrRow)*_colCount) + _colIndex - _offsetInArrCol; }
        }

        /// <summary>
        /// Produces a compact wrapper from the cached values, or null while the counter reports
        /// slots still unfilled or when no default can be resolved without recursion.
        /// </summary>
        public IRangeDataWrapperFormulaNode ToWrapper(FormulaCalcRelInfo relInfo, RefMode refMode, FormulaNodeType baseType)
        {
            if (!_counter.FullyCached)
            {
                return null;
            }
            IFormulaCalcNode wrapperDefault = null;
            int defaultCount;
            int dataCount;
            // For a shared formula cache the covered area grows along each shiftable axis, e.g. 5
            // rows with a 3-row range formula area become 5 + 3 - 1 = 7 rows.
            if (relInfo.CacheForShare)
            {
                var rowCount = _wrapper.RowCount;
                var colCount = _wrapper.ColumnCount;
                if (_wrapper.ShiftableRowForRangeFormula && !relInfo.RangeFormulaArea.IsSingleRow)
                {
                    rowCount += relInfo.RangeFormulaArea.Height - 1;
                }
                if (_wrapper.ShiftableColumnForRangeFormula && !relInfo.RangeFormulaArea.IsSingleColumn)
                {
                    colCount += relInfo.RangeFormulaArea.Width - 1;
                }
                dataCount = rowCount*colCount;
            }
            else
            {
                dataCount = _wrapper.DataCount;
            }
            // Cells of the range outside the array are never stored and are implicitly default, so
            // they are added to the cached default count: 100 cells, a 40-slot cache and 10 cached
            // defaults give 90 + 10 = 70... computed as (100 - 40) + 10 = 70.
            if (dataCount > _counter.CacheSize)
            {
                if (_defaultValue == null)
                {
                    _defaultValue = _wrapper.DefaultValueWithoutRecursion;
                    if (_defaultValue == null)
                    {
                        return null;
                    }
                }
                wrapperDefault = _defaultValue;
                defaultCount = (dataCount - _counter.CacheSize) + _counter.CountForWrapper(wrapperDefault);
            }
            else
            {
                // When the range fits in the array, the counter's significant value is preferred
                // as the wrapper default, falling back to the cache's own default.
                wrapperDefault = _counter.SignificantValue;
                if (wrapperDefault == null)
                {
                    wrapperDefault = _defaultValue;
                }
                defaultCount = _counter.CountForWrapper(wrapperDefault);
            }

            // If defaults fill less than half the cache (e.g. 15 of 40, since 30 < 40), a dense 2D
            // wrapper over a rebuilt array is used; otherwise the trimmed sparse form below is
            // built.
            if (((defaultCount << 1) < _counter.CacheSize))
            {
                return new RangeDataWrapperArray2D(refMode, baseType, FormulaNodeValueUtil.BuildArray(_arr, _defaultValue), _offsetInArrRow,
                    _offsetInArrCol,
                    null, _rowCount, _colCount, wrapperDefault, _baseRow, _baseCol, _shiftRow, _shiftCol, _rowDataLength, false);
            }
            if (wrapperDefault == null)
            {
                wrapperDefault = _defaultValue;
            }

            return ToWrapper(refMode, baseType, _arr, _rowDataLength, wrapperDefault, _offsetInArrRow, _offsetInArrCol, _rowCount,
                _colCount,
                _baseRow, _baseCol, _shiftRow, _shiftCol);
        }

        /// <summary>
        /// Builds a wrapper that stores, for each row from the first to the last row with any
        /// non-default value, only the span from its first to its last non-default entry. Leading
        /// and trailing all-default rows are dropped and rows that are wholly default in between
        /// stay null in the per-row list.
        /// </summary>
        internal static IRangeDataWrapperFormulaNode ToWrapper(RefMode refMode, FormulaNodeType baseType, IFormulaCalcNode[][] arr,
            int rowDataLength, IFormulaCalcNode defaultValue, int offsetInArrRow, int offsetInArrCol, int rowCount, int colCount,
            int baseRow, int baseCol, bool shiftRow, bool shiftCol)
        {
            int st = -1;
            int i = 0;
            IFormulaCalcNode[] renode;
            
            //iterate row
            while (true)
            {
                renode = arr[i];
                for (int j = 0; j < rowDataLength; j++)
                {
                    if (!ReferenceEquals(renode[j], defaultValue))
                    {
                        st = j;
                        break;
                    }
                }
                if (st > -1)
                {
                    break;
                }
                i++;
                if (i == arr.Length)
                {
                    return new RangeDataWrapperEmpty(defaultValue, refMode, baseType, rowCount, colCount);
                }
            }
            var wrappers = new IFormulaArray1DWrapper[arr.Length - i];
            var ND = ToWrapperArrayRow(st, renode, rowDataLength, defaultValue);
            var maxColCount = ND.Length;
            wrappers[0] = FormulaNodeValueUtil.BuildArray(ND, 0, ND.Length, defaultValue);
            // Per-row start columns; stays null while every row with values starts at column st,
            // so a single offset of st describes all rows.
            int[] ns = null;
            int minRow = i;
            int valueMaxRowIndex = i;
            for (i = i + 1; i < arr.Length; i++)
            {
                renode = arr[i];
                for (int j = 0; j < rowDataLength; j++)
                {
                    if (!ReferenceEquals(renode[j], defaultValue))
                    {
                        valueMaxRowIndex = i;
                        if (ns != null)
                        {
                            ns[i - minRow] = j;
                        }
                        else if (j != st)
                        {
                            ns = new int[arr.Length - minRow];
                            // The first row with a different start column creates the list and
                            // back-fills all earlier rows with st.
                            PlatformDependent.Fill(ns, 0, (i - minRow), st);
                            ns[i - minRow] = j;
                            // Shifts the width so far from being measured from st to being
                            // measured from column 0, matching the absolute starts that ns now
                            // records.
                            maxColCount += st;
                        }
                        ND = ToWrapperArrayRow(j, renode, rowDataLength, defaultValue);
                        wrappers[i - minRow] = FormulaNodeValueUtil.BuildArray(ND, 0, ND.Length, defaultValue);
                        maxColCount = Math.Max(maxColCount, j + ND.Length);
                        break;
                    }
                }
            }
            // Only one row holds values, so a 2D view over a single 1D array is enough.
            if (valueMaxRowIndex == minRow)
            {
                return new RangeDataWrapperArray2DFrom1D(refMode, baseType, wrappers[0], false, offsetInArrCol - st, colCount,
                    minRow - offsetInArrRow, rowCount, defaultValue, baseRow, baseCol, shiftRow, shiftCol, false);
            }
            // Trailing rows that are entirely default are cut off from both the row list and the
            // start-column list.
            if (valueMaxRowIndex < (arr.Length - 1))
            {
                var wps = new IFormulaArray1DWrapper[valueMaxRowIndex - minRow + 1];
                Array.Copy(wrappers, 0, wps, 0, wps.Length);
                wrappers = wps;
                if (ns != null)
                {
                    var cs = new int[wrappers.Length];
                    Array.Copy(ns, 0, cs, 0, cs.Length);
                    ns = cs;
                }
            }
            // A one-column range is exposed through the 1D-from-2D wrapper rather than a 2D one.
            if (colCount==1)
            {
                return new RangeDataWrapperArray1DFrom2D(refMode, baseType, new FormulaArray2DOf1Ds(wrappers),
                offsetInArrRow - minRow, ns == null ? offsetInArrCol - st : offsetInArrCol, ns, true, rowCount,
                defaultValue, baseRow, baseCol, shiftRow, shiftCol, maxColCount, false);
            }
            return new RangeDataWrapperArray2D(refMode, baseType, new FormulaArray2DOf1Ds(wrappers),
                offsetInArrRow - minRow, ns == null ? offsetInArrCol - st : offsetInArrCol, ns, rowCount, colCount,
                defaultValue, baseRow, baseCol, shiftRow, shiftCol, maxColCount, false);
        }

        
        /// <summary>
        /// Returns the part of a row from subIndex, which must be the first non-default entry,
        /// through its last non-default entry. Example: [d, A, B, d, d] with subIndex 1 scans back
        /// past two defaults and copies [A, B]. When subIndex is 0 and the last entry is not
        /// default, the row array itself is returned, not a copy.
        /// </summary>
        private static IFormulaCalcNode[] ToWrapperArrayRow(int subIndex,IFormulaCalcNode[] rowData,int rowDataLength,
            IFormulaCalcNode defaultValue)
        {
            int endIndex = rowDataLength - 1;
            if (endIndex <= subIndex)
            {
                if (subIndex == 0)
                {
                    return rowData;
                }
                // subIndex is at the last position, so the span is that single entry.
                return new[] {rowData[endIndex]};
            }
            if (!ReferenceEquals(rowData[endIndex], defaultValue))
            {
                if (subIndex == 0)
                {
                    return rowData;
                }
                var data = new IFormulaCalcNode[endIndex-subIndex+1];
                Array.Copy(rowData, subIndex, data, 0, data.Length);
                return data;
            }
            // The scan cannot pass subIndex because that entry is non-default; reaching it means
            // the span is a single entry.
            while (true)
            {
                endIndex--;
                if (endIndex == subIndex)
                {
                    return new[] { rowData[endIndex] };
                }
                if (!ReferenceEquals(rowData[endIndex], defaultValue))
                {
                    var data = new IFormulaCalcNode[endIndex - subIndex + 1];
                    Array.Copy(rowData, subIndex, data, 0, data.Length);
                    return data;
                }
            }
        }

        /// <summary>
        /// Rows outside the window get an empty cache of default values; others get a 1D cache over
        /// the same row array that reports to this cache's counter.
        /// </summary>
        public IWrapperValueCache GetSingleRow(int row)
        {
            row += _offsetInArrRow;
            if (row < _rowStart || row >= _rowEnd)
            {
                return new WrapperValueCacheEmpty(_defaultValue, 1, _colCount);
            }
            return new WrapperValueCache1D(_arr[row], _wrapper, _defaultValue, _offsetInArrCol, _colCount, _baseCol, false, _shiftCol, _counter);
        }

        /// <summary>
        /// Columns outside the window get an empty cache; others get a column view over the shared
        /// array and counter.
        /// </summary>
        public IWrapperValueCache GetSingleColumn(int column)
        {
            column += _offsetInArrCol;
            if (column < _colStart || !(column < _colEnd))
            {
                return new WrapperValueCacheEmpty(_defaultValue, _rowCount, 1);
            }
            return new WrapperValueCache1DFrom2D(_arr,_wrapper,_defaultValue,_offsetInArrRow,
                _offsetInArrCol,_rowCount,_rowDataLength,_baseRow,_baseCol,_shiftRow,_shiftCol,_counter);
        }

        /// <summary>
        /// Moves the window when the formula is evaluated at another base cell, only along axes
        /// marked shiftable. Example: base row 10, offset 0 and a new base row 12 give offset 2, so
        /// range row 0 now maps to array row 2.
        /// </summary>
        public void Shift(FormulaCalcRelInfo relInfo)
        {
            if (_shiftRow && relInfo.BaseRow != _baseRow)
            {
                _offsetInArrRow += relInfo.BaseRow - _baseRow;
                _baseRow = relInfo.BaseRow;
                _rowStart = Math.Max(0, _offsetInArrRow);
                _rowEnd = Math.Min(_arr.Length, _offsetInArrRow + _rowCount);
            }
            if (_shiftCol && relInfo.BaseColumn != _baseCol)
            {
                _offsetInArrCol += relInfo.BaseColumn - _baseCol;
                _baseCol = relInfo.BaseColumn;
                _colStart = Math.Max(_offsetInArrCol, 0);
                _colEnd = Math.Min(_rowDataLength, _offsetInArrCol + _colCount);
                // An empty column window makes the row window empty as well, so iteration stops at
                // once.
                if (_colStart >= _colEnd)
                {
                    _rowEnd = _rowStart;
                }
            }
        }

        /// <summary>
        /// Stores the default into every uncached slot from the current position up to, but not
        /// including, the target cell, then positions the iterator on the target. Rows passed on
        /// the way are filled across the whole column window, and each stored default is counted.
        /// </summary>
        public void CacheDefaultTo(int row, int column)
        {
            row += _offsetInArrRow;
            int startIndex = _colIndex;
            if (row > _rowIndex)
            {
                if (_initDefault)
                {
                    InitDefault(_wrapper.DefaultValue);
                }
                // The slot at the current position is written and counted without a null check;
                // the rest of the row is filled only where slots are null.
                _currentRow[startIndex] = _defaultValue;
                startIndex++;
                _counter.IncreaseDefaultValueCounter();
                if (startIndex < _colEnd)
                {
                    while (true)
                    {
                        if (_currentRow[startIndex] == null)
                        {
                            _currentRow[startIndex] = _defaultValue;
                            _counter.IncreaseDefaultValueCounter();
                        }
                        startIndex++;
                        if (startIndex == _colEnd)
                        {
                            break;
                        }
                    }
                }
                int num = _rowIndex + 1;
                startIndex = _colStart;

                if (num < row)
                {
                    while (true)
                    {
                        _currentRow = _arr[num];
                        if (_currentRow == null)
                        {
                            _currentRow = new IFormulaCalcNode[_rowDataLength];
                            _arr[num] = _currentRow;
                            // A new row is filled over the window in one pass and counted in bulk,
                            // e.g. a window of columns 2 to 6 adds 4 defaults.
                            PlatformDependent.Fill(_currentRow, _colStart, _colEnd, _defaultValue);
                            _counter.IncreaseDefaultValueCounter(_colEnd - _colStart);
                        }
                        else
                        {
                            while (true)
                            {
                                if (_currentRow[startIndex] == null)
                                {
                                    _currentRow[startIndex] = _defaultValue;
                                    _counter.IncreaseDefaultValueCounter();
                                }
                                startIndex++;
                                if (startIndex == _colEnd)
                                {
                                    break;
                                }
                            }
                            startIndex = _colStart;
                        }
                        num++;
                        if (num == row)
                        {
                            break;
                        }
                    }
                }
                _rowIndex = num;
                // The target row lies past the array, so there is no slot to stand on and Current
                // becomes null.
                if (num >= _arr.Length)
                {
                    _currentItem = null;
                    _colIndex = startIndex;
                    return;
                }
                _currentRow = _arr[num];
                if (_currentRow == null)
                {
                    _currentRow = new IFormulaCalcNode[_rowDataLength];
                    _arr[num] = _currentRow;
                }
            }
            column += _offsetInArrCol;
            // On the target row filling starts at the current column if the row did not change, or
            // at _colStart after moving down.
            if (startIndex < column)
            {
                if (_initDefault)
                {
                    InitDefault(_wrapper.DefaultValue);
                }

                while (true)
                {
                    if (_currentRow[startIndex] == null)
                    {
                        _currentRow[startIndex] = _defaultValue;
                        _counter.IncreaseDefaultValueCounter();
                    }

                    startIndex++;
                    if (startIndex == column)
                    {
                        break;
                    }
                }
            }
            // The target column can be at the row's end, in which case Current is null.
            _currentItem = startIndex < _rowDataLength ? _currentRow[startIndex] : null;
            _colIndex = startIndex;
        }

        public void CacheDefaultTo(int dataIndex)
        {
            CacheDefaultTo(dataIndex / _colCount, dataIndex % _colCount);
        }

        /// <summary>
        /// Fills every remaining uncached slot from the current position to the end of the window
        /// with the default and leaves the iterator past the last row.
        /// </summary>
        public void CacheDefaultToEnd()
        {
            int colIndex = _colIndex;
            if (colIndex < _colEnd)
            {
                if (_initDefault)
                {
                    InitDefault(_wrapper.DefaultValue);
                }
                while (true)
                {
                    if (_currentRow[colIndex] == null)
                    {
                        _currentRow[colIndex] = _defaultValue;
                        _counter.IncreaseDefaultValueCounter();
                    }
                    colIndex++;
                    if (colIndex == _colEnd)
                    {
                        break;
                    }
                }
            }

            // Later rows are filled from _colStart; a missing row is allocated and filled in one
            // pass.
            int rowIndex = _rowIndex + 1;
            colIndex = _colStart;

            if (rowIndex < _rowEnd)
            {
                if (_initDefault)
                {
                    InitDefault(_wrapper.DefaultValue);
                }
                while (true)
                {
                    _currentRow = _arr[rowIndex];
                    if (_currentRow == null)
                    {
                        _currentRow = new IFormulaCalcNode[_rowDataLength];
                        _arr[rowIndex] = _currentRow;
                        PlatformDependent.Fill(_currentRow, _colStart, _colEnd, _defaultValue);
                        _counter.IncreaseDefaultValueCounter(_colEnd-_colStart);
                    }
                    else
                    {
                        while (true)
                        {
                            if (_currentRow[colIndex] == null)
                            {
                                _currentRow[colIndex] = _defaultValue;
                                _counter.IncreaseDefaultValueCounter();
                            }
                            colIndex++;
                            if (colIndex == _colEnd)
                            {
                                break;
                            }
                        }
                        colIndex = _colStart;
                    }
                    rowIndex++;
                    if (rowIndex == _rowEnd)
                    {
                        break;
                    }
                }
            }
            _rowIndex = rowIndex;
            _colIndex = colIndex;
        }

        /// <summary>
        /// Stores whatever the counter returns for the value both in the current slot and as
        /// Current, so the two stay the same reference.
        /// </summary>
        public void SetCurrent(IFormulaCalcNode value)
        {
            _currentItem = _counter.IncreaseCounter(value);
            _currentRow[_colIndex] = _currentItem;
        }

        /// <summary>
        /// Reads a cached value by range coordinates; cells outside the window read as the default,
        /// and null means the cell has not been computed. A missing row is allocated on this read
        /// and reported as null.
        /// </summary>
        public IFormulaCalcNode GetCache(int row, int column)
        {
            row += _offsetInArrRow;
            if (row< 0 || row >= _rowEnd)
            {
                if (_initDefault)
                {
                    InitDefault(_wrapper.DefaultValue);
                }
                return _defaultValue;
            }
            column += _offsetInArrCol;
            if (column < _colStart || column >= _colEnd)
            {
                if (_initDefault)
                {
                    InitDefault(_wrapper.DefaultValue);
                }
                return _defaultValue;
            }
            if (_arr[row] == null)
            {
                _arr[row] = new IFormulaCalcNode[_rowDataLength];
                return null;
            }
            return _arr[row][column];
        }

        public IFormulaCalcNode GetCache(int dataIndex)
        {
            return GetCache(dataIndex / _colCount, dataIndex % _colCount);
        }

        /// <summary>
        /// Writes with no window check, so the cell must be inside the array and its row already
        /// allocated.
        /// </summary>
        public void CacheDefault(int row, int column)
        {
            if (_initDefault)
            {
                InitDefault(_wrapper.DefaultValue);
            }
            _arr[row + _offsetInArrRow][column + _offsetInArrCol] = _defaultValue;
            _counter.IncreaseDefaultValueCounter();
        }

        public void CacheDefault(int dataIndex)
        {
            CacheDefault(dataIndex / _colCount, dataIndex % _colCount);
        }

        /// <summary>
        /// Like CacheDefault, this needs an allocated row inside the array; the stored reference is
        /// the one the counter returns.
        /// </summary>
        public void SetCache(int row, int column, IFormulaCalcNode value)
        {
            _arr[row + _offsetInArrRow][column + _offsetInArrCol] = _counter.IncreaseCounter(value);
        }

        public void SetCache(int dataIndex, IFormulaCalcNode value)
        {
            SetCache(dataIndex/_colCount, dataIndex%_colCount, value);
        }

        /// <summary>
        /// Registers the default with the counter and keeps the reference it returns, which every
        /// identity test in this class compares against.
        /// </summary>
        private void InitDefault(IFormulaCalcNode defaultValue)
        {
            _initDefault = false;
            _defaultValue = _counter.SetDefault(defaultValue);
        }
    }
}
