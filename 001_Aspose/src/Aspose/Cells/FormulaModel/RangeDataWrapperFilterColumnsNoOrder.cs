/*
 * Traverses the column-filtered view when the indices may come in any order, such as {5,1,3}, so
 * the view may need a source column left of one already passed in the same row. MoveDisOrder walks
 * _pos through the indices for one row, skipping those outside the row's known column bounds or
 * already passed by the source, and sends the source back with MoveTo when an index is smaller
 * than the previous target. When the source overshoots into a later row, the view either adopts
 * that row or lowers the current row's upper bound and keeps searching it, since later indices may
 * be smaller columns. Failed moves lower _wrapperMaxEnumerableRow or the row bound so later steps
 * stop early.
 */
namespace Aspose.Cells.FormulaModel
{

    /// <summary>
    /// 无序行过滤
    /// </summary>
    internal class RangeDataWrapperFilterColumnsNoOrder : RangeDataWrapperFilterColumns
    {
        #region 成员
        protected const int MASK_LASTDEFINED4 = 128;
        #endregion

        #region ctor

        internal RangeDataWrapperFilterColumnsNoOrder(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode source, int[] indices)
            : base(refMode, baseType, source, indices, true)
        {

        }

        private RangeDataWrapperFilterColumnsNoOrder(RangeDataWrapperFilterColumns source, int options, IRangeDataWrapperFormulaNode wrapper)
            : base(source, options, wrapper)
        {
        }

        protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
        {
            // Without sameData the MASK_EDGEINITED bit is cleared, so the copy rebuilds its edges
            // from the new source.
            return new RangeDataWrapperFilterColumnsNoOrder(this, sameData ? this._options : this._options & ~MASK_EDGEINITED, source);
        }
        #endregion

        #region MoveTo/MoveNext

