/*
 * Traverses the column-filtered view when the indices are ascending, so view order matches the
 * source's left-to-right order within a row and one forward pass over the source's cells serves
 * every row. MoveNext and MoveTo place the source near the target cell, and MoveOrder then walks
 * _pos forward until the source stands on a selected column, moving to the next row when the
 * indices run out. When a move lands on a later row, that row's first cell fixes its lower column
 * bound; failed source moves lower _wrapperMaxEnumerableRow so later calls stop early. Transpose
 * and Reverse build equivalent views over a transformed source.
 */
namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// 升序行过滤
    /// </summary>
    internal class RangeDataWrapperFilterColumnsInOrder : RangeDataWrapperFilterColumns
    {
        #region 成员

        // MoveTo如果WrapperCur.Row==row，还要指示是否需要判断WrapperCur.Column，而不能仅用于MoveNext
        protected const int MASK_LASTDEFINED4 = 1 << 7;

        #endregion

        #region ctor

        internal RangeDataWrapperFilterColumnsInOrder(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode source, int[] indices)
            : base(refMode, baseType, source, indices, false)
        {

        }

        private RangeDataWrapperFilterColumnsInOrder(RangeDataWrapperFilterColumns source, int options, IRangeDataWrapperFormulaNode wrapper)
            : base(source, options, wrapper)
        {
        }

        protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
        {
            // Without sameData the MASK_EDGEINITED bit is cleared, so the copy rebuilds its edges
            // from the new source instead of reusing these.
            return new RangeDataWrapperFilterColumnsInOrder(this, sameData ? this._options : this._options & ~MASK_EDGEINITED, source);
        }
        #endregion

        #region MoveTo/MoveNext

        // size row col wrProw wrCol[W_C_L_Moverole]
        // 10   4   8   *    *    1 添加标记，表示是行移动，A7-->A75退化计算量
        //  7   4   8   *    1    4 暂无调优方案
        //  7   2   8   *    3    9 使得遍历过程列序变乱
        // 7*      8       BE
        public override bool MoveTo(int row, int col)
        {
            // With cached edges, rows past the last row holding a selected cell are rejected
            // without touching the source.
            if ((this._options & MASK_EDGEINITED) != 0 && row > this._maxEnumerableRow)
            {
                return false;
            }
            if (row > this._wrapperMaxEnumerableRow)
            {
                return false;
            }
            int wrapperCol = this._indices[col];
            // The source may stop on a later cell than the one asked for; the branches below
            // handle a later column in the same row and a later row.
            if (this._wrapper.MoveTo(row, wrapperCol))
            {
                if (this._wrapper.RowIndex == row)
                {
                    int currentCol = this._wrapper.ColumnIndex;
                    if (currentCol == wrapperCol) // 想象一下只有一个单元格却遍历了很长一段
                    {
                        this._pos = col;
                        return true;
                    }
                    // The source passed the target column, so that index has no cell here and the
                    // search resumes at the next index.
                    this._pos = col + 1;
                    // Past the last index the row is finished; MoveOrder gets -2, so its first
                    // source move is a MoveTo to the next row's first index.
                    if (this._pos == this._indices.Length)
                    {
                        row++;
                        if (row > this._wrapperMaxEnumerableRow)
                        {
                            return false;
                        }
                        if (row != this._wrapperMoveRow)
                        {
                            this._wrapperMoveRow = row;
                            this.ResetColOfMoveRow();
                        }
                        this._pos = 0;
                        return this.MoveOrder(row, -2);
                    }
                    else if (wrapperCol == 0)
                    {
                        // With target column 0 nothing lies before the landed column in this row,
                        // so it becomes the row's lower bound.
                        this._wrapperMinEnumerableColOfMoveRow = currentCol;
                        if (row != this._wrapperMoveRow)
                        {
                            this._wrapperMoveRow = row;
                            this._wrapperMaxEnumerableColOfMoveRow = this._wrapper.EnumerableEdgeInited ? this._wrapper.MaxEnumerableColumnIndex : this._wrapper.ColumnCount - 1;
                        }
                    }
                    else if (row != this._wrapperMoveRow)
                    {
                        this._wrapperMoveRow = row;
                        this.ResetColOfMoveRow();
                    }
                    return this.MoveOrder(row, currentCol);
                }
                else
                {
                    // The landed cell is the first one in that row, so its column is the row's
                    // lower bound.
                    row = this._wrapper.RowIndex; // 直接行推至某行的第一个单元格
                    this._wrapperMinEnumerableColOfMoveRow = this._wrapper.ColumnIndex;
                    if (row != this._wrapperMoveRow)
                    {
                        this._wrapperMoveRow = row;
                        this._wrapperMaxEnumerableColOfMoveRow = this._wrapper.EnumerableEdgeInited ? this._wrapper.MaxEnumerableColumnIndex : this._wrapper.ColumnCount - 1;
                    }
                    if (this._wrapperMinEnumerableColOfMoveRow == this._indices[0])
                    {
                        this._pos = 0;
                        return true; // 注：PMapBack_lf_oob.xlsx#Sheet1!O31
                    }
                    this._pos = 1;
                    return this.MoveOrder(row, this._wrapperMinEnumerableColOfMoveRow);
                }
            }
            // Nothing exists at or after the target: with target column 0 the whole row is empty,
            // so row-1 is the last possible row; otherwise cells may still sit left of the target
            // in this row. Example: a failed MoveTo(5, c) with indices[c]=0 sets 4.
            this._wrapperMaxEnumerableRow = wrapperCol == 0 ? row - 1 : row;
            return false;
        }

        /// <summary>
        /// 当前行与期望行一致情形
        /// </summary>
        private bool MoveOrder(int row, int wrapperCol)
        {
            // Aligns _pos with the source's current column wrapperCol, where -1 or -2 stands for
            // the start of a new row (-1+1 = 0 lets an index of 0 be reached with MoveNext, -2
            // forces MoveTo). Example: indices {1,3,6}, source at (2,4), _pos 1: 4 > 3 moves _pos
            // to 2, MoveTo(2,6) lands on (2,7), _pos hits 3, MoveNext reaches (3,1) and index 1
            // matches.
            while (true) // move:
            {
                int wrapperColIndex = this._indices[this._pos];
                if (wrapperCol == wrapperColIndex) { break; }
                // The source is already right of this index, so this row has no cell for it.
                if (wrapperCol > wrapperColIndex)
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
                    wrapperColIndex = this._indices[0];
                    wrapperCol = wrapperCol == this._wrapperMaxEnumerableCol ? -1 : -2;
                }
                // A column just right of the current one is reached with one MoveNext step;
                // anything else needs MoveTo.
                if (wrapperCol + 1 == wrapperColIndex)
                {
                    if (!this._wrapper.MoveNext())
                    {
                        // No later cell exists, so this row is the last that may hold cells.
                        this._wrapperMaxEnumerableRow = row;
                        return false;
                    }
                }
                else
                {
                    if (!this._wrapper.MoveTo(row, wrapperColIndex))
                    {
                        this._wrapperMaxEnumerableRow = row;
                        return false;
                    }
                }
                wrapperCol = this._wrapper.ColumnIndex;
                // The source moved into a later row; the search restarts at the first index and
                // the landed column becomes that row's lower bound.
                if (this._wrapper.RowIndex != row)
                {
                    row = this._wrapper.RowIndex;
                    this._wrapperMinEnumerableColOfMoveRow = wrapperCol;
                    this._wrapperMoveRow = row;
                    this._wrapperMaxEnumerableColOfMoveRow = this._wrapper.EnumerableEdgeInited ? this._wrapper.MaxEnumerableColumnIndex : this._wrapper.ColumnCount - 1;
                    this._pos = 0;
                    wrapperColIndex = this._indices[0];
                    if (wrapperCol == wrapperColIndex)
                    {
                        break;
                    }
                }
                else if (wrapperCol == wrapperColIndex)
                {
                    break;
                }
                else
                {
                    this._wrapperMoveRow = row;
                    // When the wanted index was column 0, the landed column is the row's first
                    // cell.
                    if (wrapperColIndex == 0)
                    {
                        this._wrapperMinEnumerableColOfMoveRow = wrapperCol;
                        this._wrapperMaxEnumerableColOfMoveRow = this._wrapper.EnumerableEdgeInited ? this._wrapper.MaxEnumerableColumnIndex : this._wrapper.ColumnCount - 1;
                    }
                    else
                    {
                        this.ResetColOfMoveRow();
                    }
                }

                this._pos++;
                // The source stands right of the last index, so its next cell starts the next
                // search, with _pos back at 0.
                if (this._pos == this._indices.Length)
                {
                    if (!this._wrapper.MoveNext())
                    {
                        return false;
                    }
                    this._pos = 0;
                    row = this._wrapper.RowIndex;
                    wrapperCol = this._wrapper.ColumnIndex;
                }
            }
            return true;
        }

        public override bool MoveNext()
        {
            // The first call finds the first selected cell; later calls advance _pos by one index
            // and let MoveOrder bring the source there.
            if (this._pos < 0)
            {
                if ((this._options & MASK_EDGEINITED) != 0 && this._minEnumerableRow < 0)
                {
                    return false;
                }
                int wrapperCol = this._indices[0];
                // With index 0 first, the source's first cell is the view's first cell when it
                // sits in column 0; otherwise index 0 has no cell in that row and the search
                // starts at index 1.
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
                    return this.MoveOrder(row, this._wrapperMinEnumerableColOfMoveRow);
                }
                else if (!this._wrapper.MoveTo(0, wrapperCol)) // 当此时列未越界则一定满足行越界
                {
                    // indices[0] is the smallest index, so no cell at or after (0, indices[0])
                    // means no selected cell anywhere.
                    this.InitEmpty();
                    return false;
                }
                else if (this._wrapper.RowIndex > 0)
                {
                    // The landed cell is the first one in its row, giving that row's lower column
                    // bound.
                    int row = this._wrapper.RowIndex;
                    if (this._wrapperMoveRow != row)
                    {
                        this._wrapperMoveRow = row;
                        this._wrapperMaxEnumerableColOfMoveRow = this._wrapper.EnumerableEdgeInited ? this._wrapper.MaxEnumerableColumnIndex : this._wrapper.ColumnCount - 1;
                    }
                    this._wrapperMinEnumerableColOfMoveRow = this._wrapper.ColumnIndex;
                    if (this._wrapperMinEnumerableColOfMoveRow == wrapperCol) // 想象一下只有一个单元格却遍历了很长一段
                    {
                        this._pos = 0;
                        return true;
                    }
                    this._pos = 1;
                    return this.MoveOrder(row, this._wrapperMinEnumerableColOfMoveRow);
                }
                else
                {
                    // The source stayed on row 0.
                    int c = this._wrapper.ColumnIndex;
                    if (c == wrapperCol)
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
                    return this.MoveOrder(0, c);
                }
            }
            else
            {
                int wrapperCol = this._indices[this._pos];
                this._pos++;
                if (this._pos == this._indices.Length)
                {
                    // Past the last index the search moves to the next row; the -1/-2 choice reads
                    // the current row's bound before ResetColOfMoveRow replaces it for the new
                    // row.
                    int row = this._wrapper.RowIndex + 1;
                    if (row > this._wrapperMaxEnumerableRow)
                    {
                        return false;
                    }
                    this._pos = 0;
                    this._wrapperMoveRow = row;
                    int wColNext = wrapperCol == this._wrapperMaxEnumerableColOfMoveRow ? -1 : -2;
                    this.ResetColOfMoveRow();
                    return this.MoveOrder(row, wColNext);
                }

                // Continues in the same row from wherever the source stands.
                return this.MoveOrder(this._wrapper.RowIndex, this._wrapper.ColumnIndex);
            }
        }
        #endregion

        #region Interface

        public override bool EnumerableEdgeInited => this.CheckEnumerableEdgeInited(disorder: false);

        public override IRangeDataWrapperFormulaNode Transpose()
        {
            // Transposing turns the selected columns into rows, so the same indices become a row
            // filter over the transposed source.
            return new RangeDataWrapperFilterRowsInOrder(this.RefMode, this.BaseType, this._wrapper.Transpose(), this._indices);
        }

        public override IRangeDataWrapperFormulaNode Reverse()
        {
            // Mirrors each index and walks the list backwards, so the result stays ascending.
            // Example: 10 source columns and {1,4,6} give {3,5,8}.
            int ccMax = this._wrapper.ColumnCount - 1;
            int[] oldArr = this._indices;
            int[] indices = new int[oldArr.Length];
            int rb = oldArr.Length - 1;
            for (int i = indices.Length - 1; i > -1; i--)
            {
                indices[i] = ccMax - oldArr[rb - i];
            }
            return new RangeDataWrapperFilterColumnsInOrder(this.RefMode, BaseType, this._wrapper.Reverse(), indices);
        }
        #endregion Interface
    }
}
