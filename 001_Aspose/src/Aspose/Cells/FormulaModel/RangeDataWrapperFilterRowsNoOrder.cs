/*
 * Row filter for index lists in any order. Each selected row is reached by its own jump in the
 * wrapped range, because the next index may lie behind the current wrapped position. The inherited
 * bound on where the wrapped data ends lets rows past it be skipped without a call. MoveTo and
 * MoveNext search the remaining indices the same way: they track the wrapped row reached and the
 * index last jumped to, and from these decide whether a new jump can find anything. Transpose and
 * Reverse build the column counterpart and a mirrored index list.
 */
namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// 根据指定的行筛选数据
    /// </summary>
    internal class RangeDataWrapperFilterRowsNoOrder : RangeDataWrapperFilterRows
    {
        protected const int MASK_LASTDEFINED4 = 0x80;

        internal RangeDataWrapperFilterRowsNoOrder(RefMode refMode, FormulaNodeType baseType,
            IRangeDataWrapperFormulaNode source, int[] indices)
            : base(refMode, baseType, source, indices, true)
        {
        }

        private RangeDataWrapperFilterRowsNoOrder(RangeDataWrapperFilterRows source, int options, IRangeDataWrapperFormulaNode wrapper)
            : base(source, options, wrapper)
        {
        }

        protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
        {
            // A copy keeps the cached edges only when the new source has the same data; otherwise
            // they are recomputed.
            return new RangeDataWrapperFilterRowsNoOrder(this, sameData ? _options : (_options & (~MASK_EDGEINITED)), source);
        }

        #region IRangeDataWrapper 成员

        /// <summary>
        /// Finds the first position, from row onward in list order, whose wrapped row holds data at
        /// or after col, and sets _pos to it.
        /// </summary>
        public override bool MoveTo(int row, int col)
        {
            if ((_options & MASK_EDGEINITED) != 0 && row > _maxEnumerableRow)
                return false;

            int tempRow = _indices[row];
            int wrapperRow;
            // The wrapped range is only asked when the target cell is inside the known data bound.
            if (tempRow < _wrapperMaxEnumerableRow
                || (tempRow == _wrapperMaxEnumerableRow && col <= _wrapperMaxEnumerableColOfMaxRow))
            {
                if (_wrapper.MoveTo(tempRow, col))
                {
                    wrapperRow = _wrapper.RowIndex;
                    if (wrapperRow == tempRow)
                    {
                        _pos = row;
                        return true;
                    }
                }
                else
                {
                    // A failed move lowers the bound. At column 0 the data ends on the previous
                    // row's last column; otherwise it ends on tempRow, just before col.
                    wrapperRow = -1;
                    if (col == 0)
                    {
                        _wrapperMaxEnumerableRow = tempRow - 1;
                        if (tempRow == 0)
                        {
                            InitEmpty();
                            return false;
                        }
                        _wrapperMaxEnumerableColOfMaxRow = _wrapper.EnumerableEdgeInited
                            ? _wrapper.MaxEnumerableColumnIndex : (_wrapper.ColumnCount - 1);
                    }
                    else
                    {
                        _wrapperMaxEnumerableRow = tempRow;
                        _wrapperMaxEnumerableColOfMaxRow = col - 1;
                    }
                }
            }
            else
            {
                wrapperRow = -1;
            }

            _pos = row + 1;
            if (_pos == _indices.Length)
                return false;


            // lastRow is the index last jumped to, and wrapperRow is where that jump landed, or -1
            // after a failure.
            int lastRow = tempRow;

            while (_pos < _indices.Length)
            {
                tempRow = _indices[_pos];
                if (wrapperRow == tempRow)
                    return true;

                // A jump is made only when the target is inside the bound, and either the wrapped
                // range has not passed it or it lies before the last jump target. For example, a
                // jump to row 3 that landed on row 8 shows rows 4 to 7 empty, so index 6 is
                // skipped, while index 2 or 9 is tried.
                if (tempRow <= _wrapperMaxEnumerableRow
                    && (tempRow != _wrapperMaxEnumerableRow || col <= _wrapperMaxEnumerableColOfMaxRow)
                    && (wrapperRow <= tempRow || tempRow < lastRow))
                {
                    if (_wrapper.MoveTo(tempRow, col))
                    {
                        wrapperRow = _wrapper.RowIndex;
                        if (wrapperRow == tempRow)
                            return true;

                        lastRow = tempRow;
                    }
                    else
                    {
                        wrapperRow = -1;
                        if (col == 0)
                        {
                            _wrapperMaxEnumerableRow = tempRow - 1;
                            if (tempRow == 0)
                            {
                                InitEmpty();
                                return false;
                            }
                            _wrapperMaxEnumerableColOfMaxRow = _wrapper.EnumerableEdgeInited
                                ? _wrapper.MaxEnumerableColumnIndex : (_wrapper.ColumnCount - 1);
                        }
                        else
                        {
                            _wrapperMaxEnumerableRow = tempRow;
                            _wrapperMaxEnumerableColOfMaxRow = col - 1;
                        }
                    }
                }

                // pos在前面增加了1
                _pos++;
            }
            return false;
        }

        /// <summary>
        /// Advances to the next data cell of the view, following the order of the index list.
        /// </summary>
        public override bool MoveNext()
        {
            bool b;
            int tempRow;
            if (_pos < 0)
            {
                if ((_options & MASK_EDGEINITED) != 0)
                {
                    if (_minEnumerableRow < 0)
                        return false;
                }
                _pos = 0;
                tempRow = _indices[0];
                // Row 0 can be reached by the wrapped range's first MoveNext; any other row needs
                // a jump.
                if (tempRow == 0)
                {
                    _wrapper.ResetIterator();
                    b = _wrapper.MoveNext();
                }
                else
                {
                    b = _wrapper.MoveTo(tempRow, 0);
                }
            }
            else
            {
                b = _wrapper.MoveNext();
                // Stays while the wrapped range's next cell is still on the current selected row.
                if (b && _wrapper.RowIndex == _indices[_pos])
                    return true;
                _pos++;
                if (_pos == _indices.Length)
                    return false;
                tempRow = _indices[_pos];
                // When the next selected row directly follows the previous one, the plain step
                // above already reached it; otherwise a jump is made.
                if (tempRow != _indices[_pos - 1] + 1)
                {
                    b = _wrapper.MoveTo(tempRow, 0);
                }
            }
            int wrapperRow;
            if (b)
            {
                wrapperRow = _wrapper.RowIndex;
                if (wrapperRow == tempRow)
                    return true;
            }
            else
            {
                wrapperRow = -1;
                // No data from tempRow onward. Unless the bound is already lower, it drops to the
                // previous row.
                if (_wrapperMaxEnumerableRow >= tempRow)
                {
                    _wrapperMaxEnumerableRow = tempRow - 1;
                    if (tempRow == 0)
                    {
                        InitEmpty();
                        return false;
                    }

                    _wrapperMaxEnumerableColOfMaxRow = _wrapper.EnumerableEdgeInited
                        ? _wrapper.MaxEnumerableColumnIndex : (_wrapper.ColumnCount - 1);
                }
            }
            // The remaining indices are searched as in MoveTo, at column 0.
            _pos++;
            if (_pos == _indices.Length)
                return false;

            int lastRow = tempRow;
            while (_pos < _indices.Length)
            {
                tempRow = _indices[_pos];
                if (wrapperRow == tempRow)
                    return true;

                // Same skip rule as in MoveTo: a row between the last target and where the wrapped
                // range landed holds no data.
                if (tempRow <= _wrapperMaxEnumerableRow
                    && (wrapperRow <= tempRow || tempRow < lastRow))
                {
                    if (_wrapper.MoveTo(tempRow, 0))
                    {
                        wrapperRow = _wrapper.RowIndex;
                        if (wrapperRow == tempRow)
                            return true;
                        lastRow = tempRow;
                    }
                    else
                    {
                        wrapperRow = -1;
                        _wrapperMaxEnumerableRow = tempRow - 1;
                        if (tempRow == 0)
                        {
                            InitEmpty();
                            return false;
                        }

                        _wrapperMaxEnumerableColOfMaxRow = _wrapper.EnumerableEdgeInited
                            ? _wrapper.MaxEnumerableColumnIndex : (_wrapper.ColumnCount - 1);
                    }
                }
                // pos在前面增加了1
                _pos++;
            }
            return false;
        }

        public override bool EnumerableEdgeInited
        {
            get
            {
                // With disorder true, indices before the first data row or after the last one are
                // still scanned before the view is declared empty.
                return CheckEnumerableEdgeInited(true);
            }
        }

        protected override void InitEdge()
        {
            InitEdge(true);
        }
        #endregion

        #region 接口实现

        public override IRangeDataWrapperFormulaNode Transpose()
        {
            // The selected rows become selected columns of the transposed wrapped range.
            return new RangeDataWrapperFilterColumnsNoOrder(RefMode, BaseType, _wrapper.Transpose(), _indices);
        }

        public override IRangeDataWrapperFormulaNode Reverse()
        {
            // Each index k becomes max - k for the reversed wrapped range, and the list is read
            // backwards, so positions reverse too. For example, 10 rows with indices {7, 1, 4}
            // become {5, 8, 2}.
            int max = _wrapper.RowCount - 1;
            //正序而已
            var temp = _indices;
            var r = new int[temp.Length];
            int j = temp.Length - 1;
            for (int n = r.Length - 1; n > -1; n--)
            {
                r[n] = max - temp[j - n];
            }
            return new RangeDataWrapperFilterRowsNoOrder(RefMode, BaseType, _wrapper.Reverse(), r);
        }

        #endregion
    }
}