        public override bool MoveTo(int row, int col)
        {
            // With cached edges, rows past the last row holding a selected cell are rejected at
            // once.
            if ((this._options & MASK_EDGEINITED) != 0 && row > this._maxEnumerableRow)
            {
                return false;
            }
            if (row > this._wrapperMaxEnumerableRow)
            {
                return false;
            }
            int wrapperCol = this._indices[col];
            if (this._wrapper.MoveTo(row, wrapperCol))
            {
                if (this._wrapper.RowIndex == row)
                {
                    if (this._wrapper.ColumnIndex == wrapperCol) // 想象一下只有一个单元格却遍历了很长一段
                    {
                        this._pos = col;
                        return true;
                    }
                    // The source passed the target column in this row, so that index has no cell;
                    // the search resumes at the next index.
                    this._pos = col + 1;
                    if (this._pos == this._indices.Length)
                    {
                        row++;
                        if (row > this._wrapperMaxEnumerableRow)
                        {
                            return false;
                        }
                        this._pos = 0;
                        if (row != this._wrapperMoveRow)
                        {
                            this._wrapperMoveRow = row;
                            this.ResetColOfMoveRow();
                        }
                        // Row finished: the -1 marker, chosen when the source stands on the
                        // starting column bound, lets an index of 0 on the next row be reached
                        // with MoveNext.
                        return this.MoveDisOrder(row, -2, this._wrapper.ColumnIndex == this._wrapperMaxEnumerableCol ? -1 : -2);
                    }
                    else if (wrapperCol == 0)
                    {
                        // With target column 0 nothing lies before the landed column, so it is
                        // this row's lower bound.
                        this._wrapperMinEnumerableColOfMoveRow = this._wrapper.ColumnIndex;
                        if (row != this._wrapperMoveRow)
                        {
                            this._wrapperMoveRow = row;
                            this._wrapperMaxEnumerableColOfMoveRow = this._wrapper.EnumerableEdgeInited ? this._wrapper.MaxEnumerableColumnIndex : this._wrapper.ColumnCount - 1;
                        }
                        return this.MoveDisOrder(row, 0, this._wrapperMinEnumerableColOfMoveRow);
                    }
                    else
                    {
                        if (row != this._wrapperMoveRow)
                        {
                            this._wrapperMoveRow = row;
                            this.ResetColOfMoveRow();
                        }
                        // The target column is passed as the previous target, so a smaller later
                        // index sends the source back with MoveTo instead of being skipped.
                        return this.MoveDisOrder(row, wrapperCol, this._wrapper.ColumnIndex);
                    }
                }
                else // 直接行推至某行的第一个单元格
                {
                    this._pos = col + 1;
                    // After the last index, or with target column 0 (an empty row), this row
                    // offers nothing more, so the landed row is adopted from index 0.
                    if (this._pos == this._indices.Length || wrapperCol == 0)
                    {
                        row = this._wrapper.RowIndex;
                        this._wrapperMinEnumerableColOfMoveRow = this._wrapper.ColumnIndex;
                        if (row != this._wrapperMoveRow)
                        {
                            this._wrapperMoveRow = row;
                            this._wrapperMaxEnumerableColOfMoveRow = this._wrapper.EnumerableEdgeInited ? this._wrapper.MaxEnumerableColumnIndex : this._wrapper.ColumnCount - 1;
                        }
                        this._pos = 0;
                        if (this._wrapperMinEnumerableColOfMoveRow == this._indices[0])
                        {
                            return true; // 注：PMapBack_lf_oob.xlsx#Sheet1!O31
                        }
                        return this.MoveDisOrder(row, 0, this._wrapperMinEnumerableColOfMoveRow);
                    }
                    // Later indices may be smaller columns that still hold cells in this row;
                    // nothing exists from wrapperCol on, so the upper bound drops to wrapperCol-1
                    // and the search continues here. Example: indices {6,2}, MoveTo(3,0) lands on
                    // (5,0): the bound becomes 5 and MoveDisOrder tries MoveTo(3,2).
                    if (this._wrapperMoveRow != row)
                    {
                        this._wrapperMoveRow = row;
                        this.ResetColOfMoveRow();
                    }
                    if (this._wrapperMaxEnumerableColOfMoveRow >= wrapperCol)
                    {
                        this._wrapperMaxEnumerableColOfMoveRow = wrapperCol - 1;
                    }
                    return this.MoveDisOrder(row, -2, -2);
                }
            }
            else if (wrapperCol == 0)
            {
                // With target column 0 nothing exists from the start of this row on, so on row 0
                // the source has no cells at all; otherwise row-1 is the last possible row.
                if (row == 0)
                {
                    this.InitEmpty();
                }
                else
                {
                    this._wrapperMaxEnumerableRow = row - 1;
                }
                return false;
            }
            else
            {
                // Cells may remain left of wrapperCol in this row, so this row is the last
                // possible one and the remaining indices are still tried.
                this._wrapperMaxEnumerableRow = row;
                this._pos = col + 1;
                if (this._pos == this._indices.Length)
                {
                    // On the last index the row's upper bound drops below it before giving up.
                    if (row == this._wrapperMoveRow && this._wrapperMaxEnumerableColOfMoveRow >= wrapperCol)
                    {
                        this._wrapperMaxEnumerableColOfMoveRow = wrapperCol - 1;
                    }
                    return false;
                }
                if (row != this._wrapperMoveRow)
                {
                    this._wrapperMoveRow = row;
                    this.ResetColOfMoveRow();
                }
                return this.MoveDisOrder(row, -2, -2);
            }
        }

