/*
 * Merges several child range wrappers into one grid of _rowCount by _colCount cells and walks it
 * in row-major order, stopping at each position where at least one child holds data. Children are
 * grouped by index: [0, _endOf2D) are two-dimensional, [_endOf2D, _endOf1R) are single rows whose
 * values are offered on every row, and [_endOf1R, end) are single columns whose values are offered
 * at the column being targeted. MoveTo and MoveNext move every child, and the Check*Match helpers
 * keep _rowIndex/_colIndex at the smallest position seen so far. _match flags the children sitting
 * at that position and _firstMatched points at the first of them. GetCopy, Transpose and Reverse
 * build new instances through the private constructor and carry over the data edges, which are
 * computed lazily.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// 集合区域封装节点(集合多个非1维区域)
    /// 可处理单行、单列、二维区域的数据存放信息,支持大数据量处理。
    /// </summary>
    internal class RangeDataWrapperCombinedMultiDiffDim : RangeDataWrapperCombinedMultiBase
    {
        #region 掩码
        /// <summary>
        /// 区域边界信息已初始化
        /// </summary>
        protected const int MASK_EDGEINITED = 0x0080;

        /// <summary>
        /// 最后定义的掩码
        /// </summary>
        protected const int MASK_LASTDEFINED3 = 0x0080;
        #endregion

        #region 成员变量

        /// <summary>
        /// 行数(1 or >1)
        /// </summary>
        private readonly int _rowCount;

        /// <summary>
        /// 列数(1 or >1)
        /// </summary>
        private readonly int _colCount;

        /// <summary>
        /// 二维区域子区域个数
        /// </summary>
        private readonly int _endOf2D;

        /// <summary>
        /// 一行、一列区域子区域个数
        /// </summary>
        private readonly int _endOf1R;

        /// <summary>
        /// 最小有值数据行索引
        /// </summary>
        private int _minEnumerableRow;

        /// <summary>
        /// 最大有值数据行索引
        /// </summary>
        private int _maxEnumerableRow;

        /// <summary>
        /// 最小有值数据列索引
        /// </summary>
        private int _minEnumerableCol;

        /// <summary>
        /// 最大有值数据列索引
        /// </summary>
        private int _maxEnumerableCol;

        /// <summary>
        /// 当前行索引
        /// </summary>
        private int _rowIndex;

        /// <summary>
        /// 当前列索引
        /// </summary>
        private int _colIndex;

        #endregion

        #region 构造方法
        /// <summary>
        /// 二维区域
        /// </summary>
        /// <param name="refMode">引用类型</param>
        /// <param name="baseType">数据类型</param>
        /// <param name="wrappers">原始数据(二维集合区域数据,包括集合数据区域)</param>
        /// <param name="algorithm">取数算法</param>
        /// <param name="relInfo">计算信息</param>
        /// <param name="rowCount">节点行数</param>
        /// <param name="colCount">节点列数</param>
        public RangeDataWrapperCombinedMultiDiffDim(RefMode refMode, FormulaNodeType baseType,
            IRangeDataWrapperFormulaNode[] wrappers, ICombinedAlgorithmMultiple algorithm,
            FormulaCalcRelInfo relInfo, int rowCount, int colCount, int endOf2D, int endOf1R)
            :base(refMode, baseType, wrappers, algorithm, relInfo)
        {
            // The loops below slice _wrappers by _endOf2D and _endOf1R, so the array must already
            // be ordered as 2D children, then single-row children, then single-column children.
            _rowCount = rowCount;
            _colCount = colCount;
            _endOf2D = endOf2D;
            _endOf1R = endOf1R;
        }

        /// <summary>
        /// 复制构造
        /// </summary>
        /// <param name="source">待复制对象</param>
        /// <param name="wrappers">数据数组</param>
        /// <param name="rowCount">节点行数</param>
        /// <param name="colCount">节点列数</param>
        private RangeDataWrapperCombinedMultiDiffDim(RangeDataWrapperCombinedMultiDiffDim source,
             IRangeDataWrapperFormulaNode[] wrappers, int rowCount, int colCount, int endOf2D, int endOf1R)
            : base(source, source._options, wrappers)
        {
            // Passes the source's option bits to the base; the callers then set the edge fields of
            // the new node themselves when they are known.
            _rowCount = rowCount;
            _colCount = colCount;
            _endOf2D = endOf2D;
            _endOf1R = endOf1R;
        }
        #endregion

        #region 重载
        /// <summary>
        /// 获取当前序列索引处的数据(GetValue方法具有穿透性,本方法不具有穿透性)
        /// </summary>
        /// <param name="wrapper">原始封装值</param>
        /// <param name="dataIndex">序列索引</param>
        /// <returns>当前序列索引处的数据</returns>
        protected override IFormulaCalcNode GetParamBySequence(IRangeDataWrapperFormulaNode wrapper, int dataIndex)
        {
            // Splits a row-major sequence number by _colCount: with 4 columns, index 9 reads row
            // 2, column 1 of the given child.
            return wrapper.GetValue(dataIndex / _colCount, dataIndex % _colCount);
        }

        /// <summary>
        /// 复制结点
        /// </summary>
        /// <param name="relInfo">计算信息</param>
        /// <returns>复制结点</returns>
        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            // Known edges with a negative _maxEnumerableRow mean no child holds data, so an empty
            // wrapper of the same size is returned instead of a copy.
            if (((_options & MASK_EDGEINITED) != 0) && (_maxEnumerableRow < 0))
            {//无数据区域
                return new RangeDataWrapperEmpty(this.DefaultValue, this.RefMode, this.BaseType,
                    _rowCount, _colCount, this.ContainsVariableItem);
            }
            RangeDataWrapperCombinedMultiDiffDim copy = new RangeDataWrapperCombinedMultiDiffDim(
                this, GetClonedWrappers(relInfo), _rowCount, _colCount, _endOf2D, _endOf1R);
            // Edge fields are copied only when already computed; otherwise the copy computes its
            // own on first access.
            if ((_options & MASK_EDGEINITED) != 0)
            {//复制有值数据边界信息
                if (_maxEnumerableRow < 0)
                {
                    copy._minEnumerableRow = -1;
                    copy._minEnumerableCol = -1;
                    copy._maxEnumerableRow = -1;
                    copy._maxEnumerableCol = -1;
                }
                else
                {
                    copy._minEnumerableRow = _minEnumerableRow;
                    copy._minEnumerableCol = _minEnumerableCol;
                    copy._maxEnumerableRow = _maxEnumerableRow;
                    copy._maxEnumerableCol = _maxEnumerableCol;
                }
            }
            return copy;
        }

        /// <summary>
        /// 转置
        /// </summary>
        /// <returns>转置结点</returns>
        public override IRangeDataWrapperFormulaNode Transpose()
        {
            if (((_options & MASK_EDGEINITED) != 0) && (_maxEnumerableRow < 0))
            {//无数据区域
                return new RangeDataWrapperEmpty(this.DefaultValue, this.RefMode, this.BaseType,
                    _colCount, _rowCount, this.ContainsVariableItem);
            }
            // Scans from the end for the last wrapper here that is a single column and sets
            // endOf1R to one past it; if none is found the loop leaves -1. Example: wrappers 2D,
            // row, column, column give 4.
            int endOf1R = _wrappers.Length - 1;
            //判别是否为1行区域
            while (endOf1R > -1)
            {
                if (_wrappers[endOf1R].SingleColumn)
                {
                    endOf1R++;
                    break;
                }
                endOf1R--;
            }
            // The new node gets swapped row and column counts, transposed children and the same
            // _endOf2D.
            RangeDataWrapperCombinedMultiDiffDim transpose = new RangeDataWrapperCombinedMultiDiffDim(
                this, GetTransposedWrappers(), _colCount, _rowCount, _endOf2D, endOf1R);
            if ((_options & MASK_EDGEINITED) != 0)
            {//复制有值数据边界信息
                if (_maxEnumerableRow < 0)
                {
                    transpose._minEnumerableRow = -1;
                    transpose._minEnumerableCol = -1;
                    transpose._maxEnumerableRow = -1;
                    transpose._maxEnumerableCol = -1;
                }
                else
                {
                    // The data edges swap along with the grid: the row span becomes the column
                    // span and the reverse.
                    transpose._minEnumerableRow = _minEnumerableCol;
                    transpose._minEnumerableCol = _minEnumerableRow;
                    transpose._maxEnumerableRow = _maxEnumerableCol;
                    transpose._maxEnumerableCol = _maxEnumerableRow;
                }
            }
            // The new node is put on the start position before it is returned.
            transpose.ResetIterator();
            return transpose;
        }

        /// <summary>
        /// 反转区域(对顺序依赖的区域使用，比如开区域，偏移开区域等)
        /// </summary>
        /// <returns>反转结点</returns>
        public override IRangeDataWrapperFormulaNode Reverse()
        {
            if (((_options & MASK_EDGEINITED) != 0) && (_maxEnumerableRow < 0))
            {//无数据区域
                return new RangeDataWrapperEmpty(this.DefaultValue, this.RefMode, this.BaseType,
                    _rowCount, _colCount, this.ContainsVariableItem);
            }
            RangeDataWrapperCombinedMultiDiffDim reverse = new RangeDataWrapperCombinedMultiDiffDim(
                this, GetReversedWrappers(), _rowCount, _colCount, _endOf2D, _endOf1R);
            if ((_options & MASK_EDGEINITED) != 0)
            {//复制有值数据边界信息
                if (_maxEnumerableRow < 0)
                {
                    reverse._minEnumerableRow = -1;
                    reverse._minEnumerableCol = -1;
                    reverse._maxEnumerableRow = -1;
                    reverse._maxEnumerableCol = -1;
                }
                else
                {
                    // Mirrors the edges: with 10 rows and data on rows 2 to 5, the reversed max is
                    // 10 - 1 - 2 = 7 and the min is 10 - 1 - 5 = 4, giving rows 4 to 7.
                    reverse._maxEnumerableRow = _rowCount - 1 - _minEnumerableRow;
                    reverse._maxEnumerableCol = _colCount - 1 - _minEnumerableCol;
                    reverse._minEnumerableRow = _rowCount - 1 - _maxEnumerableRow;
                    reverse._minEnumerableCol = _colCount - 1 - _maxEnumerableCol;
                }
            }
            reverse.ResetIterator();
            return reverse;
        }

        /// <summary>
        /// 将迭代器设置到指定的行、列序列
        /// </summary>
        /// <param name="row">行索引</param>
        /// <param name="col">列索引</param>
        /// <returns>是否有匹配数据</returns>
        public override bool MoveTo(int row, int col)
        {
            // A repeated call for the current position returns at once without touching any child.
            if ((this._rowIndex == row) && (this._colIndex == col))
            {
                return true;
            }
            this._value = null;
            // Starts from the sentinel (_rowCount, _colCount), which lies beyond every real cell,
            // so the first child that lands anywhere becomes the candidate.
            this._rowIndex = this._rowCount;
            this._colIndex = this._colCount;
            this._firstMatched = 0;
            int i;
            IRangeDataWrapperFormulaNode wrapper;
            // Each 2D child seeks to (row, col) and reports its own next cell at or after the
            // target.
            for (i = 0; i < _endOf2D; i++)
            {
                wrapper = _wrappers[i];
                if (wrapper.MoveTo(row, col))
                {
                    _next[i] = true;
                    this.Check2DMatch(wrapper, i);
                    continue;
                }
                // _firstMatched steps past children that cannot match, so it stays on the first
                // child still in play.
                _next[i] = false;
                _match[i] = false;
                if (_firstMatched == i)
                {
                    _firstMatched++;
                }
            }
            if (_endOf1R > _endOf2D)
            {
                for (i = _endOf2D; i < _endOf1R; i++)
                {
                    wrapper = _wrappers[i];
                    // A single-row child is searched by column only; the value it finds is placed
                    // on the requested row at the child's own column.
                    if (wrapper.MoveToSequence(col))
                    {
                        _next[i] = true;
                        this.Check1RMatch(row, wrapper.ColumnIndex, i);
                        continue;
                    }
                    _next[i] = false;
                    _match[i] = false;
                    if (_firstMatched == i)
                    {
                        _firstMatched++;
                    }
                }
            }
            if (_endOf1R < _wrappers.Length)
            {
                for (i = _endOf1R; i < _wrappers.Length; i++)
                {
                    wrapper = _wrappers[i];
                    // A single-column child is searched by row only; its value is placed at the
                    // requested column on the child's own row.
                    if (wrapper.MoveToSequence(row))
                    {
                        _next[i] = true;
                        this.Check1CMatch(wrapper.RowIndex, col, i);
                        continue;
                    }
                    _next[i] = false;
                    _match[i] = false;
                    if (_firstMatched == i)
                    {
                        _firstMatched++;
                    }
                }
            }
            // If no candidate landed on the requested row and single-row children exist, the next
            // row must hold their data because they repeat on every row. Example: target row 3
            // with all 2D hits on row 6 moves _rowIndex to 4 and clears the matches from
            // _firstMatched on.
            if ((_rowIndex > row) && (row + 1 < _rowCount) && (_endOf1R > _endOf2D))
            {
                if (_rowIndex > row + 1)
                {
                    _rowIndex = row + 1;
                    if (_firstMatched < _wrappers.Length)
                    {
                        _match.Fill(_firstMatched, _wrappers.Length, false);
                    }
                    _colIndex = this._colCount;
                }
                // Restarts the single-row children from their first cell to find the leftmost
                // column on the chosen row.
                this.ReCheckSingleRow();
                return true;
            }
            // True when some child sits at the chosen position.
            return _firstMatched < _wrappers.Length;
        }

        /// <summary>
        /// 二维区域匹配
        /// </summary>
        /// <param name="wrapper">区域</param>
        /// <param name="index">当前序号</param>
        /// <returns>同步匹配</returns>
        private void Check2DMatch(IRangeDataWrapperFormulaNode wrapper, int index)
        {
            //区域2D项目,若无数据不知道宽度和高度时不可返回
            int row = wrapper.RowIndex;
            // Keeps the smallest (row, column) in row-major order: the same position joins the
            // match set, a later one is rejected, and an earlier one becomes the new candidate.
            if (row == _rowIndex)
            {//行索引一致
                int col = wrapper.ColumnIndex;
                if (col == _colIndex)
                {//行列索引均一致,设为匹配项
                    _match[index] = true;
                    return;
                }
                else if (col > _colIndex)
                {//已找到列索引,当前区域项目不匹配
                    _match[index] = false;
                    return;
                }
                // Same row but an earlier column: the column is taken, then the code falls through
                // to the match and clearing below.
                _colIndex = col;
            }
            else if (row < _rowIndex)
            {
                _rowIndex = row;
                //重置列索引
                _colIndex = wrapper.ColumnIndex;
            }
            else
            {//已找到更小的行索引,当前区域项目不匹配
                _match[index] = false;
                return;
            }
            //行索引一致,列索引更小;行索引更小;设为匹配状态
            _match[index] = true;
            // Children before index that matched the older candidate are no longer at the smallest
            // position, so their flags are cleared and this child becomes the first match.
            if (_firstMatched < index)
            {//取消前序匹配信息
                _match.Fill(_firstMatched, index, false);
                _firstMatched = index;
            }
        }

        /// <summary>
        /// 一行(二维集合区域数据除外)区域匹配
        /// </summary>
        /// <param name="row">行索引</param>
        /// <param name="col">列索引</param>
        /// <param name="index">当前序号</param>
        /// <returns>同步匹配</returns>
        private void Check1RMatch(int row, int col, int index)
        {
            // row is the target row shared by all single-row children; a _rowIndex above it means
            // nothing has landed on this row yet, so this child's cell wins outright.
            if (_rowIndex > row)
            {//已知行索引比本区域行索引大,设为[区域起始单元格匹配]
                _rowIndex = row;
                _colIndex = col;
                _match[index] = true;
                if (_firstMatched < index)
                {//取消前序匹配信息
                    _match.Fill(_firstMatched, index, false);
                    _firstMatched = index;
                }
            }
            else
            {
                // Otherwise the candidate is on this row, so only the columns are compared.
                if (col > _colIndex)
                {//已知行索引为本区域行索引,列索引更大,设为非匹配
                    _match[index] = false;
                }
                else
                {
                    // An equal column joins the match set; a smaller one also moves the candidate
                    // left and clears the earlier matches.
                    _match[index] = true;
                    if (col < _colIndex)
                    {//已知行索引为本区域行索引,列索引更小
                        _colIndex = col;
                        if (_firstMatched < index)
                        {//取消前序匹配信息
                            _match.Fill(_firstMatched, index, false);
                            _firstMatched = index;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 一列(二维集合区域数据及一行数据除外)区域匹配
        /// </summary>
        /// <param name="row">行索引</param>
        /// <param name="col">列索引</param>
        /// <param name="index">当前序号</param>
        /// <returns>同步匹配</returns>
        private void Check1CMatch(int row, int col, int index)
        {
            // row is this child's own next row and col is the targeted column; a child whose row
            // is after the candidate row is not a match.
            if (row > _rowIndex)
            {
                _match[index] = false;
            }
            else
            {
                _match[index] = true;
                // An earlier row takes over both indexes; on the same row only a smaller column
                // replaces the candidate.
                if (row < _rowIndex)
                {
                    _rowIndex = row;
                    _colIndex = col;
                    if (_firstMatched < index)
                    {//取消前序匹配信息
                        _match.Fill(_firstMatched, index, false);
                        _firstMatched = index;
                    }
                }
                else if (col < _colIndex)
                {
                    _colIndex = col;
                    if (_firstMatched < index)
                    {//取消前序匹配信息
                        _match.Fill(_firstMatched, index, false);
                        _firstMatched = index;
                    }
                }
            }
        }

        /// <summary>
        /// 重新检查本行已知列索引数据
        /// </summary>
        private void ReCheckSingleRow()
        {
            // Only the single-row group is rescanned, so the first match is searched from
            // _endOf2D. _colIndex is either _colCount after a row jump, which lets any child with
            // data lead, or the column already found on that row.
            _firstMatched = _endOf2D;
            IRangeDataWrapperFormulaNode wrapper;
            int cnt = _endOf2D;
            while (cnt < _endOf1R)
            {
                wrapper = _wrappers[cnt];
                // Reset followed by MoveNext puts each child on its first cell, which is its
                // leftmost column on the new row.
                wrapper.ResetIterator();
                if (wrapper.MoveNext())
                {
                    _next[cnt] = true;
                    int col = wrapper.ColumnIndex;
                    if (col == _colIndex)
                    {
                        _match[cnt] = true;
                    }
                    else if (col < _colIndex)
                    {
                        _colIndex = col;
                        _match[cnt] = true;
                        if (_firstMatched < cnt)
                        {//取消前序匹配信息
                            _match.Fill(_firstMatched, cnt, false);
                            _firstMatched = cnt;
                        }
                    }
                    else if (_firstMatched == cnt)
                    {//取消非匹配信息
                        // A later column leaves this child out; _firstMatched steps past it only
                        // if it pointed here.
                        _firstMatched++;
                    }
                }
                else
                {
                    _next[cnt] = false;
                    _match[cnt] = false;
                    if (_firstMatched == cnt)
                    {//取消非匹配信息
                        _firstMatched++;
                    }
                }
                cnt++;
            }
        }

        /// <summary>
        /// 将迭代器设置到指定的序列
        /// </summary>
        /// <param name="dataIndex">数据序列索引</param>
        /// <returns>迭代器是否可用</returns>
        public override bool MoveToSequence(int dataIndex)
        {
            // Uses the same row-major split as GetParamBySequence, then delegates to MoveTo.
            return this.MoveTo(dataIndex / _colCount, dataIndex % _colCount);
        }

        /// <summary>
        /// 重置当前对象，使得迭代器可以重新从数据的第一个结果读起。
        /// (需要遍历对象时使用)
        /// 应先判断(wrapper.BaseType &amp; FormulaNodeType.MASK_USING) != 0 方可使用
        /// </summary>
        public override void ResetIterator()
        {
            base.ResetIterator();
            // Row -1 with column _colCount makes the next MoveNext wrap to the start: colIndex
            // becomes _colCount + 1, which is past the end, so rowIndex becomes -1 + 1 = 0 with
            // column 0 and reset1D set.
            this._rowIndex = -1;
            this._colIndex = this._colCount;
        }

        /// <summary>
        /// 试图将当前未读取的行列数据改为下一个(使用前先调用一次MoveNext或MoveTo)
        /// </summary>
        /// <returns>是否有下一个数据</returns>
        public override bool MoveNext()
        {
            IRangeDataWrapperFormulaNode wrapper;
            // A _moveIndex above -1 names one child whose own next cell drives this step. The
            // position is rebuilt through MoveTo from that child's cell, and _moveIndex is cleared
            // on each exit.
            if (_moveIndex > -1)
            {
                wrapper = _wrappers[_moveIndex];
                if (wrapper.SingleRow)
                {//1行数据
                    if (_next[_moveIndex])
                    {
                        this._moveIndex = -1;
                        return this.MoveTo(this._rowIndex, wrapper.ColumnIndex);
                    }
                    // A single-row child that has run out on this row restarts on the next row
                    // from its first column.
                    _rowIndex++;
                    if (_rowIndex < _rowCount)
                    {
                        wrapper.ResetIterator();
                        if (wrapper.MoveNext())
                        {
                            this._moveIndex = -1;
                            return this.MoveTo(_rowIndex, wrapper.ColumnIndex);
                        }
                    }
                }
                else if (wrapper.SingleColumn)
                {//1列数据
                    if (_next[_moveIndex])
                    {
                        this._moveIndex = -1;
                        // A single-column child resumes at its next row, column 0.
                        return this.MoveTo(wrapper.RowIndex, 0);
                    }
                    //无下一个数据
                }
                else
                {//2维数据
                    if (_next[_moveIndex])
                    {
                        this._moveIndex = -1;
                        return this.MoveTo(wrapper.RowIndex, wrapper.ColumnIndex);
                    }
                }
                this._moveIndex = -1;
                return false;
            }
            this._value = null;
            // Normal step: the target is the next column, or column 0 of the next row once the row
            // ends; after the last row nothing is left.
            int colIndex = this._colIndex + 1;
            int rowIndex;
            bool reset1D;
            int i;
            if (colIndex >= _colCount)
            {
                rowIndex = this._rowIndex + 1;
                if (rowIndex >= this._rowCount)
                {//无下一个数据
                    return false;
                }
                reset1D = true;
                colIndex = 0;
            }
            else
            {
                rowIndex = this._rowIndex;
                reset1D = false;
            }
            this._rowIndex = this._rowCount;
            this._colIndex = this._colCount;
            this._firstMatched = 0;
            for (i = 0; i < _endOf2D; i++)
            {
                wrapper = _wrappers[i];
                // Children that matched the last position advance one cell; the others still hold
                // an unread cell and are only compared again.
                if (_match[i])
                {
                    if (wrapper.MoveNext())
                    {
                        //继续迭代,当前未找到合适数据
                        this.Check2DMatch(wrapper, i);
                        continue;
                    }
                    _next[i] = false;
                    _match[i] = false;
                    if (_firstMatched == i)
                    {//取消前序匹配信息
                        _firstMatched++;
                    }
                    continue;
                }
                if (_next[i])
                {//可以迭代
                    this.Check2DMatch(wrapper, i);
                    continue;
                }
                if (_firstMatched == i)
                {//取消非匹配信息
                    _firstMatched++;
                }
            }
            if (_endOf1R > _endOf2D)
            {
                for (i = _endOf2D; i < _endOf1R; i++)
                {
                    wrapper = _wrappers[i];
                    // On a new row every single-row child restarts from its first column, because
                    // its cells repeat on each row.
                    if (reset1D)
                    {//重置数据行位置
                        wrapper.ResetIterator();
                        if (wrapper.MoveNext())
                        {
                            _next[i] = true;
                            this.Check1RMatch(rowIndex, wrapper.ColumnIndex, i);
                            continue;
                        }
                        _next[i] = false;
                        _match[i] = false;
                        if (_firstMatched == i)
                        {//取消前序匹配信息
                            _firstMatched++;
                        }
                        continue;
                    }
                    // On the same row a matched single-row child advances to its next column; an
                    // unmatched child keeps its unread column.
                    if (_match[i])
                    {
                        if (wrapper.MoveNext())
                        {
                            this.Check1RMatch(rowIndex, wrapper.ColumnIndex, i);
                            continue;
                        }
                        _next[i] = false;
                        _match[i] = false;
                        if (_firstMatched == i)
                        {//取消前序匹配信息
                            _firstMatched++;
                        }
                        continue;
                    }
                    if (_next[i])
                    {
                        this.Check1RMatch(rowIndex, wrapper.ColumnIndex, i);
                        continue;
                    }
                    if (_firstMatched == i)
                    {//取消前序匹配信息
                        _firstMatched++;
                    }
                }
            }
            // Single-column children are consulted only on a new row, or when the 2D and
            // single-row groups left nothing on the target row.
            if (((reset1D) || (this._rowIndex > rowIndex)) && (this._endOf1R < _wrappers.Length))
            {
                for (i = _endOf1R; i < _wrappers.Length; i++)
                {
                    wrapper = _wrappers[i];
                    if (_match[i])
                    {//上次为匹配项
                        if (wrapper.MoveNext())
                        {//可以继续
                            // The column offered is the target colIndex, not one taken from the
                            // child.
                            this.Check1CMatch(wrapper.RowIndex, colIndex, i);
                            continue;
                        }
                        //不能继续,本行无此列(有，则只可能是同行,无法匹配)
                        _next[i] = false;
                        _match[i] = false;
                        if (_firstMatched == i)
                        {//取消前序匹配信息
                            _firstMatched++;
                        }
                        continue;
                    }
                    if (_next[i])
                    {//可以继续
                        this.Check1CMatch(wrapper.RowIndex, colIndex, i);
                        continue;
                    }
                    //无下一个数据
                    if (_firstMatched == i)
                    {//取消前序匹配信息
                        _firstMatched++;
                    }
                }
            }
            // Uses the same next-row fallback as MoveTo: when single-row children exist and
            // nothing landed on the target row, row + 1 is bound to have data.
            if ((this._rowIndex > rowIndex) && (rowIndex + 1 < this._rowCount) && (this._endOf1R > this._endOf2D))
            {
                if (this._rowIndex > rowIndex + 1)
                {
                    this._rowIndex = rowIndex + 1;
                    if (this._firstMatched < _wrappers.Length)
                    {
                        _match.Fill(this._firstMatched, this._wrappers.Length, false);
                    }
                    this._colIndex = this._colCount;
                }
                this.ReCheckSingleRow();
                return true;
            }
            // True when some child sits at the new position.
            return this._firstMatched < _wrappers.Length;
        }

        /// <summary>
        /// 获得当前对象的一行的封装
        /// </summary>
        /// <param name="row">行数</param>
        /// <returns>封装</returns>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            // When single-column children are present, the row is exposed through a filter over
            // this grid. Otherwise each child gives its own row, and the results are combined into
            // a 1D node with the same algorithm.
            if (this._endOf1R < _wrappers.Length)
            {//存在1行1列数据信息
                return new RangeDataWrapperFilterSingleRow(this.RefMode, this.BaseType, this, row);
            }
            IRangeDataWrapperFormulaNode[] wrappers = new IRangeDataWrapperFormulaNode[_wrappers.Length];
            for (int i = 0; i < _wrappers.Length; i++)
            {
                wrappers[i] = _wrappers[i].GetSingleRow(row);
            }
            return new RangeDataWrapperCombinedMultiSame1D(this.RefMode, this.BaseType, wrappers, _algorithm, this._relInfo);
        }

        /// <summary>
        /// 获得当前对象的一行的封装
        /// </summary>
        /// <param name="row">行数</param>
        /// <param name="colOffset">开始列偏移</param>
        /// <param name="colCount">列数</param>
        /// <param name="refMode">引用模式</param>
        /// <param name="baseType">数据类型</param>
        /// <returns>封装</returns>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            // The filter route is trimmed to colOffset and colCount through To1D; the other route
            // cuts each child to the same span.
            if (this._endOf1R < _wrappers.Length)
            {//存在1行1列数据信息
                RangeDataWrapperFilterSingleRow single = new RangeDataWrapperFilterSingleRow(refMode, baseType, this, row);
                return single.To1D(colOffset, colCount, false, refMode, baseType);
            }
            int rowCount = this._wrappers.Length;
            IRangeDataWrapperFormulaNode[] wrappers = new IRangeDataWrapperFormulaNode[rowCount];
            for (int i = 0; i < rowCount; i++)
            {
                wrappers[i] = _wrappers[i].GetSingleRow(row, colOffset, colCount);
            }
            return new RangeDataWrapperCombinedMultiSame1D(refMode, baseType, wrappers, _algorithm, this._relInfo);
        }

        /// <summary>
        /// 获得当前对象的一列的封装
        /// </summary>
        /// <param name="column">列数</param>
        /// <returns>封装</returns>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            // A filter is used when single-row children exist; otherwise each child gives its own
            // column.
            if (_endOf1R > _endOf2D)
            {//存在1行1列数据信息
                return new RangeDataWrapperFilterSingleColumn(this.RefMode, this.BaseType, this, column);
            }
            IRangeDataWrapperFormulaNode[] wrappers = new IRangeDataWrapperFormulaNode[_wrappers.Length];
            for (int i = 0; i < _wrappers.Length; i++)
            {
                wrappers[i] = _wrappers[i].GetSingleColumn(column);
            }
            return new RangeDataWrapperCombinedMultiSame1D(this.RefMode, this.BaseType, wrappers, _algorithm, this._relInfo);
        }

        /// <summary>
        /// 获得当前对象的一列的封装
        /// </summary>
        /// <param name="column">列数</param>
        /// <param name="rowOffset">开始行偏移</param>
        /// <param name="rowCount">行数</param>
        /// <param name="refMode">引用模式</param>
        /// <param name="baseType">数据类型</param>
        /// <returns>封装</returns>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
        {
            // The filter route is trimmed to rowOffset and rowCount through To1D; the other route
            // cuts each child to the same span.
            if (_endOf1R > _endOf2D)
            {//存在1行1列数据信息
                RangeDataWrapperFilterSingleColumn single = new RangeDataWrapperFilterSingleColumn(refMode, baseType, this, column);
                return single.To1D(rowOffset, rowCount, true, refMode, baseType);
            }
            int colCount = this._wrappers.Length;
            IRangeDataWrapperFormulaNode[] wrappers = new IRangeDataWrapperFormulaNode[colCount];
            for (int i = 0; i < colCount; i++)
            {
                wrappers[i] = _wrappers[i].GetSingleColumn(column, rowOffset, rowCount);
            }
            return new RangeDataWrapperCombinedMultiSame1D(refMode, baseType, wrappers, _algorithm, this._relInfo);
        }

        /// <summary>
        /// 返回一个具有穿透性的对象，这个对象能根据行列索引定位值
        /// </summary>
        /// <param name="relInfo">计算相关信息</param>
        /// <returns>具有穿透性封装对象</returns>
        public override IRangeDataWrapperFormulaNode GetCachedWrapper(FormulaCalcRelInfo relInfo)
        {
            // Edges are computed on demand, and a grid found empty is returned as is. Otherwise a
            // 2D value cache is built over this node and wrapped together with the calculation
            // info.
            if ((_options & MASK_EDGEINITED) == 0)
            {
                InitEdge();
                if (_maxEnumerableRow < 0)
                {
                    return this;
                }
            }
            WrapperValueCache2D cache = new WrapperValueCache2D(this, this._defaultValue);
            return new RangeDataWrapperCombinedWithCache(this, cache, relInfo);
        }

        #endregion

        #region 成员属性
        /// <summary>
        /// 返回数据对象是否只描述了一行数据。
        /// 可通过 GetValue(0, int column) 访问数据。
        /// 或者使用 ResetIterator()方法重置到初始位置,获取每个索引值。
        /// </summary>
        public override bool SingleRow
        {
            get { return false; }
        }
        /// <summary>
        /// 返回数据对象是否只描述了一列数据。
        /// 可通过 GetValue(int row, 0) 访问数据。
        /// 或者使用 ResetIterator()方法重置到初始位置,获取每个索引值。
        /// </summary>
        public override bool SingleColumn
        {
            get { return false; }
        }
        /// <summary>
        /// 返回数据行数
        /// </summary>
        public override int RowCount
        {
            get { return _rowCount; }
        }
        /// <summary>
        /// 返回数据列数
        /// </summary>
        public override int ColumnCount
        {
            get { return _colCount; }
        }

        /// <summary>
        /// 返回数据个数。对于1行或1列数据等于行或列数+1。
        /// </summary>
        public override int DataCount
        {
            // The grid's full cell count, rows times columns, whether or not the cells hold data.
            get { return this._rowCount * _colCount; }
        }

        /// <summary>
        /// 取得当前的行索引
        /// </summary>
        public override int RowIndex
        {
            get { return this._rowIndex; }
        }

        /// <summary>
        /// 取得当前的列索引
        /// </summary>
        public override int ColumnIndex
        {
            get { return this._colIndex; }
        }

        /// <summary>
        /// 取得当前的数据索引
        /// </summary>
        public override int DataIndex
        {
            // Row-major index: row 2, column 1 with 4 columns gives 9. Right after ResetIterator
            // it is -1 × _colCount + _colCount = 0.
            get { return _rowIndex * _colCount + _colIndex; }
        }
        /// <summary>
        /// 返回区域边界信息是否已初始化
        /// </summary>
        public override bool EnumerableEdgeInited
        {
            get { return ((_options & MASK_EDGEINITED) != 0); }
        }
        /// <summary>
        /// 取得有值数据区域最小行索引(含准确值,非近似值)
        /// </summary>
        public override int MinEnumerableRowIndex
        {
            get
            {
                // Edges are computed on the first read of any edge property and reused afterwards.
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return _minEnumerableRow;
            }
        }
        /// <summary>
        /// 返回有值数据区域最大行索引(实则尾行索引后1位，含准确值,非近似值)
        /// </summary>
        public override int MaxEnumerableRowIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return _maxEnumerableRow;
            }
        }
        /// <summary>
        /// 取得有值数据区域最小列索引(含准确值,非近似值)
        /// </summary>
        public override int MinEnumerableColumnIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return _minEnumerableCol;
            }
        }
        /// <summary>
        /// 取得有值数据区域最大列索引(实则尾列索引后1位，含准确值,非近似值)
        /// </summary>
        public override int MaxEnumerableColumnIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return _maxEnumerableCol;
            }
        }
        #endregion

        #region 工具方法
        /// <summary>
        /// 初始化区域边界
        /// </summary>
        private void InitEdge()
        {
            // The flag is set first, so the edges are computed once per instance.
            _options |= MASK_EDGEINITED;
            // Single-row children repeat on every row, so all rows count as holding data.
            if (this._endOf1R > this._endOf2D)
            {//存在1行数据
                _minEnumerableRow = 0;
                _maxEnumerableRow = _rowCount - 1;
                // If single-column children are present too, every column counts as holding data.
                if (this._endOf1R < this._wrappers.Length)
                {
                    _minEnumerableCol = 0;
                    _maxEnumerableCol = _colCount - 1;
                }
                else
                {//无1列数据时
                    // Otherwise the column span is the union over all children, skipping negative
                    // minimums from empty children and keeping the largest maximum. Example:
                    // minimums -1, 4, 2 and maximums -1, 9, 6 give columns 2 to 9.
                    IRangeDataWrapperFormulaNode wrapper = this._wrappers[0];
                    _minEnumerableCol = wrapper.MinEnumerableColumnIndex;
                    _maxEnumerableCol = wrapper.MaxEnumerableColumnIndex;
                    for (int i = 1; i < this._wrappers.Length; i++)
                    {
                        wrapper = this._wrappers[i];
                        if (_minEnumerableCol < 0)
                        {
                            _minEnumerableCol = wrapper.MinEnumerableColumnIndex;
                        }
                        else
                        {
                            int cnt = wrapper.MinEnumerableColumnIndex;
                            if ((cnt > -1) && (cnt < _minEnumerableCol))
                            {
                                _minEnumerableCol = cnt;
                            }
                        }
                        _maxEnumerableCol = Math.Max(_maxEnumerableCol, wrapper.MaxEnumerableColumnIndex);
                    }
                }
                return;
            }
            //不存在1行数据
            _minEnumerableCol = 0;
            _maxEnumerableCol = _colCount - 1;
            // With no single-row children, all columns are taken as full, and the row span is the
            // union of the children's row edges, built the same way as the column union above.
            IRangeDataWrapperFormulaNode single = this._wrappers[0];
            _minEnumerableRow = single.MinEnumerableRowIndex;
            _maxEnumerableRow = single.MaxEnumerableRowIndex;
            for (int i = 1; i < this._wrappers.Length; i++)
            {
                single = this._wrappers[i];
                if (_minEnumerableRow < 0)
                {
                    _minEnumerableRow = single.MinEnumerableRowIndex;
                }
                else
                {
                    int cnt = single.MinEnumerableRowIndex;
                    if ((cnt > -1) && (cnt < _minEnumerableRow))
                    {
                        _minEnumerableRow = cnt;
                    }
                }
                _maxEnumerableRow = Math.Max(_maxEnumerableRow, single.MaxEnumerableRowIndex);
            }
        }
        #endregion
    }
}
