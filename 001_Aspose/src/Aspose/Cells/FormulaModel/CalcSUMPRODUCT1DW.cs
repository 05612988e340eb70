using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Sums products over a one-dimensional window of data indices. _values holds one running
    /// product per slot, indexed by data index minus _offsetATW. Only slots from _startOfArr to
    /// _maxOfArr, both inclusive, take part in later wrappers and in the final sum.
    /// </summary>
    internal class CalcSUMPRODUCT1DW : CalcSUMPRODUCT
    {
        protected readonly double[] _values;
        protected readonly int _offsetATW;
        protected readonly int _wrapperSize;

        protected int _startOfWrapper;
        protected int _startOfArr;
        protected int _maxOfArr;
        protected int _currIndex;
        protected int _nextIndex;

        /// <summary>
        /// The window starts as min to max. For example, min 3 and max 7 give five slots, so
        /// _maxOfArr is 4. dataCount is kept in _wrapperSize for the trailing missing-cell check in
        /// FinishWrapper.
        /// </summary>
        public CalcSUMPRODUCT1DW(IRangeDataWrapperFormulaNode[] wrappers, FormulaCalcRelInfo relInfo, int min, int max, int dataCount)
            : base(wrappers, relInfo)
        {
            _offsetATW = min;
            _wrapperSize = dataCount;
            _startOfWrapper = min;
            _startOfArr = 0;
            _maxOfArr = max - min;
            _values = new double[_maxOfArr + 1];
        }

        protected override void ResetForWrapper()
        {
            base.ResetForWrapper();
            _nextIndex = 0;
            // Only when the window begins at data index 0 does the first cell fall inside it
            // directly. Otherwise the cells before the window are passed over first.
            if (_startOfWrapper == 0)
            {
                _inArr = true;
            }
            else
            {
                _inArr = false;
            }
        }
        // inArr 中：填默认值到末尾
        protected bool FillDefaultToEnd()
        {
            // This completes the window from _nextIndex and marks it finished, and it returns true
            // only when the whole result is zero. In zero-default mode the unfilled tail is not
            // written; the window is instead cut back to the last filled slot. If nothing past
            // _startOfArr was filled, every product is zero.
            if (_zeroDefault)
            {
                if (_nextIndex > _startOfArr)
                {
                    _maxOfArr = _nextIndex - 1;
                }
                else
                {
                    OnAllZero();
                    return true;
                }
            }
            else if (_firstWrapper)
            {
                // The first wrapper assigns slots, while later wrappers multiply into them.
                PalArrayUtil.Fill(_values, _nextIndex, _maxOfArr + 1, _dvDefault);
            }
            else
            {
                // Requires _nextIndex <= _maxOfArr. On exit _nextIndex equals _maxOfArr, not one
                // past it.
                _values[_nextIndex] *= _dvDefault;
                if (_nextIndex < _maxOfArr)
                {
                    do
                    {
                        _values[++_nextIndex] *= _dvDefault;
                    } while (_nextIndex != _maxOfArr);
                }
            }
            _inArr = false;
            _finishArr = true;
            return false;
        }
        // 此时_nextIndex < _currIndex
        protected void FillDefaultToCurrent()
        {
            // Requires _nextIndex < _currIndex, both relative to the array. These two cases
            // overwrite the gap with the default and the other case multiplies. Either way
            // _nextIndex ends equal to _currIndex, which is the slot FillCurrent writes next.
            if (_zeroDefault || _firstWrapper)
            {
                PalArrayUtil.Fill(_values, _nextIndex, _currIndex, _dvDefault);
                _nextIndex = _currIndex;
            }
            else
            {
                _values[_nextIndex] *= _dvDefault;
                if (++_nextIndex < _currIndex)
                {
                    do
                    {
                        _values[_nextIndex] *= _dvDefault;
                    } while (++_nextIndex != _currIndex);
                }
            }
        }
        // 此处index是真实的index
        protected void FillCurrent()
        {
            if (_firstWrapper)
            {
                _values[_currIndex] = _dv;
            }
            else
            {
                _values[_currIndex] *= _dv;
            }
        }
        /// <summary>
        /// Used when the window has a single slot. Here _currIndex is still a data index, hence the
        /// subtraction of _offsetATW. A zero value makes the single product zero and ends the
        /// calculation. With _checkDefault set, _nextIndex becomes the next expected data index, so
        /// gaps after the window can still be seen.
        /// </summary>
        protected bool FillSingle()
        {
            if (_dv == 0)
            {
                OnAllZero();
                return true;
            }
            if (_firstWrapper)
            {
                _values[_currIndex - _offsetATW] = _dv;
            }
            else
            {
                _values[_currIndex - _offsetATW] *= _dv;
            }
            if (_checkDefault)
            {
                _nextIndex = _currIndex + 1;
            }
            _finishArr = true;
            return false;
        }
        // 从FinishWrapper开始处理_wSN嵌套受影响内容较多，所以放在一起
        // 除此之外还缩减了maxOfArr
        protected bool FinishWrapper()
        {
            if (_inArr)
            {
                // The data ran out while cells were still expected inside the window, so the rest
                // of the window is missing.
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
                // This wrapper never reached the window, so every slot is missing.
                if (_checkDefault && CheckDefault())
                {
                    return true;
                }
                if (_zeroDefault)
                {
                    OnAllZero();
                    return true;
                }
                _nextIndex = _startOfArr;
                FillDefaultToEnd();
            }
            else if (_checkDefault && _nextIndex < _wrapperSize)
            {
                // Fewer than _wrapperSize entries were seen, so trailing cells are missing.
                // _nextIndex is a data index at this point.
                if (CheckDefault())
                {
                    return true;
                }
            }
            _firstWrapper = false;
            // The window is narrowed only when another wrapper follows. The final sum reads
            // _startOfArr and _maxOfArr as they stand.
            if (_wSN == _wrappers.Length - 1)
            {
                return false;
            }
            // Later wrappers only multiply into slots, so zero slots at either end are cut off. If
            // every slot is zero, the calculation ends.
            if (_values[_startOfArr] == 0)//缩短数组长度以加快下面的计算
            {
                if (_startOfArr == _maxOfArr)
                {
                    OnAllZero();
                    return true;
                }
                while (true)
                {
                    ++_startOfArr;
                    if (_values[_startOfArr] != 0)
                    {
                        break;
                    }
                    if (_startOfArr == _maxOfArr)
                    {
                        OnAllZero();
                        return true;
                    }
                }

                // Keeps the data-index start of the window in step with _startOfArr. For example,
                // _startOfArr 2 and _offsetATW 3 give 5.
                _startOfWrapper = _startOfArr + _offsetATW;
            }
            // This loop terminates because the leading scan left _values[_startOfArr] nonzero.
            if (_values[_maxOfArr] == 0)
            {
                do
                {
                    --_maxOfArr;
                } while (_values[_maxOfArr] == 0);
            }
            return false;
        }
        public override IFormulaCalcNode Calc()
        {
            _wSN = 0;
            _firstWrapper = true;
            // Each cell meets one of three states. With _inArr set, the cell is inside the window
            // and _nextIndex is relative to the array. With _finishArr set, the cell is past the
            // window end. With neither set, the cell is before the window and _nextIndex is a data
            // index.
            for (; _wSN < _wrappers.Length; _wSN++)
            {
                ResetForWrapper();
                while (_wrapper.MoveNext())
                {
                    if (_inArr)
                    {
                        _currIndex = _wrapper.DataIndex - _offsetATW;
                        // A jump past _nextIndex means the cells in between are missing.
                        if (_currIndex > _nextIndex)
                        {
                            if (_checkDefault && CheckDefault())
                            {
                                return _res;
                            }
                            // The cell lies past the window end, so the remaining slots of the
                            // window are missing.
                            if (_currIndex > _maxOfArr)
                            {
                                if (CheckError() || FillDefaultToEnd())
                                {
                                    return _res;
                                }
                                continue;
                            }
                            if (CheckCurrent())
                            {
                                return _res;
                            }
                            FillDefaultToCurrent();
                        }
                        else if (CheckCurrent())
                        {
                            return _res;
                        }
                        FillCurrent();
                        // The slot just written is the last one in the window.
                        if (_nextIndex == _maxOfArr)
                        {
                            _inArr = false;
                            _finishArr = true;
                            if (_checkDefault)
                            {
                                // Turns _nextIndex from an array index into the data index of the
                                // next expected cell. With _offsetATW 3 and _maxOfArr 4 it becomes
                                // 8.
                                _nextIndex += _offsetATW + 1;
                            }
                        }
                        else
                        {
                            _nextIndex++;
                        }
                        continue;
                    }
                    if (_finishArr)
                    {
                        // After the window only gaps and errors are checked, and values are not
                        // stored.
                        if (_checkDefault)
                        {
                            if (_nextIndex < _wrapper.DataIndex)
                            {
                                if (CheckDefault())
                                {
                                    return _res;
                                }
                            }
                            else
                            {
                                _nextIndex++;
                            }
                        }
                        if (CheckError())
                        {
                            return _res;
                        }
                        continue;
                    }
                    _currIndex = _wrapper.DataIndex;
                    if (_currIndex > _nextIndex)
                    {
                        if (_checkDefault && CheckDefault())
                        {
                            return _res;
                        }
                        // The cells that were jumped over include the window start, so the leading
                        // slots of the window are missing.
                        if (_currIndex > _startOfWrapper)
                        {
                            _currIndex -= _offsetATW;
                            if (_currIndex > _maxOfArr)
                            {
                                if (CheckError())
                                {
                                    return _res;
                                }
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
                                if (CheckCurrent())
                                {
                                    return _res;
                                }
                                // The cell fills the last slot, so the window is done after it,
                                // and the slots before it get the default.
                                if (_currIndex == _maxOfArr)
                                {
                                    if (_zeroDefault && _dv == 0)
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
                                    _inArr = true;
                                    _nextIndex = _startOfArr;
                                    FillDefaultToCurrent();
                                    FillCurrent();
                                    _nextIndex++;
                                }
                            }
                            continue;
                        }
                    }
                    // This cell lies exactly at the window start. Cells before the start take the
                    // else branch and are only checked for errors.
                    if (_currIndex == _startOfWrapper)
                    {
                        if (CheckCurrent())
                        {
                            return _res;
                        }
                        if (_maxOfArr > _startOfArr)
                        {
                            _inArr = true;
                            _currIndex -= _offsetATW;
                            FillCurrent();
                            _nextIndex = _currIndex + 1;
                        }
                        else
                        {
                            if (FillSingle())
                            {
                                return _res;
                            }
                        }
                    }
                    else
                    {
                        if (CheckError())
                        {
                            return _res;
                        }
                        _nextIndex++;
                    }
                }
                if (FinishWrapper())
                {
                    return _res;
                }
            }
            // Sums the remaining slots, both ends inclusive.
            return new FormulaCalcNodeDouble(SimpleStatisticsCalculator.Sum(_values, _startOfArr, _maxOfArr + 1));
        }
    }
}
