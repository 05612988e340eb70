using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Sums products over a two-dimensional window. _values holds one row array per window row,
    /// indexed by row minus _offsetRowATW and column minus _offsetColATW. Row arrays are created
    /// only while _firstWrapper is true, and a null row adds nothing to the final sum.
    /// </summary>
    internal class CalcSUMPRODUCT2D : CalcSUMPRODUCT
    {
        private readonly double[][] _values;
        private readonly int _offsetRowATW;
        private readonly int _offsetColATW;
        private readonly int _rowCount;
        private readonly int _colCount;

        private double[] _rowData;

        private int _startRowOfWrapper;
        private int _startColOfWrapper;
        private int _startRowOfArr;
        private int _startColOfArr;
        private int _maxRowOfArr;
        private int _endColOfArr;
        private int _currRowArr;
        private int _currColArr;
        private int _currRowWrapper;
        private int _currColWrapper;
        private int _nextRowArr;
        private int _nextColArr;
        private int _nextRowWrapper;
        private int _nextColWrapper;

        /// <summary>
        /// _maxRowOfArr is inclusive and _endColOfArr is exclusive. For example, minRow 2, maxRow
        /// 5, minCol 1 and maxCol 3 give rows 0 to 3 and columns 0 to 2, so _endColOfArr is 3. All
        /// rows start null.
        /// </summary>
        public CalcSUMPRODUCT2D(IRangeDataWrapperFormulaNode[] wrappers, FormulaCalcRelInfo relInfo, int minRow, int minCol, int maxRow, int maxCol, int rowCount, int colCount)
            : base(wrappers, relInfo)
        {
            _offsetRowATW = minRow;
            _offsetColATW = minCol;
            _rowCount = rowCount;
            _colCount = colCount;
            _startRowOfWrapper = minRow;
            _startColOfWrapper = minCol;
            _startRowOfArr = 0;
            _startColOfArr = 0;
            _maxRowOfArr = maxRow - minRow;
            _endColOfArr = maxCol - minCol + 1;
            _values = new double[_maxRowOfArr + 1][];
        }

        protected override void ResetForWrapper()
        {
            base.ResetForWrapper();
            _nextRowArr = _startRowOfArr;
            _nextColArr = _startColOfArr;
            _nextRowWrapper = 0;
            _nextColWrapper = 0;
            // Only the row start of the window decides whether cells count as inside it from the
            // first one.
            if (_startRowOfWrapper == 0)
            {
                _inArr = true;
            }
            else
            {
                _inArr = false;
            }
        }
        /// <summary>
        /// Completes the row at _nextRowArr from _nextColArr up to _endColOfArr. In zero-default
        /// mode a row with nothing written is set to null instead of being filled.
        /// </summary>
        private void FillDefaultToRowEnd()
        {
            if (_zeroDefault)
            {
                if (_nextColArr > _startColOfArr)
                {
                    PalArrayUtil.Fill(_rowData, _nextColArr, _endColOfArr, _dvDefault);
                }
                else
                {
                    _values[_nextRowArr] = null;
                }
            }
            else if (_firstWrapper)
            {
                // While the first wrapper runs, a row that has not been started has no array yet.
                if (_nextColArr == _startColOfArr)
                {
                    _rowData = new double[_endColOfArr];
                    _values[_nextRowArr] = _rowData;
                }
                PalArrayUtil.Fill(_rowData, _nextColArr, _endColOfArr, _dvDefault);
            }
            else
            {
                // Later wrappers reload _rowData at the row start, and a null row is left as it
                // is.
                if (_nextColArr == _startColOfArr)
                {
                    _rowData = _values[_nextRowArr];
                    if (_rowData == null)
                    {
                        return;
                    }
                }
                _rowData[_nextColArr] *= _dvDefault;
                if (++_nextColArr < _endColOfArr)
                {
                    do
                    {
                        _rowData[_nextColArr] *= _dvDefault;
                    } while (++_nextColArr != _endColOfArr);
                }
            }
        }
        /// <summary>
        /// Completes the window from _nextRowArr and _nextColArr onward and marks it finished.
        /// Returns true only when the whole result is zero.
        /// </summary>
        private bool FillDefaultToEnd()
        {
            // Zero-default mode cuts the window instead of filling the missing rows. A partly
            // written row becomes the last row. An untouched row leaves the row before it as the
            // last one, and if no row was reached at all, every product is zero.
            if (_zeroDefault)
            {
                if (_nextColArr > _startColOfArr)
                {
                    _maxRowOfArr = _nextRowArr;
                    PalArrayUtil.Fill(_rowData, _nextColArr, _endColOfArr, _dvDefault);
                }
                else if (_nextRowArr > _startRowOfArr)
                {
                    _maxRowOfArr = _nextRowArr - 1;
                }
                else
                {
                    OnAllZero();
                    return true;
                }
            }
            else if (_firstWrapper)
            {
                if (_nextColArr == _startColOfArr)
                {
                    _rowData = new double[_endColOfArr];
                    _values[_nextRowArr] = _rowData;
                }
                PalArrayUtil.Fill(_rowData, _nextColArr, _endColOfArr, _dvDefault);
                if (_nextRowArr < _maxRowOfArr)
                {
                    do
                    {
                        ++_nextRowArr;
                        _rowData = new double[_endColOfArr];
                        _values[_nextRowArr] = _rowData;
                        PalArrayUtil.Fill(_rowData, _startColOfArr, _endColOfArr, _dvDefault);
                    } while (_nextRowArr != _maxRowOfArr);
                }
            }
            else
            {
                if (_nextColArr > _startColOfArr)
                {
                    _rowData[_nextColArr] *= _dvDefault;
                    if (++_nextColArr < _endColOfArr)
                    {
                        do
                        {
                            _rowData[_nextColArr] *= _dvDefault;
                        } while (++_nextColArr != _endColOfArr);
                    }
                }
                else
                {
                    // An untouched current row is handled by the loop below, which steps forward
                    // before each row.
                    --_nextRowArr;
                }
                if (_nextRowArr < _maxRowOfArr)
                {
                    do
                    {
                        ++_nextRowArr;
                        // Rows that are null are skipped.
                        _rowData = _values[_nextRowArr];
                        if (_rowData != null)
                        {
                            for (_nextColArr = _startColOfArr; _nextColArr < _endColOfArr; _nextColArr++)
                            {
                                _rowData[_nextColArr] *= _dvDefault;
                            }
                        }
                    } while (_nextRowArr != _maxRowOfArr);
                }
            }
            _inArr = false;
            _finishArr = true;
            return false;
        }
        // 此函数的建立基于_nextRowArr < _currRowArr 的前提
        private void FillDefaultRow()
        {
            // Handles one whole missing row. In zero-default mode the row is left null, or set to
            // null, instead of being filled.
            if (_firstWrapper)
            {
                if (!_zeroDefault)
                {
                    _rowData = new double[_endColOfArr];
                    _values[_nextRowArr] = _rowData;
                    PalArrayUtil.Fill(_rowData, _startColOfArr, _endColOfArr, _dvDefault);
                }
            }
            else
            {
                if (_zeroDefault)
                {
                    _values[_nextRowArr] = null;
                }
                else
                {
                    _rowData = _values[_nextRowArr];
                    if (_rowData != null)
                    for (_nextColArr = _startColOfArr; _nextColArr < _endColOfArr; _nextColArr++)
                    {
                        _rowData[_nextColArr] *= _dvDefault;
                    }
                }
            }
        }
        // 此时的_nextRowArr < _currRowArr，且执行后_nextRowArr = _currRowArr 
        private void FillDefaultToCurrentRow()
        {
            FillDefaultToRowEnd();
            if (++_nextRowArr < _currRowArr)
            {
                do
                {
                    FillDefaultRow();
                } while (++_nextRowArr != _currRowArr);
            }
            _nextColArr = _startColOfArr;
        }
        // 执行后_nextColArr = _currColArr
        private void FillRowToCurrent()
        {
            // Requires _nextColArr < _currColArr. In later wrappers a null row is left untouched,
            // and _nextColArr does not move.
            if (_firstWrapper)
            {
                if (_nextColArr == _startColOfArr)
                {
                    _rowData = new double[_endColOfArr];
                    _values[_nextRowArr] = _rowData;
                }
                PalArrayUtil.Fill(_rowData, _nextColArr, _currColArr, _dvDefault);
                _nextColArr = _currColArr;
            }
            else
            {
                if (_nextColArr == _startColOfArr)
                {
                    _rowData = _values[_nextRowArr];
                    if (_rowData == null)
                    {
                        return;
                    }
                }
                _rowData[_nextColArr] *= _dvDefault;
                if (++_nextColArr < _currColArr)
                {
                    do
                    {
                        _rowData[_nextColArr] *= _dvDefault;
                    } while (++_nextColArr != _currColArr);
                }
            }
        }
        // FillCurrent 调用时保证 _currRowArr == _nextRowArr
        // 且执行全部就绪, 将_nextColArr 执行到位
        private void FillCurrent()
        {
            if (_firstWrapper)
            {
                // During the first wrapper, the row array is created by a cell at the start column
                // or by an earlier FillRowToCurrent.
                if (_currColArr == _startColOfArr)
                {
                    _rowData = new double[_endColOfArr];
                    _values[_currRowArr] = _rowData;
                }
                _rowData[_currColArr] = _dv;
            }
            else
            {
                // In later wrappers a null row at the start column moves _nextRowArr to the next
                // non-null row. The current value is not multiplied in.
                if (_currColArr == _startColOfArr)
                {
                    _rowData = _values[_nextRowArr];
                    if (_rowData == null)
                    {
                        if (_nextRowArr == _maxRowOfArr)// 结束，几乎不可能的：_firstWrapper被设置成false，却有空值
                        {
                            _inArr = false;
                            _finishArr = true;
                            return;
                        }
                        ++_nextRowArr;
                        while (true)
                        {
                            _rowData = _values[_nextRowArr];
                            if (_rowData != null)
                            {
                                break;
                            }
                            ++_nextRowArr;
                            if (_nextRowArr == _maxRowOfArr)
                            {
                                _inArr = false;
                                _finishArr = true;// 结束，几乎不可能的: 两行数组之间有大片null
                                return;
                            }
                        }
                        _nextColArr = _startColOfArr;
                        return;
                    }
                }
                _rowData[_currColArr] *= _dv;
            }
            // After the last column the position wraps to the start of the next row, or the window
            // is marked finished when this was the last row.
            if (++_nextColArr == _endColOfArr)
            {
                if (_nextRowArr == _maxRowOfArr)
                {
                    _inArr = false;
                    _finishArr = true;
                }
                else
                {
                    ++_nextRowArr;
                    _nextColArr = _startColOfArr;
                }
            }
        }
        // 从FinishWrapper开始处理_wSN嵌套受影响内容较多，所以放在一起
        // 除此之外还缩减了_maxRowOfArr, _startColOfArr和_endColOfArr
        private bool FinishWrapper()
        {
            // The data ran out while cells were still expected inside the window, so the rest of
            // it is missing.
            if (_inArr)
            {
                if (_checkDefault && CheckDefault())
                {
                    return true;
                }
                if (FillDefaultToEnd())
                {
                    return true;
                }
            }
            else if (!_finishArr)
            {
                // This wrapper never reached the window, so every cell of it is missing.
                if (_checkDefault && CheckDefault())
                {
                    return true;
                }
                if (_zeroDefault)
                {
                    OnAllZero();
                    return true;
                }
                _nextRowArr = _startRowOfArr;
                _nextColArr = _startColOfArr;
                FillDefaultToEnd();
            }
            else if (_checkDefault && _nextRowWrapper < _rowCount)
            {
                // Fewer rows were seen than _rowCount, so trailing cells are missing.
                if (CheckDefault())
                {
                    return true;
                }
            }
            _firstWrapper = false;
            // The window is narrowed only when another wrapper follows.
            if (_wSN == _wrappers.Length - 1)
            {
                return false;
            }
            // colCount is the index of the last window column, not a count. For example,
            // _endColOfArr 3 gives 2.
            var colCount = _endColOfArr - 1;
            // In a single-column window, leading and trailing rows whose only cell is zero are
            // nulled and dropped. If no row has a nonzero cell, the calculation ends.
            if (_startColOfArr == colCount)
            {
                while (true)
                {
                    if (_values[_startRowOfArr] != null)
                    {
                        if (_values[_startRowOfArr][_startColOfArr] != 0)
                        {
                            break;
                        }
                        _values[_startRowOfArr] = null; //清空空白数据空间
                    }
                    ++_startRowOfArr;
                    if (_startRowOfArr > _maxRowOfArr)
                    {
                        OnAllZero();
                        return true;
                    }
                }
                // This loop terminates because the loop above left row _startRowOfArr nonzero.
                if (_startRowOfArr < _maxRowOfArr)
                {
                    while (true)
                    {
                        if (_values[_maxRowOfArr] != null)
                        {
                            if (_values[_maxRowOfArr][_startColOfArr] != 0)
                            {
                                break;
                            }
                            _values[_maxRowOfArr] = null;
                        }
                        --_maxRowOfArr;
                    }
                }
            }
            else
            {
                // In a multi-column window the rows are scanned from the top, and rows with no
                // nonzero cell in the window are set to null. newTop and newBottom track the first
                // and last rows that hold a nonzero cell. newBottom starts one above newTop, so a
                // window without any nonzero row leaves newTop > newBottom.
                var newEnd = _endColOfArr;
                var newStart = _startColOfArr;
                var newTop = _startRowOfArr;
                int newBottom = _startRowOfArr - 1, i;
                bool first = true, front1 = true, front2 = true;
                int rowIndex;
                for (rowIndex = _startRowOfArr; rowIndex <= _maxRowOfArr; rowIndex++)
                {
                    _rowData = _values[rowIndex];
                    if (_rowData == null)
                    {
                        continue;
                    }
                    // front1 stays true until a row has a nonzero cell at _startColOfArr.
                    // Meanwhile newEnd holds the smallest column index with a nonzero cell seen so
                    // far.
                    if (front1)
                    {
                        if (_rowData[_startColOfArr] != 0)
                        {
                            newBottom = rowIndex;
                            if (first)
                            {
                                first = false;
                                newTop = rowIndex;
                            }
                            newEnd = _startColOfArr;
                            front1 = false;
                        }
                        else
                        {
                            i = _startColOfArr + 1;
                            do
                            {
                                if (_rowData[i] != 0)
                                {
                                    if (i < newEnd)
                                    {
                                        newEnd = i;
                                    }
                                    newBottom = rowIndex;
                                    if (first)
                                    {
                                        first = false;
                                        newTop = rowIndex;
                                    }
                                    break;
                                }
                            } while (++i != _endColOfArr);
                            if (i == _endColOfArr)
                            {
                                _values[rowIndex] = null;
                            }
                        }
                        // front2 stays true until a row has a nonzero cell at colCount. Meanwhile
                        // newStart holds the largest column index with a nonzero cell seen so far.
                        if (front2 && newBottom == rowIndex)
                        {
                            if (_rowData[colCount] != 0)
                            {
                                front2 = false;
                                newStart = colCount;
                            }
                            else
                            {
                                i = colCount - 1;
                                if (i > newStart)
                                {
                                    do
                                    {
                                        if (_rowData[i] != 0)
                                        {
                                            newStart = i;
                                            break;
                                        }
                                    } while (--i != newStart);
                                }
                            }
                        }
                    }
                    else if (front2)
                    {
                        if (_rowData[colCount] != 0)
                        {
                            newBottom = rowIndex;
                            if (first)
                            {
                                first = false;
                                newTop = rowIndex;
                            }
                            newStart = colCount;
                            front2 = false;
                        }
                        else
                        {
                            i = colCount - 1;
                            do
                            {
                                if (_rowData[i] != 0)
                                {
                                    if (i > newStart)
                                    {
                                        newStart = i;
                                    }
                                    newBottom = rowIndex;
                                    if (first)
                                    {
                                        first = false;
                                        newTop = rowIndex;
                                    }
                                    break;
                                }
                            } while (--i >= _startColOfArr);
                            if (i < _startColOfArr)
                            {
                                _values[rowIndex] = null;
                            }
                        }
                    }
                    // Once both flags are false, the remaining rows are trimmed from the bottom.
                    // Rows whose _startColOfArr cell is zero are nulled until one is nonzero or
                    // the scan reaches rowIndex.
                    if (front1 == false && front2 == false)
                    {
                        if (rowIndex < _maxRowOfArr)
                        {
                            newBottom = _maxRowOfArr;
                            do
                            {
                                if (_values[newBottom] != null)
                                {
                                    if (_values[newBottom][_startColOfArr] != 0)
                                    {
                                        break;
                                    }
                                    _values[newBottom] = null;
                                }
                                --newBottom;
                            } while (newBottom != rowIndex);
                        }
                        break;
                    }
                }
                // No row had a nonzero cell.
                if (newTop > newBottom)
                {
                    OnAllZero();
                    return true;
                }
                _startRowOfArr = newTop;
                _maxRowOfArr = newBottom;
                _startColOfArr = newEnd;
                _endColOfArr = newStart + 1;
            }
            // The data-index starts of the window follow the narrowed array bounds.
            _startRowOfWrapper = _startRowOfArr + _offsetRowATW;
            _startColOfWrapper = _startColOfArr + _offsetColATW;
            _firstWrapper = false;
            return false;
        }

        /// <summary>
        /// Places the current cell at _currRowArr and _currColArr. Returns true when the caller
        /// must return _res.
        /// </summary>
        private bool FillToCurrent()
        {
            // For a column past the window, the error check runs first. Then the rest of this row
            // is defaulted and the position moves to the start of the next row, or the window is
            // completed when this is the last row.
            if (_currColArr >= _endColOfArr)// data wrong
            {
                if (CheckError())
                {
                    return true;
                }
                if (_currRowArr == _maxRowOfArr)
                {
                    return FillDefaultToEnd();
                }
                ++_currRowArr;
                FillDefaultToCurrentRow();
            }
            else if (_currColArr < _startColOfArr)// definately error
            {
                // For a column before the window, only the rows above the current one are
                // defaulted.
                if (CheckError())
                {
                    return true;
                }
                if (_currRowArr > _nextRowArr)
                {
                    FillDefaultToCurrentRow();
                }
            }
            else
            {
                // Inside the window, the earlier rows are defaulted first, then the earlier
                // columns of this row, and then the value is stored.
                if (CheckCurrent())
                {
                    return true;
                }
                if (_currRowArr > _nextRowArr)
                {
                    FillDefaultToCurrentRow();
                }
                if (_currColArr > _nextColArr)
                {
                    FillRowToCurrent();
                }
                FillCurrent();
            }
            return false;
        }
        /// <summary>
        /// With _checkDefault set, _nextRowWrapper and _nextColWrapper follow the wrapper position
        /// expected next. A cell beyond that position means cells were skipped, so CheckDefault
        /// runs before the cell is placed. Without _checkDefault only the array position matters.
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
                            _currRowWrapper = _wrapper.RowIndex;
                            // The cell is on a later row, so the rest of the previous row and any
                            // rows in between are missing.
                            if (_currRowWrapper > _nextRowWrapper)
                            {
                                if (CheckDefault())
                                {
                                    return _res;
                                }
                                _currRowArr = _currRowWrapper - _offsetRowATW;
                                // The row lies past the window, so the window is completed.
                                if (_currRowArr > _maxRowOfArr)
                                {
                                    if (CheckError() || FillDefaultToEnd())
                                    {
                                        return _res;
                                    }
                                    continue;
                                }
                                _currColWrapper = _wrapper.ColumnIndex;
                            }
                            else
                            {
                                // The cell is on the expected row, so it belongs to _nextRowArr.
                                _currRowArr = _nextRowArr;
                                _currColWrapper = _wrapper.ColumnIndex;
                                if (_currColWrapper > _nextColWrapper)
                                {
                                    if (CheckDefault())
                                    {
                                        return _res;
                                    }
                                }
                                else
                                {
                                    ++_nextColWrapper;
                                    if (_nextColWrapper == _colCount)
                                    {
                                        ++_nextRowWrapper;
                                        _nextColWrapper = 0;
                                    }
                                }
                            }
                            _currColArr = _currColWrapper - _offsetColATW;
                            if (FillToCurrent())
                            {
                                return _res;
                            }
                            continue;
                        }
                        // Past the window end, only gaps and errors are checked.
                        if (_finishArr)
                        {
                            if (_wrapper.RowIndex > _nextRowWrapper || _wrapper.ColumnIndex > _nextColWrapper)
                            {
                                if (CheckDefault())
                                {
                                    return _res;
                                }
                            }
                            else
                            {
                                ++_nextColWrapper;
                                if (_nextColWrapper == _colCount)
                                {
                                    ++_nextRowWrapper;
                                    _nextColWrapper = 0;
                                }
                            }
                            if (CheckError())
                            {
                                return _res;
                            }
                            continue;
                        }

                        _currRowWrapper = _wrapper.RowIndex;
                        if (_currRowWrapper > _nextRowWrapper)
                        {
                            if (CheckDefault())
                            {
                                return _res;
                            }
                            _currColWrapper = _wrapper.ColumnIndex;
                        }
                        else
                        {
                            _currColWrapper = _wrapper.ColumnIndex;
                            if (_currColWrapper > _nextColWrapper)
                            {
                                if (CheckDefault())
                                {
                                    return _res;
                                }
                            }
                            else
                            {
                                ++_nextColWrapper;
                                if (_nextColWrapper == _colCount)
                                {
                                    ++_nextRowWrapper;
                                    _nextColWrapper = 0;
                                }
                            }
                        }
                        // Rows above the window are only checked for errors.
                        if (_currRowWrapper < _startRowOfWrapper)
                        {
                            if (CheckError())
                            {
                                return _res;
                            }
                        }
                        else
                        {
                            _currRowArr = _currRowWrapper - _offsetRowATW;
                            if (_currRowArr > _maxRowOfArr)
                            {
                                if (CheckError() || FillDefaultToEnd())
                                {
                                    return _res;
                                }
                            }
                            else
                            {
                                // The first cell that lands within the window rows starts the
                                // in-window state.
                                _inArr = true;
                                _currColArr = _currColWrapper - _offsetColATW;
                                if (FillToCurrent())
                                {
                                    return _res;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (_inArr)
                        {
                            _currRowArr = _wrapper.RowIndex - _offsetRowATW;
                            _currColArr = _wrapper.ColumnIndex - _offsetColATW;
                            if (FillToCurrent())
                            {
                                return _res;
                            }
                        }
                        else if (_finishArr)
                        {
                            if (CheckError())
                            {
                                return _res;
                            }
                        }
                        else
                        {
                            _currRowWrapper = _wrapper.RowIndex;
                            if (_currRowWrapper < _startRowOfWrapper)
                            {
                                if (CheckError())
                                {
                                    return _res;
                                }
                            }
                            else
                            {
                                _currRowArr = _currRowWrapper - _offsetRowATW;
                                if (_currRowArr > _maxRowOfArr)
                                {
                                    if (CheckError() || FillDefaultToEnd())
                                    {
                                        return _res;
                                    }
                                }
                                else
                                {
                                    _inArr = true;
                                    _currColArr = _wrapper.ColumnIndex - _offsetColATW;
                                    if (FillToCurrent())
                                    {
                                        return _res;
                                    }
                                }
                            }
                        }
                    }
                }
                if (FinishWrapper())
                {
                    return _res;
                }
            }
            // Null rows add nothing. Each remaining row contributes the sum of its columns from
            // _startColOfArr up to, but not including, _endColOfArr.
            var res = 0d;
            for (; _startRowOfArr <= _maxRowOfArr; _startRowOfArr++)
            {
                if (_values[_startRowOfArr] != null)
                {
                    res += SimpleStatisticsCalculator.Sum(_values[_startRowOfArr], _startColOfArr, _endColOfArr);
                }
            }
            return new FormulaCalcNodeDouble(res);
        }
    }
}