        private bool MoveDisOrder(int row, int toCol, int wrapperCol)
        {
            // toCol is the previous target, kept in lastToCol, and wrapperCol the source's current
            // column or a -1/-2 new-row marker. Example: indices {5,1,3}, source on (2,5) with
            // _pos 1: 5 > 1 but 1 < 5, so index 1 is not skipped and MoveTo(2,1) moves the source
            // back.
            int lastToCol = toCol;
            while (true)
            {
                toCol = this._indices[this._pos];

                if (wrapperCol == toCol) { return true; }
                if (toCol < this._wrapperMinEnumerableColOfMoveRow || toCol > this._wrapperMaxEnumerableColOfMoveRow
                    // 如果当前列号小于期望最大遍历列号，那么当期望值大于上次期望值则跳过，退化
                    || wrapperCol > toCol && toCol >= lastToCol)
                {
                    this._pos++;
                    if (this._pos < this._indices.Length)
                    {
                        continue;
                    }

                    // 变换行并计算当前行的新起始列
                    row++;
                    if (row > this._wrapperMaxEnumerableRow)
                    {
                        return false;
                    }
                    this.ResetColOfMoveRow();

                    this._pos = 0;
                    toCol = this._indices[0];
                    // A new row starts, with -1 only when the source stands on the starting column
                    // bound.
                    wrapperCol = wrapperCol == this._wrapperMaxEnumerableCol ? -1 : -2;
                    lastToCol = -2;
                }

                bool state;
                // A column just right of the current one is reached with one MoveNext; anything
                // else needs MoveTo.
                if (wrapperCol + 1 == toCol)
                {
                    state = this._wrapper.MoveNext();
                }
                else
                {
                    state = this._wrapper.MoveTo(row, toCol);
                }

                if (state)
                {
                    if (this._wrapper.RowIndex == row)
                    {
                        if (this._wrapper.ColumnIndex == toCol)
                        {
                            return true;
                        }

                        // The source landed right of toCol in this row, so that index has no cell;
                        // the landed column and toCol become the reference for the next index.
                        this._pos++;
                        if (this._pos == this._indices.Length)
                        {
                            row++;
                            if (row > this._wrapperMaxEnumerableRow)
                            {
                                return false;
                            }
                            this.ResetColOfMoveRow();
                            this._pos = 0;
                            wrapperCol = this._wrapper.ColumnIndex == this._wrapperMaxEnumerableCol ? -1 : -2;
                            lastToCol = -2;
                        }
                        else
                        {
                            wrapperCol = this._wrapper.ColumnIndex;
                            lastToCol = toCol;
                        }

                    }
                    else
                    {
                        // 最后一个列变换行后直接MoveTo
                        this._pos++;
                        // After the last index, or with target column 0, the landed row is adopted
                        // and its first cell sets the lower bound.
                        if (this._pos == this._indices.Length || toCol == 0)
                        {
                            row = this._wrapper.RowIndex;
                            this._wrapperMinEnumerableColOfMoveRow = this._wrapper.ColumnIndex;
                            this._wrapperMoveRow = row;
                            this._wrapperMaxEnumerableColOfMoveRow = this._wrapper.EnumerableEdgeInited ? this._wrapper.MaxEnumerableColumnIndex : this._wrapper.ColumnCount - 1;
                            if (this._wrapperMinEnumerableColOfMoveRow == this._indices[0])
                            {
                                return true;
                            }
                            wrapperCol = this._wrapperMinEnumerableColOfMoveRow;
                            this._pos = 0;
                        }
                        else
                        {
                            // Later indices may still be smaller columns in this row; nothing
                            // exists from toCol on, so the bound becomes toCol-1 and -2 forces a
                            // MoveTo for the next index.
                            this._wrapperMaxEnumerableColOfMoveRow = toCol - 1;
                            wrapperCol = -2;
                        }
                        lastToCol = -2;
                    }
                }
                else
                {
                    // 重新拟合最大可能行
                    if (toCol == 0)
                    {
                        // A failed move to column 0 means this row has no cells, so row-1 is the
                        // last possible row.
                        this._wrapperMaxEnumerableRow = row - 1;
                        return false;
                    }

                    // Cells may still sit left of toCol in this row, so this row stays possible.
                    this._wrapperMaxEnumerableRow = row;
                    this._pos++;
                    if (this._pos == this._indices.Length)
                    {
                        // On the last index the row's bound drops below it before giving up.
                        this._wrapperMaxEnumerableColOfMoveRow = toCol - 1;
                        return false;
                    }
                    wrapperCol = -2;
                    toCol = -2;
                }
            }
        }

