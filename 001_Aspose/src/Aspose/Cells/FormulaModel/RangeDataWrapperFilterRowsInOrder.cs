/*
 * Row filter for ascending index lists. Because the selected rows only grow, MoveTo and MoveNext
 * move the wrapped range forward. When it lands on a row that is not the wanted one, they advance
 * through _indices until a selected row matches or lies beyond what the wrapped range can still
 * reach. Failed moves lower the inherited wrapped-range bound, so later calls stop early.
 * Transpose and Reverse build the column counterpart and a mirrored index list.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// 根据指定的行筛选数据，指定的行也是有序递增的
    /// </summary>
    internal class RangeDataWrapperFilterRowsInOrder : RangeDataWrapperFilterRows
    {
        protected const int MASK_LASTDEFINED4 = 0x80;

        internal RangeDataWrapperFilterRowsInOrder(RefMode refMode, FormulaNodeType baseType,
            IRangeDataWrapperFormulaNode source, int[] indices)
            : base(refMode, baseType, source, indices, false)
        {
        }

        private RangeDataWrapperFilterRowsInOrder(RangeDataWrapperFilterRows source, int options, IRangeDataWrapperFormulaNode wrapper)
            : base(source, options, wrapper)
        {
        }

        protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
        {
            // A copy keeps the cached edges only when the new source has the same data. Otherwise
            // MASK_EDGEINITED is cleared, and the base constructor recomputes the bound.
            return new RangeDataWrapperFilterRowsInOrder(this, sameData ? _options : (_options & (~MASK_EDGEINITED)), source);
        }

        #region IRangeDataWrapper 成员

        /// <summary>
        /// Moves to the first data cell at or after (row, col) of the view. It tries the wrapped
        /// row of position row first, then later selected rows if that one has nothing there, and
        /// sets _pos to the matched position.
        /// </summary>
        public override bool MoveTo(int row, int col)
        {
            // With settled edges, positions past the last data position cannot hold data.
            if ((_options & MASK_EDGEINITED) != 0 && row > _maxEnumerableRow)
                return false;


            int tempRow = _indices[row];
            // The target cell lies beyond the known end of the wrapped data.
            if (tempRow > _wrapperMaxEnumerableRow
                || (tempRow == _wrapperMaxEnumerableRow && col > _wrapperMaxEnumerableColOfMaxRow))
            {
                return false;
            }

            if (_wrapper.MoveTo(tempRow, col))
            {
                // The wrapped range may land on a later row. Positions after row are then checked
                // against the row it reached, jumping again only for indices beyond it.
                int wrapperRow = _wrapper.RowIndex;
                if (wrapperRow == tempRow)
                {
                    _pos = row;
                    return true;
                }

                _pos = row + 1;
                if (_pos == _indices.Length)
                    return false;


                while (_pos < _indices.Length)
                {
                    tempRow = _indices[_pos];
                    if (wrapperRow == tempRow)
                        return true;

                    // Indices below the row the wrapped range already reached are passed over.
                    if (wrapperRow > tempRow)
                    {
                    }
                    else
                    {
                        if (tempRow > _wrapperMaxEnumerableRow
                            || (tempRow == _wrapperMaxEnumerableRow && col > _wrapperMaxEnumerableColOfMaxRow))
                        {
                            return false;
                        }

                        if (_wrapper.MoveTo(tempRow, col))
                        {
                            wrapperRow = _wrapper.RowIndex;
                            if (wrapperRow == tempRow)
                                return true;
                        }
                        else
                        {
                            // A failed move at column 0 puts the end of the data before tempRow.
                            // At a later column it puts the end on tempRow, just before col.
                            if (col == 0)
                            {
                                _wrapperMaxEnumerableRow = tempRow - 1;
                                _wrapperMaxEnumerableColOfMaxRow = _wrapper.EnumerableEdgeInited
                                    ? _wrapper.MaxEnumerableColumnIndex : (_wrapper.ColumnCount - 1);
                            }
                            else
                            {
                                _wrapperMaxEnumerableRow = tempRow;
                                _wrapperMaxEnumerableColOfMaxRow = col - 1;
                            }

                            return false;
                        }
                    }
                    _pos++;
                }
                return false;
            }

            // The same bound update for the first move. Row 0 failing at column 0 means the whole
            // range is empty.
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
            return false;
        }

        /// <summary>
        /// Steps to the next data cell of the view. It keeps the wrapped range's next cell while
        /// that stays on the current selected row; otherwise it moves on through _indices.
        /// </summary>
        public override bool MoveNext()
        {
            bool b;
            int tempRow;
            if (_pos < 0)
            {
                // A view already settled as empty ends at once.
                if ((_options & MASK_EDGEINITED) != 0)
                {
                    if (_minEnumerableRow < 0)
                        return false;
                }
                _pos = 0;
                tempRow = _indices[0];
                // Row 0 can be reached by the wrapped range's own first MoveNext; any other row
                // needs a direct jump.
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
                // Still on the selected row of the current position.
                if (b && _wrapper.RowIndex == _indices[_pos])
                    return true;
                _pos++;
                if (_pos == _indices.Length)
                    return false;
                tempRow = _indices[_pos];
            }

            if (b)
            {
                int wrapperRow = _wrapper.RowIndex;
                if (wrapperRow == tempRow)
                    return true;
                while (_pos < _indices.Length)
                {
                    tempRow = _indices[_pos];
                    if (wrapperRow == tempRow)
                        return true;

                    // The wrapped range is already past this index, so it is passed over.
                    if (wrapperRow > tempRow)
                    {
                    }
                    else
                    {
                        // Indices ascend, so once one is past the bound none after it can hold
                        // data.
                        if (tempRow > _wrapperMaxEnumerableRow)
                            return false;

                        if (_wrapper.MoveTo(tempRow, 0))
                        {
                            wrapperRow = _wrapper.RowIndex;
                            if (wrapperRow == tempRow)
                                return true;
                        }
                        else
                        {
                            _wrapperMaxEnumerableRow = tempRow - 1;
                            if (tempRow == 0)
                            {
                                InitEmpty();
                                return false;
                            }

                            _wrapperMaxEnumerableColOfMaxRow = _wrapper.EnumerableEdgeInited
                                ? _wrapper.MaxEnumerableColumnIndex : (_wrapper.ColumnCount - 1);
                            return false;
                        }
                    }

                    // pos在前面增加了1
                    _pos++;
                }
                return false;
            }

            // The jump found no data from tempRow on. Unless the bound is already lower, it drops
            // to the row before tempRow.
            if (tempRow <= _wrapperMaxEnumerableRow)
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
            return false;
        }

        public override bool EnumerableEdgeInited
        {
            get
            {
                // Asks with disorder true; for ascending indices the extra scans cannot find a
                // match, so the answer is the same as an ordered check.
                return CheckEnumerableEdgeInited(true);
            }
        }

        protected override void InitEdge()
        {
            // With disorder true, rows past the bound are skipped one by one rather than ending
            // the walk.
            InitEdge(true);
        }
        #endregion

        #region 接口实现

        public override IRangeDataWrapperFormulaNode Transpose()
        {
            // The selected rows become selected columns of the transposed wrapped range.
            return new RangeDataWrapperFilterColumnsInOrder(RefMode, BaseType, _wrapper.Transpose(), _indices);
        }

        public override IRangeDataWrapperFormulaNode Reverse()
        {
            // Reversing the wrapped range maps row k to max - k, and the list is read backwards.
            // For example, 10 rows with indices {1, 4, 7} become {2, 5, 8}.
            int max = _wrapper.RowCount - 1;
            //正序而已
            var temp = _indices;
            var r = new int[temp.Length];
            int j = temp.Length - 1;
            for (int n = r.Length - 1; n > -1; n--)
            {
                r[n] = max - temp[j - n];
            }
            return new RangeDataWrapperFilterRowsInOrder(RefMode, BaseType, _wrapper.Reverse(), r);
        }

        #endregion
    }
}
