/*
 * Presents a source range through a chosen list of its columns: view column i reads source column
 * _indices[i], rows pass through unchanged, and a view of n columns over r rows has n*r data slots
 * numbered row*n+column. Value lookups, single-column extraction and DataIndex all translate
 * through _indices. The enumerable edges are the first and last rows and columns that hold cells.
 * InitBySourceEdge takes cheap bounds from the source at construction, CheckEnumerableEdgeInited
 * tries to settle emptiness from the source's own edges, and InitEdge scans the source once,
 * setting MASK_EDGEINITED in _options so later reads reuse the cached values. The _wrapper* fields
 * are hints in source coordinates that the ordered and unordered subclasses narrow during
 * MoveTo/MoveNext as they learn where the source has no cells.
 */
namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// 3. 用于过滤行中的单元格，仍然用行号表示，不增加成员<br />
    /// 常用于水平引用单行或多行的计算，需配合 AND, OR 函数计算 Row|Col#；<br />
    /// 二维计算中配合 +, - 等运算计算 Row|Col*。<br />
    /// </summary>
    internal abstract class RangeDataWrapperFilterColumns : RangeDataWrapperWrapper
    {
        #region 成员

        protected const int MASK_EDGEINITED = 128;
        protected const int MASK_LASTDEFINED3 = 128;

        /// <summary>
        /// View column i maps to source column _indices[i]; InitEdge uses these values to index an
        /// array sized to the source's column count, so each must lie in 0..ColumnCount-1 of the
        /// source.
        /// </summary>
        protected readonly int[] _indices;

        /// <summary>
        /// 正确的分析内容，最省时间，最费内存<br />
        ///   需初始化的时刻：
        ///     1) EE 首次初始化后！但后期装置了副本需复位；
        ///     2) MEC/MER 首次初始化前！若 EE 已初始化过；
        ///     3) SOR/SOC 首次初始化前！若未初始化过 EE & MEC/MER。
        /// </summary>
        protected int _minEnumerableRow;
        /// <summary>
        /// With _minEnumerableRow, _minEnumerableCol and _maxEnumerableCol these are the cached
        /// edges; InitEdge stores the columns as positions in _indices, not as source columns, and
        /// InitEmpty sets all four to -1.
        /// </summary>
        protected int _maxEnumerableRow;
        protected int _minEnumerableCol;

        /// <summary>
        /// 用于BE，每次UE最大前遍历过的最大可能列
        /// </summary>
        protected int _wrapperMinEnumerableColOfMoveRow;
        /// <summary>
        /// Upper column bound, in source columns, for the row held in _wrapperMoveRow; the
        /// unordered subclass lowers it to target-1 when the source proves to have nothing from
        /// that column on in the row.
        /// </summary>
        protected int _wrapperMaxEnumerableColOfMoveRow;

        /// <summary>
        /// 用于MEC/MER
        /// </summary>
        protected int _wrapperMaxEnumerableRow;
        /// <summary>
        /// _wrapperMaxEnumerableRow above is the last source row that may still hold cells and is
        /// lowered when a source move fails; this column bound is set by InitBySourceEdge (or
        /// copied) and is compared with the source's column to choose the -1 row-start marker over
        /// -2.
        /// </summary>
        protected int _wrapperMaxEnumerableCol;

        /// <summary>
        /// 当前遍历状态
        /// </summary>
        protected int _pos = -1;

        /// <summary>
        /// 决定是否需要重新计算 MaxEnumerableColumnIndex 值的状态
        /// </summary>
        protected int _maxEnumerableCol = -1;

        /// <summary>
        /// Row that the two ColOfMoveRow bounds describe; starting at -1 makes the first comparison
        /// with any real row count as a row change.
        /// </summary>
        protected int _wrapperMoveRow = -1;
        #endregion

        #region ctor

        /// <summary>
        /// disorder tells InitBySourceEdge whether the indices may be unsorted, which changes how
        /// it tests for an empty view.
        /// </summary>
        protected RangeDataWrapperFilterColumns(Aspose.Cells.RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode source, int[] indices, bool disorder)
            : base(source, refMode, baseType)
        {
            this._indices = indices;
            this.InitBySourceEdge(disorder);
        }

        /// <summary>
        /// Builds a copy over another source: when options carries MASK_EDGEINITED the cached edges
        /// and traversal hints are copied as they are, otherwise they are rebuilt against the new
        /// source, with the unsorted test chosen by the runtime type of source.
        /// </summary>
        protected RangeDataWrapperFilterColumns(RangeDataWrapperFilterColumns source, int options, IRangeDataWrapperFormulaNode wrapper)
            : base(wrapper, options)
        {

            this._indices = source._indices;
            if ((options & MASK_EDGEINITED) != 0)
            {
                this._minEnumerableRow = source._minEnumerableRow;
                this._maxEnumerableRow = source._maxEnumerableRow;
                this._minEnumerableCol = source._minEnumerableCol;
                this._maxEnumerableCol = source._maxEnumerableCol;

                this._wrapperMoveRow = source._wrapperMoveRow;
                this._wrapperMinEnumerableColOfMoveRow = source._wrapperMinEnumerableColOfMoveRow;
                this._wrapperMaxEnumerableColOfMoveRow = source._wrapperMaxEnumerableColOfMoveRow;

                this._wrapperMaxEnumerableRow = source._wrapperMaxEnumerableRow;
                this._wrapperMaxEnumerableCol = source._wrapperMaxEnumerableCol;
            }
            else
            {
                this.InitBySourceEdge(source is RangeDataWrapperFilterColumnsNoOrder);
            }
        }

        #endregion
        /// <summary>
        /// Seeds the traversal hints and marks the view empty early when no index can reach a cell.
        /// Example: sorted {2,5} over source columns 6..9 gives indices[0]=2 ≤ 9 but last 5 &lt; 6,
        /// so InitEmpty; unsorted {8,1} over the same columns has 8 inside, so the view stays open.
        /// </summary>
        private void InitBySourceEdge(bool disorder)
        {
            IRangeDataWrapperFormulaNode wrapper = this._wrapper;
            if (wrapper.EnumerableEdgeInited)
            {
                this._wrapperMinEnumerableColOfMoveRow = wrapper.MinEnumerableColumnIndex;
                this._wrapperMaxEnumerableColOfMoveRow = wrapper.MaxEnumerableColumnIndex;
                this._wrapperMaxEnumerableRow = wrapper.MaxEnumerableRowIndex;
                // A negative maximum row means the source has no cells at all.
                if (this._wrapperMaxEnumerableRow < 0)
                {
                    this.InitEmpty();
                }
                else if (disorder)
                {
                    // Unsorted: the view is empty only when no index falls inside the source's
                    // column range; indices[0] is tried first and the rest only if it misses.
                    int i = this._indices[0];
                    if (i < this._wrapperMinEnumerableColOfMoveRow || i > this._wrapperMaxEnumerableColOfMoveRow)
                    {
                        bool fail = true;
                        if (this._indices.Length > 1)
                        {
                            for (int j = 1; j < this._indices.Length; j++)
                            {
                                i = this._indices[j];
                                if (i >= this._wrapperMinEnumerableColOfMoveRow && i <= this._wrapperMaxEnumerableColOfMoveRow)
                                {
                                    fail = false;
                                    break;
                                }
                            }
                        }
                        if (fail) { this.InitEmpty(); }
                    }
                }
                else if (this._indices[0] > this._wrapperMaxEnumerableColOfMoveRow || this._indices[this._indices.Length - 1] < this._wrapperMinEnumerableColOfMoveRow)
                {
                    this.InitEmpty();
                }
            }
            else
            {
                // Without known source edges every cell position is assumed possible.
                this._wrapperMinEnumerableColOfMoveRow = 0;
                this._wrapperMaxEnumerableColOfMoveRow = wrapper.ColumnCount - 1;
                this._wrapperMaxEnumerableRow = wrapper.RowCount - 1;
            }

            // Keeps the starting column bound after the per-row bound begins to change.
            this._wrapperMaxEnumerableCol = this._wrapperMaxEnumerableColOfMoveRow;
        }

        /// <summary>
        /// 用期望最大列号判断是否已经可以直接计算EE情形<br />
        /// 当可直接判断出来时返回true并初始化完毕
        /// </summary>
        protected bool CheckEnumerableEdgeInited(bool disorder)
        {
            // Answers EnumerableEdgeInited without a scan where it can: true when edges are cached
            // or the view is provably empty, false when this test cannot decide. It stores the
            // source's last column (a source column) in _maxEnumerableCol, so later calls take the
            // > -1 branch and return false until InitEdge runs. Example: sorted {3,5} with source
            // columns ending at 2 gives 2 < 3, so InitEmpty and true; unsorted {5,1} gives index 1
            // ≤ 2, so false.
            if ((this._options & MASK_EDGEINITED) != 0)
            {
                return true;
            }
            else if (this._maxEnumerableCol > -1)
            {
                return false;
            }
            else if (this._wrapper.EnumerableEdgeInited)
            {
                // 由于EoC的优化，下个try应该不会命中
                this._maxEnumerableCol = this._wrapper.MaxEnumerableColumnIndex;
                if (this._maxEnumerableCol < 0)
                {
                    this.InitEmpty();
                    return true;
                }
                else if (this._maxEnumerableCol != this._indices[0])
                {
                    if (this._maxEnumerableCol < this._indices[0])
                    {
                        if (disorder)
                        {
                            // An unsorted list may hold a smaller index after the first; any index
                            // at or below the source's last column keeps the view possibly
                            // non-empty.
                            for (int i = 1; i < this._indices.Length; i++)
                            {
                                if (this._indices[i] <= this._maxEnumerableCol)
                                {
                                    return false;
                                }
                            }
                        }
                        this.InitEmpty();
                        return true;
                    }
                    else
                    {
                        // indices[0] is below the source's last column here, so the view is empty
                        // only when the last index is also below the source's first column.
                        this._minEnumerableCol = this._wrapper.MinEnumerableColumnIndex;
                        if (this._minEnumerableCol > this._indices[this._indices.Length - 1])
                        {
                            if (disorder)
                            {
                                // Starts at the second-last index because the last one was tested
                                // just above.
                                for (int i = this._indices.Length - 2; i > -1; i--)
                                {
                                    if (this._indices[i] >= this._minEnumerableCol)
                                    {
                                        return false;
                                    }
                                }
                            }
                            this.InitEmpty();
                            return true;
                        }
                    }
                }
            }
            return false;
        }


        #region 属性(EE/COUNT/INDEX)

        /// <summary>
        /// View column position; -1 before the first move and after ResetIterator.
        /// </summary>
        public override int ColumnIndex => this._pos;

        /// <summary>
        /// Example: 3 indices, source on row 4, _pos 1 gives 4*3+1 = 13; MoveToSequence reverses
        /// this.
        /// </summary>
        public override int DataIndex => this._wrapper.RowIndex * this._indices.Length + this._pos;

        public override int ColumnCount => this._indices.Length;

        public override int DataCount => this._indices.Length * this._wrapper.RowCount;

        public override bool Single => this._indices.Length == 1 && this._wrapper.SingleRow;

        public override bool SingleColumn => this._indices.Length == 1;
        #endregion 属性

        #region 方法

        /// <summary>
        /// column is a view position and is translated to the source column.
        /// </summary>
        public override IFormulaCalcNode GetValue(int row, int column)
        {
            return this._wrapper.GetValue(row, this._indices[column]);
        }

        public override void ResetIterator()
        {
            this._pos = -1;
        }

        /// <summary>
        /// Refreshes the column bounds for a newly entered row from the source's edges, or the full
        /// width when those are unknown; it leaves _wrapperMoveRow unchanged, so callers set it
        /// themselves.
        /// </summary>
        protected void ResetColOfMoveRow()
        {
            // 用于排序的遍历寻找中间解
            if (this._wrapper.EnumerableEdgeInited)
            {
                this._wrapperMinEnumerableColOfMoveRow = this._wrapper.MinEnumerableColumnIndex;
                this._wrapperMaxEnumerableColOfMoveRow = this._wrapper.MaxEnumerableColumnIndex;
            }
            else
            {
                this._wrapperMinEnumerableColOfMoveRow = 0;
                this._wrapperMaxEnumerableColOfMoveRow = this._wrapper.ColumnCount - 1;
            }
        }

        public override bool MoveToSequence(int dataIndex)
        {
            // Example with 3 indices: 13 splits into row 4 and column 1.
            return this.MoveTo(dataIndex / this._indices.Length, dataIndex % this._indices.Length);
        }

        /// <summary>
        /// Successful moves leave the source on the selected column, so its current cell is the
        /// view's cell.
        /// </summary>
        public override IFormulaCalcNode Current => this._wrapper.Current;
        #endregion

        #region 根据列获取数据 ****

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, Aspose.Cells.RefMode refMode, FormulaNodeType baseType)
        {
            return this._wrapper.GetSingleColumn(this._indices[column], rowOffset, rowCount, refMode, baseType);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            return this._wrapper.GetSingleColumn(this._indices[column]);
        }
        #endregion

        #region EE/MEx

        /// <summary>
        /// MER<br />
        /// 为了实现比较彻底的完备性，需要新增是否用标量表示的状态变量，还不如在关键时刻反初始化标量形式
        /// </summary>
        public override int MaxEnumerableRowIndex
        {
            // Each edge getter runs InitEdge on the first read, so that read may scan every cell
            // of the source.
            get
            {
                if ((this._options & MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return this._maxEnumerableRow;
            }
        }

        public override int MaxEnumerableColumnIndex
        {
            get
            {
                if ((this._options & MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return this._maxEnumerableCol;
            }
        }

        public override int MinEnumerableRowIndex
        {
            get
            {
                if ((this._options & MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return this._minEnumerableRow;
            }
        }

        public override int MinEnumerableColumnIndex
        {
            get
            {
                if ((this._options & MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return this._minEnumerableCol;
            }
        }

        protected void InitEmpty()
        {
            // MoveNext checks this bit together with _minEnumerableRow < 0 to stop at once.
            this._options |= MASK_EDGEINITED;
            this._minEnumerableRow = this._maxEnumerableRow = this._minEnumerableCol = this._maxEnumerableCol = -1;
        }

        /// <summary>
        /// Finds the view's edges by one scan over the source. If the view is mid-traversal the
        /// scan must not lose the source's place: a copy from GetCopy is scanned and then marked
        /// idle, or, with no copy, the source's own row and column are saved and restored with
        /// MoveTo afterwards; a saved position outside the source's size is dropped and nothing is
        /// restored.
        /// </summary>
        protected void InitEdge()
        {
            IRangeDataWrapperFormulaNode wrapper;
            int row, column;
            if (this._pos < 0 || this._wrapper.IsIdle)
            {
                wrapper = this._wrapper;
                row = column = -1;
            }
            else
            {
                wrapper = this._wrapper.GetCopy();
                if (wrapper is null)
                {
                    wrapper = this._wrapper;
                    row = wrapper.RowIndex;
                    column = wrapper.ColumnIndex;
                    if (row < 0 || column < 0 || row >= wrapper.RowCount || column >= wrapper.ColumnCount)
                    {
                        row = column = -1;
                    }
                }
                else
                {
                    row = column = -1;
                }
            }

            // Reverse map from source column to view column, -1 for unselected columns; with
            // repeated indices the last position wins. Example: indices {4,1} give
            // wrapperCols[4]=0 and wrapperCols[1]=1.
            int[] wrapperCols = new int[this._wrapper.ColumnCount];
            int minCol = -1, maxCol = -1;
            this._minEnumerableRow = -1;
            wrapper.ResetIterator();

            // Every slot starts at -1, since repeated indices can leave columns unselected even
            // when the lengths match.
            if (wrapperCols.Length > 0)
            {
                Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(wrapperCols, 0, wrapperCols.Length, -1);
            }

            for (int i = 0; i < this._indices.Length; i++)
            {
                wrapperCols[this._indices[i]] = i;
            }

            while (wrapper.MoveNext())
            {
                int wrapperCol = wrapper.ColumnIndex;
                int col = wrapperCols[wrapperCol];
                if (col < 0) { continue; }
                // The maximum row is taken on every hit and the minimum only on the first, so they
                // come from the last and first selected cells visited. Example with {4,1}: cells
                // (0,1) then (2,4) give view columns 1 then 0, so rows 0..2 and columns 0..1.
                this._maxEnumerableRow = wrapper.RowIndex;
                if (minCol < 0)
                {
                    this._minEnumerableRow = wrapper.RowIndex;
                    minCol = maxCol = col; // 这三步必须在一个分组里，因为存在!>=的情形
                }
                else if (col < minCol)
                {
                    minCol = col;
                }
                else if (col > maxCol)
                {
                    maxCol = col;
                }
            }

            if (minCol < 0)
            {
                this.InitEmpty();
            }
            else
            {
                this._options |= MASK_EDGEINITED;
                this._minEnumerableCol = minCol;
                this._maxEnumerableCol = maxCol;
            }
            // Restores the saved source position; a scanned copy is instead released by marking it
            // idle.
            if (row > -1)
            {
                wrapper.MoveTo(row, column);
            }
            else if (wrapper != this._wrapper)
            {
                wrapper.IsIdle = true;
            }
        }
        #endregion
    }
}