        public override bool MoveNext()
        {
            // The first call finds the first selected cell; later calls advance _pos by one index
            // and let MoveDisOrder align the source.
            if (this._pos < 0)
            {
                if ((this._options & MASK_EDGEINITED) != 0 && this._minEnumerableRow < 0)
                {
                    return false;
                }
                int wrapperCol = this._indices[0];
                if (wrapperCol == 0)
                {
                    this._wrapper.ResetIterator();
                    if (!this._wrapper.MoveNext())
                    {
                        this.InitEmpty();
                        return false;
                    }
                    int row = this._wrapper.RowIndex;
                    this._wrapperMinEnumerableColOfMoveRow = this._wrapper.ColumnIndex;
                    if (this._wrapperMoveRow != row)
                    {
                        this._wrapperMoveRow = row;
                        this._wrapperMaxEnumerableColOfMoveRow = this._wrapper.EnumerableEdgeInited ? this._wrapper.MaxEnumerableColumnIndex : this._wrapper.ColumnCount - 1;
                    }
                    if (this._wrapperMinEnumerableColOfMoveRow == 0)
                    {
                        this._pos = 0;
                        return true;
                    }
                    this._pos = 1;
                    return this.MoveDisOrder(row, 0, this._wrapperMinEnumerableColOfMoveRow);
                }
                else if (!this._wrapper.MoveTo(0, wrapperCol))
                {
                    // No cell at or after (0, indices[0]), yet later indices may be smaller
                    // columns holding cells in row 0, so row 0 becomes the last possible row, its
                    // bound drops below indices[0] and the search goes on from index 1.
                    this._wrapperMaxEnumerableRow = 0;
                    if (this._wrapperMoveRow != 0)
                    {
                        this._wrapperMoveRow = 0;
                        this.ResetColOfMoveRow();
                    }
                    if (this._wrapperMaxEnumerableColOfMoveRow >= wrapperCol)
                    {
                        this._wrapperMaxEnumerableColOfMoveRow = wrapperCol - 1;
                    }
                    this._pos = 1;
                    return this.MoveDisOrder(0, -2, -2);
                }
                else if (this._wrapper.RowIndex > 0)
                {
                    // The source skipped to a later row, but row 0 may still hold cells left of
                    // indices[0], so traversal stays on row 0 with the same bound drop.
                    if (this._wrapperMoveRow != 0)
                    {
                        this._wrapperMoveRow = 0;
                        this.ResetColOfMoveRow();
                    }
                    if (this._wrapperMaxEnumerableColOfMoveRow >= wrapperCol)
                    {
                        this._wrapperMaxEnumerableColOfMoveRow = wrapperCol - 1;
                    }
                    this._pos = 1;
                    return this.MoveDisOrder(0, -2, -2);
                }
                else
                {
                    // The source stayed on row 0.
                    int wrapperColCurrent = this._wrapper.ColumnIndex;
                    if (wrapperColCurrent == wrapperCol)
                    {
                        this._pos = 0;
                        return true;
                    }
                    if (this._wrapperMoveRow != 0)
                    {
                        this._wrapperMoveRow = 0;
                        this.ResetColOfMoveRow();
                    }
                    this._pos = 1;
                    // Passing indices[0] as the previous target lets MoveDisOrder revisit smaller
                    // indices with MoveTo.
                    return this.MoveDisOrder(0, wrapperCol, wrapperColCurrent);
                }
            }
            else
            {
                int wrapperCol = this._indices[this._pos];
                this._pos++;
                if (this._pos == this._indices.Length)
                {
                    // Past the last index the search moves to the next row; the -1/-2 choice reads
                    // the current row's bound before ResetColOfMoveRow replaces it.
                    int row = this._wrapper.RowIndex + 1;
                    if (row > this._wrapperMaxEnumerableRow)
                    {
                        return false;
                    }
                    this._pos = 0;
                    this._wrapperMoveRow = row;
                    int wColNext = wrapperCol == this._wrapperMaxEnumerableColOfMoveRow ? -1 : -2;
                    this.ResetColOfMoveRow();
                    return this.MoveDisOrder(row, -2, wColNext);
                }
                // The index just left becomes the previous target, so a smaller next index moves
                // the source back.
                return this.MoveDisOrder(this._wrapper.RowIndex, wrapperCol, this._wrapper.ColumnIndex);
            }
        }
        #endregion

        #region Interface

        public override bool EnumerableEdgeInited => this.CheckEnumerableEdgeInited(disorder: true);

        public override IRangeDataWrapperFormulaNode Transpose()
        {
            // Transposing turns the selected columns into rows, so the same indices become an
            // unordered row filter over the transposed source.
            return new RangeDataWrapperFilterRowsNoOrder(this.RefMode, this.BaseType, this._wrapper.Transpose(), this._indices);
        }

        public override IRangeDataWrapperFormulaNode Reverse()
        {
            // Mirrors each index and reverses the list. Example: 10 source columns and {6,1,4}
            // give {5,8,3}.
            int ccMax = this._wrapper.ColumnCount - 1;
            int[] oldArr = this._indices;
            int[] indices = new int[oldArr.Length];
            int rb = oldArr.Length - 1;
            for (int i = indices.Length - 1; i > -1; i--)
            {
                indices[i] = ccMax - oldArr[rb - i];
            }
            return new RangeDataWrapperFilterColumnsNoOrder(this.RefMode, BaseType, this._wrapper.Reverse(), indices);
        }
        #endregion Interface
    }
}
