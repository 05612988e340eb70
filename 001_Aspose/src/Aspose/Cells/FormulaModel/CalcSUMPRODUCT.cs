/*
 * Computes a SUMPRODUCT over one-dimensional argument ranges. It walks each range wrapper's sparse
 * iterator in turn and builds per-slot results in a buffer shared across wrappers; cells the
 * iterator skips take the wrapper's default value. The abstract base holds the shared cursor state
 * and the checks every walk uses: ResetForWrapper before each wrapper, CheckDefault to read the
 * default lazily, CheckCurrent and CheckError for each visited cell, OnError to stop at the first
 * error node, and OnAllZero when a zero result is already certain. CalcSUMPRODUCT1DVH maps column
 * positions on one row to slots, and CalcSUMPRODUCT1DVV maps row positions in one column. Each
 * Calc returns the node left in _res on an early exit, or else the sum of slots _startOfArr
 * through _maxOfArr.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    internal abstract class CalcSUMPRODUCT
    {
        #region Fields

        /// <summary>
        /// Context passed to every GetSingleValue and RangeDataWrapperUtil.Process call.
        /// </summary>
        protected readonly FormulaCalcRelInfo _relInfo;
        /// <summary>
        /// Argument ranges, visited in array order; _wSN indexes the one being walked.
        /// </summary>
        protected readonly IRangeDataWrapperFormulaNode[] _wrappers;

        /// <summary>
        /// Index of the wrapper being walked; OnError and OnAllZero push it to _wrappers.Length.
        /// </summary>
        protected int _wSN;
        /// <summary>
        /// Set true at the start of Calc; FillDefault in the vertical walk reads it to assign into
        /// a slot rather than multiply into it.
        /// </summary>
        protected bool _firstWrapper;
        /// <summary>
        /// True while the cursor is inside the array's slot span, so visited cells feed slots.
        /// </summary>
        protected bool _inArr;
        /// <summary>
        /// True once the last slot has been filled; later cells only need error and gap checks.
        /// </summary>
        protected bool _finishArr;

        /// <summary>
        /// True while the wrapper's default value is still unread and gaps between visited cells
        /// must be watched; reading the default clears it.
        /// </summary>
        protected bool _checkDefault;
        /// <summary>
        /// Stays true unless the default is a non-zero number; with a zero default, every product
        /// that touches a skipped cell is zero.
        /// </summary>
        protected bool _zeroDefault;
        /// <summary>
        /// Numeric default for skipped cells, 0 for non-numeric or zero defaults.
        /// </summary>
        protected double _dvDefault;
        protected IRangeDataWrapperFormulaNode _wrapper;
        /// <summary>
        /// Last evaluated node; on an early exit it is the node Calc returns.
        /// </summary>
        protected IFormulaCalcNode _res;
        /// <summary>
        /// Numeric value of the current cell set by CheckCurrent, 0 when the cell is not numeric.
        /// </summary>
        protected double _dv;

        #endregion

        #region Methods

        /// <summary>
        /// Walks all wrappers and returns an error node, zero, or the summed slot values.
        /// </summary>
        public abstract IFormulaCalcNode Calc();

        #endregion

        #region Constructors

        /// <summary>
        /// Keeps the wrapper array by reference; nothing is evaluated until Calc.
        /// </summary>
        protected CalcSUMPRODUCT(IRangeDataWrapperFormulaNode[] wrappers, FormulaCalcRelInfo relInfo)
        {
            _relInfo = relInfo;
            _wrappers = wrappers;
        }

        #endregion

        /// <summary>
        /// Prepares the per-wrapper state and rewinds the iterator. When the enumerable area
        /// reaches row 0, the last row and the last column, the default is left for CheckDefault to
        /// read at the first gap; otherwise it is read at once. Example: RowCount 4, ColumnCount 3,
        /// enumerable rows 0 to 3 and max column 2 give a lazy read, while a max row of 2 reads the
        /// default here.
        /// </summary>
        protected virtual void ResetForWrapper()
        {
            _finishArr = false;
            _checkDefault = true;
            _zeroDefault = true;
            _dvDefault = 0;
            _wrapper = _wrappers[_wSN];
            _wrapper.ResetIterator();
            if (!(_wrapper.MinEnumerableRowIndex <= 0 &&
                _wrapper.MaxEnumerableRowIndex >= _wrapper.RowCount - 1 && _wrapper.MaxEnumerableColumnIndex >= _wrapper.ColumnCount - 1))
            {
                _checkDefault = false;
                _res = _wrapper.DefaultValue.GetSingleValue(_relInfo);
                // An error default is not raised here: _checkDefault goes back to true so
                // CheckDefault raises it only when a skipped cell needs it. A numeric default
                // other than the shared zero node sets _dvDefault, and only a non-zero one clears
                // _zeroDefault.
                if (_res.IsErrorNode)
                {
                    _checkDefault = true;
                } else if (_res != FormulaCalcNodeDouble.VALUENODE_ZERO && _res.IsNumericNode)
                {
                    _dvDefault = ((FormulaCalcNodeDouble)_res).DoubleValue;
                    if (_dvDefault != 0)
                    {
                        _zeroDefault = false;
                    }
                }
            }
        }

        /// <summary>
        /// Called when every product is already known to be zero. The rest of the current wrapper
        /// and every later wrapper are scanned only for errors, and the first error wins through
        /// OnError; otherwise _res becomes the zero node.
        /// </summary>
        protected void OnAllZero()
        {
            var checker = new StatisticsAlgorithmCheckError();
            // The current wrapper is scanned passing its pending _checkDefault flag; later
            // wrappers use the overload without it.
            _res = RangeDataWrapperUtil.Process(_wrapper, checker, _relInfo, true, false, _checkDefault);
            if (_res != null && _res.IsErrorNode)
            {
                OnError();
                return;
            }
            // Only wrappers after the current one remain; with none left, the loop is skipped.
            _wSN++;
            if (_wSN < _wrappers.Length)
            {
                // Each remaining wrapper is made current and scanned; the loop ends after the last
                // one or at the first error.
                while (true)
                {
                    _wrapper = _wrappers[_wSN];
                    _res = RangeDataWrapperUtil.Process(_wrapper, checker, _relInfo, true, true);
                    if (_res != null && _res.IsErrorNode)
                    {
                        OnError();
                        return;
                    }
                    _wSN++;
                    if (_wSN == _wrappers.Length)
                    {
                        break;
                    }
                }
            }
            // No error anywhere, so the whole SUMPRODUCT is zero.
            _res = FormulaCalcNodeDouble.VALUENODE_ZERO;
        }

        /// <summary>
        /// Marks the current wrapper and every later one idle and leaves _wSN at _wrappers.Length,
        /// keeping the error node in _res for the caller to return. Example: with 3 wrappers and an
        /// error in wrapper 1, wrappers 1 and 2 become idle and _wSN ends at 3.
        /// </summary>
        private void OnError()
        {
            _wrapper.IsIdle = true;
            _wSN++;
            if (_wSN < _wrappers.Length)
            {
                while (true)
                {
                    _wrappers[_wSN].IsIdle = true;
                    _wSN++;
                    if (_wSN == _wrappers.Length)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the default value once and clears _checkDefault. Returns true after OnError when
        /// the default is an error; otherwise it records a numeric default and returns false,
        /// leaving a non-numeric default as 0.
        /// </summary>
        protected bool CheckDefault()
        {
            _checkDefault = false;
            _res = _wrapper.DefaultValue.GetSingleValue(_relInfo);
            if (_res.IsErrorNode)
            {
                OnError();
                return true;
            } if (_res != FormulaCalcNodeDouble.VALUENODE_ZERO && _res.IsNumericNode)
            {
                _dvDefault = ((FormulaCalcNodeDouble) _res).DoubleValue;
                if (_dvDefault != 0)
                {
                    _zeroDefault = false;
                }
            }
            return false;
        }

        /// <summary>
        /// Evaluates the current cell. Returns true after OnError for an error node; otherwise
        /// returns false with _dv holding the number, or 0 for the zero node and non-numeric
        /// values.
        /// </summary>
        protected bool CheckCurrent()
        {
            _res = _wrapper.Current.GetSingleValue(_relInfo);
            if (_res.IsErrorNode)
            {
                OnError();
                return true;
            } 
            if (_res != FormulaCalcNodeDouble.VALUENODE_ZERO && _res.IsNumericNode)
            {
                _dv = ((FormulaCalcNodeDouble)_res).DoubleValue;
                return false;
            }
            _dv = 0;
            return false;
        }

        /// <summary>
        /// Evaluates the current cell only to catch an error; used for cells whose value does not
        /// enter a slot.
        /// </summary>
        protected bool CheckError()
        {
            _res = _wrapper.Current.GetSingleValue(_relInfo);
            if (_res.IsErrorNode)
            {
                OnError();
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Horizontal walk: wrapper cells on row _rowUsed map to slots through ColumnIndex -
    /// _offsetATW. Cells on other rows, or past the array's last slot, are only checked for errors
    /// and for gaps that expose the default.
    /// </summary>
    internal class CalcSUMPRODUCT1DVH : CalcSUMPRODUCT1DW
    {
        #region Fileds

        /// <summary>
        /// Row whose cells feed the slots; reaching a later row means the rest of the array comes
        /// from the default.
        /// </summary>
        private readonly int _rowUsed;
        private readonly int _rowCount;

        /// <summary>
        /// Row the cursor is tracked on, advanced when _nextIndex wraps at _wrapperSize.
        /// </summary>
        private int _currRow;

        #endregion

        #region Constructors

        public CalcSUMPRODUCT1DVH(IRangeDataWrapperFormulaNode[] wrappers, FormulaCalcRelInfo relInfo,int minCol, int maxCol,
            int rowIndex,int rowCount, int colCount)
            : base(wrappers, relInfo, minCol, maxCol, colCount)
        {
            _rowUsed = rowIndex;
            _rowCount = rowCount;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Also rewinds the tracked row and the expected next column, so each wrapper starts at its
        /// first cell.
        /// </summary>
        protected override void ResetForWrapper()
        {
            base.ResetForWrapper();
            _currRow = 0;
            _nextIndex = 0;
        }

        /// <summary>
        /// Each wrapper moves through three states: before the array (neither flag set), inside it
        /// (_inArr) and past it (_finishArr). _nextIndex holds the next expected position; when the
        /// iterator jumps beyond it, skipped cells exist and the default must be read.
        /// FinishWrapper runs after each wrapper, and a true result from any check ends Calc with
        /// _res.
        /// </summary>
        public override IFormulaCalcNode Calc()
        {
            _wSN = 0;
            _firstWrapper = true;
            for (; _wSN < _wrappers.Length; _wSN++)
            {
                ResetForWrapper();
                while (_wrapper.MoveNext())
                {
                    if (_inArr)
                    {
                        // A later row means no stored cell remains for the rest of the array, so
                        // those slots take the default; the cell itself is only checked for
                        // errors.
                        _currRow = _wrapper.RowIndex;
                        if (_currRow > _rowUsed) //out over
                        {
                            if (_checkDefault && CheckDefault())
                            {
                                return _res;
                            }
                            if (CheckError())
                            {
                                return _res;
                            }
                            if (FillDefaultToEnd())
                            {
                                return _res;
                            }
                        }
                        else //at current row or know checkDefault false
                        {
                            // A slot past _nextIndex means cells were skipped and hold the
                            // default.
                            _currIndex = _wrapper.ColumnIndex - _offsetATW;
                            if (_currIndex > _nextIndex)
                            {
                                if (_checkDefault && CheckDefault())
                                {
                                    return _res;
                                }
                                // The cell lies beyond the last slot, so it is only checked for
                                // errors; the remaining slots get the default and the walk moves
                                // to the next cell.
                                if (_currIndex > _maxOfArr)
                                {
                                    if (CheckError())
                                    {
                                        return _res;
                                    }
                                    if (FillDefaultToEnd())
                                    {
                                        return _res;
                                    }
                                    continue;
                                }
                                FillDefaultToCurrent();
                            }
                            if (CheckCurrent())
                            {
                                return _res;
                            }
                            FillCurrent();
                            // After the last slot the walk switches to the finished state. While
                            // gaps are still watched, adding _offsetATW + 1 turns the slot index
                            // back into the wrapper column after it, wrapping to the next row at
                            // _wrapperSize.
                            if (_currIndex == _maxOfArr) //end of array in row
                            {
                                _inArr = false;
                                _finishArr = true;
                                if (_checkDefault)
                                {
                                    _nextIndex += _offsetATW + 1;
                                    if (_nextIndex == _wrapperSize)
                                    {
                                        _currRow++;
                                        _nextIndex = 0;
                                    }
                                }
                            }
                            else
                            {
                                // Not at the end, so the next slot is expected.
                                _nextIndex++;
                            }
                        }
                    }
                    else if (_finishArr)
                    {
                        // Past the array, a row or column gap still means skipped default cells,
                        // so the default is read (it may be an error). With no gap, the expected
                        // column advances and wraps to the next row at _wrapperSize.
                        if (_checkDefault)
                        {
                            //next of array not single
                            if (_wrapper.RowIndex > _currRow)
                            {
                                if (CheckDefault())
                                {
                                    return _res;
                                }
                            } else if (_nextIndex < _wrapper.ColumnIndex)
                            {
                                if (CheckDefault())
                                {
                                    return _res;
                                }
                            }
                            else
                            {
                                _nextIndex++;
                                if (_nextIndex == _wrapperSize)
                                {
                                    _currRow++;
                                    _nextIndex = 0;
                                }
                            }
                        }
                        // Past the array, a cell only matters if it is an error.
                        if (CheckError())
                        {
                            return _res;
                        }
                    }
                    else
                    {
                        // Before the array, a row or column gap triggers the default read; then
                        // _currRow and _currIndex take the cell's position in wrapper coordinates.
                        if (_checkDefault)
                        {
                            //at another initial row
                            if(_wrapper.RowIndex > _currRow)
                            {
                                if (CheckDefault())
                                {
                                    return _res;
                                }
                                _currRow = _wrapper.RowIndex;
                                _currIndex = _wrapper.ColumnIndex;
                            } else if (_nextIndex < _wrapper.ColumnIndex)
                            {
                                if (CheckDefault())
                                {
                                    return _res;
                                }
                                _currIndex = _wrapper.ColumnIndex;
                            }
                            else
                            {
                                // No gap, so the cell is exactly where it was expected.
                                _currIndex = _nextIndex;
                            }
                        }
                        else
                        {
                            // The default is already known or not needed, so the position comes
                            // straight from the wrapper.
                            _currRow = _wrapper.RowIndex;
                            _currIndex = _wrapper.ColumnIndex;
                        }

                        // On the used row, a cell after the wrapper's start lies inside or past
                        // the array, so slots before it take the default.
                        if (_currRow == _rowUsed)
                        {
                            if (_currIndex > _startOfWrapper)
                            {
                                _currIndex -= _offsetATW;
                                // The first stored cell is past the array, so every slot takes the
                                // default; with a zero default every product is zero, and
                                // OnAllZero finishes the whole calculation.
                                if (_currIndex > _maxOfArr) //not arr
                                {
                                    if (_zeroDefault)
                                    {
                                        OnAllZero();
                                        return _res;
                                    }
                                    _nextIndex = _startOfArr;
                                    FillDefaultToEnd();
                                }
                                else
                                {
                                    //this array
                                    _nextIndex = _startOfArr;
                                    // Slots from _startOfArr ahead of the cell take the default,
                                    // then the cell's own value fills its slot.
                                    FillDefaultToCurrent();
                                    if (CheckCurrent())
                                    {
                                        return _res;
                                    }
                                    FillCurrent();
                                }
                                continue;
                            }
                            else if (_currIndex == _startOfWrapper)
                            {
                                //only Single
                                if (CheckCurrent())
                                {
                                    return _res;
                                }
                                // A one-slot array is finished by FillSingle; otherwise the first
                                // slot is filled and, while gaps are watched, the next slot is
                                // expected.
                                if (_startOfArr == _maxOfArr)
                                {
                                    if (FillSingle())
                                    {
                                        return _res;
                                    }
                                }
                                else
                                {
                                    //Must be here, as it maybe: one_multi_one_one_one
                                    _currIndex -= _offsetATW;
                                    FillCurrent();
                                    if (_checkDefault)
                                    {
                                        _nextIndex = _currIndex + 1;
                                    }
                                }
                                continue;
                            }
                        } else if (_currRow > _rowUsed)
                        {
                            // The used row was passed without a stored cell, so the whole array
                            // comes from the default; a zero default means a zero result.
                            if (_checkDefault && CheckDefault())
                            {
                                return _res;
                            }
                            if (_zeroDefault)
                            {
                                OnAllZero();
                                return _res;
                            }
                            FillDefaultToEnd();
                            continue;
                        }
                        // Cells on rows before the used row only need the error check.
                        if (CheckError())
                        {
                            return _res;
                        }
                    }
                }
                // FinishWrapper returning true ends the calculation with _res.
                if (FinishWrapper())
                {
                    return _res;
                }
            }
            // The end index _maxOfArr + 1 makes the sum include the last slot; with _startOfArr 0
            // and _maxOfArr 2, slots 0, 1 and 2 are added.
            return new FormulaCalcNodeDouble(SimpleStatisticsCalculator.Sum(_values, _startOfArr, _maxOfArr + 1));
        }

        #endregion
    }

    /// <summary>
    /// Vertical walk: cells in column _colUsed map to slots through RowIndex - _offsetATW. Cells in
    /// other columns are only checked for errors, and a cell to the right of _colUsed on a row
    /// shows that row's used cell was skipped, so its slot takes the default.
    /// </summary>
    internal class CalcSUMPRODUCT1DVV : CalcSUMPRODUCT1DW
    {
        #region Fields

        /// <summary>
        /// Column whose cells feed the slots; _colCount is the wrapper's column count.
        /// </summary>
        private readonly int _colUsed;
        private readonly int _colCount;
        /// <summary>
        /// True when the used column is the last one, so after it the next expected cell is column
        /// 0 of the next row; colCount 3 with colIndex 2 gives true.
        /// </summary>
        private readonly bool _useLast;

        /// <summary>
        /// Column of the current cell; together with _nextCol and _nextIndex it detects skipped
        /// cells.
        /// </summary>
        private int _currCol;
        private int _nextCol;

        #endregion

        #region Constructors

        public CalcSUMPRODUCT1DVV(IRangeDataWrapperFormulaNode[] wrappers, FormulaCalcRelInfo relInfo,
            int minRow, int maxRow, int colIndex, int rowCount, int colCount)
            : base(wrappers, relInfo, minRow,maxRow, rowCount)
        {
            _colUsed = colIndex;
            _colCount = colCount;
            _useLast = _colUsed == _colCount - 1;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Also resets the expected column, so gap tracking starts at column 0.
        /// </summary>
        protected override void ResetForWrapper()
        {
            base.ResetForWrapper();
            _nextCol = 0;
        }

        /// <summary>
        /// Writes the default into slot _currIndex: it is assigned for the first wrapper or a zero
        /// default, and otherwise multiplied into the slot's running product.
        /// </summary>
        private void FillDefault()
        {
            if (_zeroDefault || _firstWrapper)
            {
                _values[_currIndex] = _dvDefault;
            }
            else
            {
                _values[_currIndex] *= _dvDefault;
            }
        }

        /// <summary>
        /// The outer split is on _checkDefault. While it is true, _nextIndex and _nextCol track the
        /// next expected cell, so any jump reveals skipped cells and triggers the default read.
        /// Once it is false, the default is known and only the used column and the array bounds are
        /// followed; the before, inside and past states work as in the horizontal walk.
        /// </summary>
        public override IFormulaCalcNode Calc()
        {
            _wSN = 0;
            _firstWrapper = true;
            for (; _wSN < _wrappers.Length; _wSN++)
            {
                ResetForWrapper();
                while (_wrapper.MoveNext())
                {
                    if (_checkDefault)
                    {
                        if (_inArr)
                        {
                            // A row gap inside the array means the default is read first. If the
                            // expected column was already past _colUsed, that row's used cell was
                            // consumed, so the first skipped slot is one row later.
                            _currIndex = _wrapper.RowIndex - _offsetATW;
                            if (_currIndex > _nextIndex)
                            {
                                if (CheckDefault())
                                {
                                    return _res;
                                }
                                if (_nextCol > _colUsed)
                                {
                                    _nextIndex++;
                                }
                                // A cell past the last slot only needs the error check; the
                                // remaining slots get the default.
                                if (_currIndex > _maxOfArr)
                                {
                                    if (CheckError())
                                    {
                                        return _res;
                                    }
                                    if (FillDefaultToEnd())
                                    {
                                        return _res;
                                    }
                                    continue;
                                }
                                if (_currIndex > _nextIndex)
                                {
                                    FillDefaultToCurrent();
                                }
                                _currCol = _wrapper.ColumnIndex;
                            }
                            else
                            {
                                // On the same row, a column jump also skips cells, so the default
                                // is read.
                                _currCol = _wrapper.ColumnIndex;
                                if (_currCol > _nextCol && CheckDefault())
                                {
                                    return _res;
                                }
                            }
                            if (_currCol == _colUsed)
                            {
                                if (CheckCurrent())
                                {
                                    return _res;
                                }
                                FillCurrent();
                                if (_checkDefault)
                                {
                                    // Advances the expected position: with _useLast the next cell
                                    // is column 0 of the next row, otherwise the next column of
                                    // this row.
                                    if (_useLast)
                                    {
                                        _nextIndex++;
                                        _nextCol = 0;
                                    }
                                    else
                                    {
                                        _nextCol++;
                                    }
                                    // After the last slot, adding _offsetATW turns _nextIndex back
                                    // into a wrapper row for the finished state.
                                    if (_currIndex == _maxOfArr)
                                    {
                                        _inArr = false;
                                        _finishArr = true;
                                        _nextIndex += _offsetATW;
                                    }
                                }
                                else if (_currIndex == _maxOfArr)
                                {
                                    _inArr = false;
                                    _finishArr = true;
                                }
                            }
                            else
                            {
                                if (CheckError())
                                {
                                    return _res;
                                }
                                // A cell left of _colUsed is only checked; one right of it means
                                // this row's used cell was skipped, so its slot takes the default.
                                if (_currCol < _colUsed)
                                {
                                    continue;
                                }
                                FillDefault();
                                if (_checkDefault)
                                {
                                    _nextCol++;
                                    if (!_useLast && _nextCol == _colCount)
                                    {
                                        _nextIndex++;
                                        _nextCol = 0;
                                    }
                                    if (_currIndex == _maxOfArr)
                                    {
                                        _inArr = false;
                                        _finishArr = true;
                                        _nextIndex += _offsetATW;
                                    }
                                }
                                else if (_currIndex == _maxOfArr)
                                {
                                    _inArr = false;
                                    _finishArr = true;
                                }
                            }
                        }
                        else if (_finishArr)
                        {
                            // Past the array, any row or column jump still reveals default cells
                            // to read; otherwise the expected column advances and wraps to the
                            // next row at _colCount.
                            if (_nextCol < _wrapper.ColumnIndex ||
                                _nextIndex < _wrapper.RowIndex)
                            {
                                if (CheckDefault())
                                {
                                    return _res;
                                }
                            }
                            else
                            {
                                _nextCol++;
                                if (_nextCol == _colCount)
                                {
                                    _nextIndex++;
                                    _nextCol = 0;
                                }
                            }
                            if (CheckError())
                            {
                                return _res;
                            }
                        }
                        else
                        {
                            // Before the array, _currIndex starts as a wrapper row. After a gap's
                            // default read, a cell right of _colUsed moves to the next row, since
                            // this row's used cell was skipped.
                            _currIndex = _wrapper.RowIndex;
                            _currCol = _wrapper.ColumnIndex;
                            if ( _nextCol < _currCol || _nextIndex < _currIndex)
                            {
                                if (CheckDefault())
                                {
                                    return _res;
                                }
                                if (_currCol > _colUsed)
                                {
                                    _currIndex++;
                                }

                                // From the wrapper's start row on, _currIndex becomes a slot
                                // index.
                                if (_currIndex >= _startOfWrapper)
                                {
                                    _currIndex -= _offsetATW;
                                    if (_currIndex > _maxOfArr)
                                    {
                                        if (CheckError())
                                        {
                                            return _res;
                                        }
                                        _nextIndex = _startOfArr;
                                        if (FillDefaultToEnd())
                                        {
                                            return _res;
                                        }
                                    }
                                    else
                                    {
                                        if (_currCol == _colUsed)
                                        {
                                            if (CheckCurrent())
                                            {
                                                return _res;
                                            }
                                            if (_currIndex == _maxOfArr)
                                            {
                                                // The first stored cell sits on the last slot, so
                                                // all earlier slots hold the default; if both they
                                                // and the cell are zero, the result is zero.
                                                if (_zeroDefault && _dv == 0d)
                                                {
                                                    OnAllZero();
                                                    return _res;
                                                }
                                                _finishArr = true;
                                                _nextIndex = _startOfArr;
                                                FillDefaultToCurrent();
                                                FillCurrent();
                                            }
                                            else
                                            {
                                                // Otherwise earlier slots take the default, the cell
                                                // fills its slot, and the walk enters the array
                                                // expecting the next slot.
                                                _inArr = true;
                                                _nextIndex = _startOfArr;
                                                FillDefaultToCurrent();
                                                FillCurrent();
                                                _nextIndex++;
                                            }
                                        }
                                        else
                                        {
                                            // A cell in another column is only checked for errors;
                                            // slots ahead of it take the default and the walk
                                            // enters the array.
                                            if (CheckError())
                                            {
                                                return _res;
                                            }
                                            _nextIndex = _startOfArr;
                                            FillDefaultToCurrent();
                                            _inArr = true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (CheckError())
                                    {
                                        return _res;
                                    }
                                }
                            }
                            else
                            {
                                // No gap and on the start row, so the cell opens the array span.
                                if (_currIndex == _startOfWrapper)
                                {
                                    if (_currCol == _colUsed)
                                    {
                                        if (CheckCurrent())
                                        {
                                            return _res;
                                        }
                                        // A one-slot array is finished by FillSingle; otherwise
                                        // the cell fills the first slot and the walk enters the
                                        // array.
                                        if (_maxOfArr == _startOfArr)
                                        {
                                            if (FillSingle())
                                            {
                                                return _res;
                                            }
                                        }
                                        else
                                        {
                                            _inArr = true;
                                            FillCurrent();
                                        }
                                    }
                                    else
                                    {
                                        if (CheckError())
                                        {
                                            return _res;
                                        }
                                        _inArr = true;
                                    }
                                    // Expects the next column of the start row, with _nextIndex
                                    // now counting slots from _startOfArr.
                                    _nextCol++;
                                    _nextIndex = _startOfArr;
                                }
                                else
                                {
                                    // Cells before the start row are only checked, while the
                                    // expected position steps one column and wraps at _colCount.
                                    if (CheckError())
                                    {
                                        return _res;
                                    }
                                    _nextCol++;
                                    if (_nextCol == _colCount)
                                    {
                                        _nextIndex++;
                                        _nextCol = 0;
                                    }
                                }
                            }
                        }
    
                    }
                    else
                    {
                        // With the default known, there is no gap tracking; positions come from
                        // the cells themselves.
                        if (_inArr)
                        {
                            // A row jump inside the array skips slots, which take the default.
                            _currIndex = _wrapper.RowIndex - _offsetATW;
                            if (_currIndex > _nextIndex)
                            {
                                if (_currIndex > _maxOfArr)
                                {
                                    if (CheckError())
                                    {
                                        return _res;
                                    }
                                    if (FillDefaultToEnd())
                                    {
                                        return _res;
                                    }
                                }
                                else
                                {
                                    _currCol = _wrapper.ColumnIndex;
                                    if (_currCol == _colUsed)
                                    {
                                        if (CheckCurrent())
                                        {
                                            return _res;
                                        }
                                        FillDefaultToCurrent();
                                        FillCurrent();
                                        if (_currIndex == _maxOfArr)
                                        {
                                            _inArr = false;
                                            _finishArr = true;
                                        }
                                        else
                                        {
                                            _nextIndex++;
                                        }
                                    }
                                    else
                                    {
                                        if (CheckError())
                                        {
                                            return _res;
                                        }
                                        // Right of _colUsed, this row's used cell is absent, so
                                        // filling runs one row further.
                                        if (_currCol > _colUsed)
                                        {
                                            _currIndex++;
                                        }
                                        FillDefaultToCurrent();
                                        // Uses >= because the one-row step can reach or pass the
                                        // last slot.
                                        if (_currIndex >= _maxOfArr)
                                        {
                                            _inArr = false;
                                            _finishArr = true;
                                        }
                                        else
                                        {
                                            _nextIndex++;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                _currCol = _wrapper.ColumnIndex;
                                if (_currCol == _colUsed)
                                {
                                    if (CheckCurrent())
                                    {
                                        return _res;
                                    }
                                    FillCurrent();
                                    if (_currIndex == _maxOfArr)
                                    {
                                        _inArr = false;
                                        _finishArr = true;
                                    }
                                    else
                                    {
                                        _nextIndex++;
                                    }
                                }
                                else
                                {
                                    if (CheckError())
                                    {
                                        return _res;
                                    }
                                    // Right of _colUsed, the current row's used cell is missing,
                                    // so its slot takes the default; cells left of it are dropped
                                    // after the error check.
                                    if (_currCol > _colUsed)
                                    {
                                        FillDefault();
                                        if (_currIndex == _maxOfArr)
                                        {
                                            _inArr = false;
                                            _finishArr = true;
                                        }
                                        else
                                        {
                                            _nextIndex++;
                                        }
                                    }
                                }
                            }
                        }
                        else if (_finishArr)
                        {
                            // Past the array, only errors matter.
                            if (CheckError())
                            {
                                return _res;
                            }
                        }
                        else
                        {
                            // Before the array, rows before the wrapper's start are only checked;
                            // later rows become slot indexes.
                            _currIndex = _wrapper.RowIndex;
                            if (_currIndex >= _startOfWrapper)
                            {
                                _currIndex -= _offsetATW;
                                if (_currIndex > _maxOfArr)
                                {
                                    if (CheckError())
                                    {
                                        return _res;
                                    }
                                    // The first stored cell is past the array, so every slot is
                                    // default; a zero default means a zero result.
                                    if (_zeroDefault)
                                    {
                                        OnAllZero();
                                        return _res;
                                    }
                                    _nextIndex = _startOfArr;
                                    FillDefaultToEnd();
                                }
                                else
                                {
                                    _currCol = _wrapper.ColumnIndex;
                                    if (_currCol == _colUsed)
                                    {
                                        if (CheckCurrent())
                                        {
                                            return _res;
                                        }
                                        if (_currIndex == _maxOfArr)
                                        {
                                            // As in the gap-tracking branch, a zero cell on the
                                            // last slot with a zero default makes every product
                                            // zero.
                                            if (_zeroDefault && _dv == 0d)
                                            {
                                                OnAllZero();
                                                return _res;
                                            }
                                            _nextIndex = _startOfArr;
                                            FillDefaultToCurrent();
                                            FillCurrent();
                                            _finishArr = true;
                                        }
                                        else
                                        {
                                            _nextIndex = _startOfArr;
                                            FillDefaultToCurrent();
                                            FillCurrent();
                                            _nextIndex++;
                                            _inArr = true;
                                        }
                                    }
                                    else
                                    {
                                        if (CheckError())
                                        {
                                            return _res;
                                        }
                                        // Right of _colUsed, the row's used cell is missing, so
                                        // the first slot that can still hold a cell value is the
                                        // next row; if that is past the array, all slots are
                                        // default.
                                        if (_currCol > _colUsed)
                                        {
                                            _currIndex++;
                                            if (_currIndex > _maxOfArr)
                                            {
                                                if (_zeroDefault)
                                                {
                                                    OnAllZero();
                                                    return _res;
                                                }
                                                _nextIndex = _startOfArr;
                                                FillDefaultToEnd();
                                                continue;
                                            }
                                        }
                                        // Slots ahead of the position take the default and the
                                        // walk enters the array.
                                        _nextIndex = _startOfArr;
                                        FillDefaultToCurrent();
                                        _inArr = true;
                                    }
                                }
                            }
                            else if (CheckError())
                            {
                                return _res;
                            }
                        }
                    }
                }
                if (FinishWrapper())
                {
                    return _res;
                }
            }
            // The same inclusive sum over slots _startOfArr through _maxOfArr.
            return new FormulaCalcNodeDouble(SimpleStatisticsCalculator.Sum(_values, _startOfArr, _maxOfArr + 1));
        }

        #endregion
    }
}
