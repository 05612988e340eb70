/*
 * Merges several one-dimensional child wrappers into a single row or column and walks their data
 * indexes in ascending order. The orientation comes from the first child and is held in the
 * MASK_VERTICAL bit of _options, so row and column queries reduce to one data index along the
 * line. MoveToSequence and MoveNext track the smallest child DataIndex in a local counter that
 * starts at _dataCount. They flag each child at that index in _match and keep _firstMatched on the
 * first such child. The data-index edges are computed lazily by InitEdge and carried into copies,
 * transposes and reversals.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// 一行或一列区域封装节点
    /// 可处理一行数据、一列数据，支持大数据量处理。
    /// </summary>
    internal class RangeDataWrapperCombinedMultiSame1D : RangeDataWrapperCombinedMultiBase
    {
        #region 掩码
        /// <summary>
        /// 区域边界信息已初始化
        /// </summary>
        protected const int MASK_EDGEINITED = 0x0080;

        /// <summary>
        /// 是否垂直方向标志位
        /// </summary>
        protected const int MASK_VERTICAL = 0x0100;

        /// <summary>
        /// 最后定义的掩码
        /// </summary>
        protected const int MASK_LASTDEFINED3 = 0x0100;
        #endregion

        #region 成员变量
        /// <summary>
        /// 数据个数
        /// </summary>
        private readonly int _dataCount;

        /// <summary>
        /// 最小有值数据索引
        /// </summary>
        private int _minEnumerableIndex;

        /// <summary>
        /// 最大有值数据索引
        /// </summary>
        private int _maxEnumerableIndex;
        #endregion

        #region 构造方法
        /// <summary>
        /// 构做1D(垂直方向或水平方向)
        /// </summary>
        /// <param name="refMode">引用类型</param>
        /// <param name="baseType">数据类型</param>
        /// <param name="wrappers">原始数据</param>
        /// <param name="algorithm">取数算法</param>
        /// <param name="relInfo">计算信息</param>
        public RangeDataWrapperCombinedMultiSame1D(RefMode refMode, FormulaNodeType baseType,
            IRangeDataWrapperFormulaNode[] wrappers, ICombinedAlgorithmMultiple algorithm, FormulaCalcRelInfo relInfo)
            : base(refMode, baseType, wrappers, algorithm, relInfo)
        {
            // This reads _wrappers[0], so at least one child is required; that child's orientation
            // sets the orientation of the whole node.
            if (_wrappers[0].SingleColumn)
            {//垂直方向
                _options |= MASK_VERTICAL;
            }
            // The length is taken from the first child only.
            _dataCount = _wrappers[0].DataCount;
        }

        /// <summary>
        /// 复制构造
        /// </summary>
        /// <param name="source">待复制对象</param>
        /// <param name="options">选项标志</param>
        /// <param name="wrappers">数据数组</param>
        private RangeDataWrapperCombinedMultiSame1D(RangeDataWrapperCombinedMultiSame1D source,
             int options, IRangeDataWrapperFormulaNode[] wrappers)
            : base(source, options, wrappers)
        {
            // The orientation bit arrives in options from the caller, which is how Transpose flips
            // it.
            _dataCount = _wrappers[0].DataCount;
        }
        #endregion

        #region 重载
        /// <summary>
        /// 复制结点
        /// </summary>
        /// <param name="relInfo">计算信息</param>
        /// <returns>复制结点</returns>
        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            // A node known to be empty becomes an empty wrapper shaped along the current
            // orientation: _dataCount rows by 1 column when vertical, and 1 row by _dataCount
            // columns otherwise.
            if (((_options & MASK_EDGEINITED) != 0) && (_maxEnumerableIndex < 0))
            {//无数据区域
                if ((_options & MASK_VERTICAL) != 0)
                {
                    return new RangeDataWrapperEmpty(this.DefaultValue, this.RefMode, this.BaseType,
                        _dataCount, 1, this.ContainsVariableItem);
                }
                return new RangeDataWrapperEmpty(this.DefaultValue, this.RefMode, this.BaseType,
                    1, _dataCount, this.ContainsVariableItem);
            }
            RangeDataWrapperCombinedMultiSame1D copy = new RangeDataWrapperCombinedMultiSame1D(
                this, this._options, GetClonedWrappers(relInfo));
            if ((_options & MASK_EDGEINITED) != 0)
            {//复制有值数据边界信息
                copy._minEnumerableIndex = _minEnumerableIndex;
                copy._maxEnumerableIndex = _maxEnumerableIndex;
            }
            return copy;
        }

        /// <summary>
        /// 转置
        /// </summary>
        /// <returns>转置结点</returns>
        public override IRangeDataWrapperFormulaNode Transpose()
        {
            // An empty result takes the swapped shape.
            if (((_options & MASK_EDGEINITED) != 0) && (_maxEnumerableIndex < 0))
            {//无数据区域
                if ((_options & MASK_VERTICAL) != 0)
                {
                    return new RangeDataWrapperEmpty(this.DefaultValue, this.RefMode, this.BaseType,
                        1, _dataCount, this.ContainsVariableItem);
                }
                return new RangeDataWrapperEmpty(this.DefaultValue, this.RefMode, this.BaseType,
                    _dataCount, 1, this.ContainsVariableItem);
            }
            // Transposing only flips MASK_VERTICAL with XOR and reuses the same children array.
            // The data indexes don't change, so the edges are copied unchanged.
            RangeDataWrapperCombinedMultiSame1D transpose = new RangeDataWrapperCombinedMultiSame1D(
                this, this._options ^ MASK_VERTICAL, this._wrappers);
            if ((_options & MASK_EDGEINITED) != 0)
            {//复制有值数据边界信息
                transpose._minEnumerableIndex = _minEnumerableIndex;
                transpose._maxEnumerableIndex = _maxEnumerableIndex;
            }
            transpose.ResetIterator();
            return transpose;
        }

        /// <summary>
        /// 反转区域(对顺序依赖的区域使用，比如开区域，偏移开区域等)
        /// </summary>
        /// <returns>反转结点</returns>
        public override IRangeDataWrapperFormulaNode Reverse()
        {
            if (((_options & MASK_EDGEINITED) != 0) && (_maxEnumerableIndex < 0))
            {//无数据区域
                if ((_options & MASK_VERTICAL) != 0)
                {
                    return new RangeDataWrapperEmpty(this.DefaultValue, this.RefMode, this.BaseType,
                        _dataCount, 1, this.ContainsVariableItem);
                }
                return new RangeDataWrapperEmpty(this.DefaultValue, this.RefMode, this.BaseType,
                    1, _dataCount, this.ContainsVariableItem);
            }
            RangeDataWrapperCombinedMultiSame1D reverse = new RangeDataWrapperCombinedMultiSame1D(
                this, this._options, GetReversedWrappers());
            if ((_options & MASK_EDGEINITED) != 0)
            {//复制有值数据边界信息
                // The reversed edges count from the other end: with _dataCount 10, min 2 and max
                // 6, the reversed node gets min 10 - 6 = 4 and max 10 - 2 = 8.
                reverse._minEnumerableIndex = _dataCount - _maxEnumerableIndex;
                reverse._maxEnumerableIndex = _dataCount - _minEnumerableIndex;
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
            // Only the coordinate along the line is used, and the other one is ignored.
            return this.MoveToSequence((this._options & MASK_VERTICAL) != 0 ? row : col);
        }

        /// <summary>
        /// 将迭代器设置到指定的数据序列
        /// </summary>
        /// <param name="dataIndex">数据序列索引</param>
        /// <returns>是否有匹配数据</returns>
        public override bool MoveToSequence(int dataIndex)
        {
            // Shortcut: if the first matched child already sits at dataIndex, the current position
            // stands.
            if (this._firstMatched < _wrappers.Length)
            {
                if (dataIndex == this._wrappers[this._firstMatched].DataIndex)
                {
                    return true;
                }
            }
            this._value = null;
            IRangeDataWrapperFormulaNode wrapper;
            // cnt starts at _dataCount, past every real index, and shrinks to the smallest child
            // DataIndex seen.
            int cnt = this._dataCount;
            this._firstMatched = 0;
            int diff;
            for (int i = 0; i < this._wrappers.Length; i++)
            {
                wrapper = _wrappers[i];
                if (wrapper.MoveToSequence(dataIndex))
                {//有后续数据，则认为是合法数据
                    _next[i] = true;
                    // Example with _dataCount 10, target 3 and children landing on 5, 3, 3. Child
                    // 0 gives diff -5, so cnt = 5 and it matches. Child 1 gives diff -2, so cnt =
                    // 3, child 0's flag is cleared and _firstMatched = 1. Child 2 gives diff 0 and
                    // joins, leaving children 1 and 2 matched at index 3.
                    diff = wrapper.DataIndex - cnt;
                    if (diff > 0)
                    {
                        _match[i] = false;
                        continue;
                    }

                    _match[i] = true;
                    if (diff < 0)
                    {//更新前序数据
                        cnt += diff;
                        if (_firstMatched < i)
                        {//取消前序匹配信息
                            _match.Fill(_firstMatched, i, false);
                            _firstMatched = i;
                        }
                    }
                    continue;
                }
                // A child with no data at or after dataIndex drops out; _firstMatched steps past
                // it if it pointed here.
                _next[i] = false;
                _match[i] = false;
                if (this._firstMatched == i)
                {//取消非匹配信息
                    this._firstMatched++;
                }
            }
            return this._firstMatched < _wrappers.Length;
        }

        /// <summary>
        /// 试图将当前未读取的行列数据改为下一个(使用前先调用一次MoveNext或MoveTo)
        /// </summary>
        /// <returns>是否有下一个数据</returns>
        public override bool MoveNext()
        {
            IRangeDataWrapperFormulaNode wrapper;
            // A _moveIndex above -1 names one child whose next cell sets the position through
            // MoveToSequence; _moveIndex is cleared on each exit.
            if (_moveIndex > -1)
            {
                wrapper = _wrappers[_moveIndex];
                if (_next[_moveIndex])
                {
                    this._moveIndex = -1;
                    return this.MoveToSequence(wrapper.DataIndex);
                }
                //无下一个数据
                this._moveIndex = -1;
                return false;
            }
            this._value = null;
            // Normal step: children matched at the last position advance one item, while unmatched
            // children still hold an unread position and are only compared again.
            int cnt = this._dataCount;
            this._firstMatched = 0;
            int diff;
            for (int i = 0; i < this._wrappers.Length; i++)
            {
                wrapper = _wrappers[i];
                if (_match[i])
                {
                    if (wrapper.MoveNext())
                    {
                        // A matched child that lands after the candidate leaves the match set; at
                        // or before it, the child's flag stays true from the last step.
                        diff = wrapper.DataIndex - cnt;
                        if (diff > 0)
                        {
                            _match[i] = false;
                            continue;
                        }

                        if (diff < 0)
                        {//更新前序数据
                            cnt += diff;
                            if (_firstMatched < i)
                            {//取消前序匹配信息
                                _match.Fill(_firstMatched, i, false);
                                _firstMatched = i;
                            }
                        }
                        continue;
                    }
                    // A child that has run out loses both flags.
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
                    // An unread position equal to the candidate joins it; an earlier one becomes
                    // the candidate and clears the matches before it.
                    diff = wrapper.DataIndex - cnt;
                    if (diff == 0)
                    {
                        _match[i] = true;
                        continue;
                    }
                    if (diff < 0)
                    {
                        _match[i] = true;
                        cnt += diff;
                        if (_firstMatched < i)
                        {//取消前序匹配信息
                            _match.Fill(_firstMatched, i, false);
                            _firstMatched = i;
                        }
                    }
                    continue;
                }
                if (_firstMatched == i)
                {
                    _firstMatched++;
                }
            }
            // True when some child sits at the new index.
            return this._firstMatched < _wrappers.Length;
        }

        /// <summary>
        /// 获得当前对象的一行的封装
        /// </summary>
        /// <param name="row">行数</param>
        /// <returns>封装</returns>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            if ((_options & MASK_VERTICAL) != 0)
            {//垂直方向
                // A vertical line has one value per row, so a row of it is a single value read
                // through GetValue; a horizontal line is already its own row.
                return new RangeDataWrapperSingle(GetValue(row, 0), RefMode, BaseType, ContainsVariableItem);
            }
            return this;
        }

        /// <summary>
        /// 获得当前对象的一列的封装
        /// </summary>
        /// <param name="column">列数</param>
        /// <returns>封装</returns>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            if ((_options & MASK_VERTICAL) != 0)
            {
                return this;
            }
            // A horizontal line has one value per column, so a column of it is a single value.
            return new RangeDataWrapperSingle(GetValue(0, column), RefMode, BaseType, ContainsVariableItem);
        }
        /// <summary>
        /// 返回一个具有穿透性的对象，这个对象能根据行列索引定位值
        /// </summary>
        /// <param name="relInfo">计算相关信息</param>
        /// <returns>具有穿透性封装对象</returns>
        public override IRangeDataWrapperFormulaNode GetCachedWrapper(FormulaCalcRelInfo relInfo)
        {
            // A node found empty is returned as is; otherwise a 1D value cache is built over this
            // node.
            if ((_options & MASK_EDGEINITED) == 0)
            {
                InitEdge();
            }
            if (_maxEnumerableIndex < 0)
            {
                return this;
            }
            WrapperValueCache1D cache = new WrapperValueCache1D(this, this._defaultValue);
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
            get { return (this._options & MASK_VERTICAL) == 0; }
        }
        /// <summary>
        /// 返回数据对象是否只描述了一列数据。
        /// 可通过 GetValue(int row, 0) 访问数据。
        /// 或者使用 ResetIterator()方法重置到初始位置,获取每个索引值。
        /// </summary>
        public override bool SingleColumn
        {
            get { return (this._options & MASK_VERTICAL) != 0; }
        }
        /// <summary>
        /// 返回数据行数
        /// </summary>
        public override int RowCount
        {
            // The shape follows MASK_VERTICAL: _dataCount rows by 1 column when vertical, and 1
            // row by _dataCount columns otherwise.
            get { return (this._options & MASK_VERTICAL) != 0 ? this._dataCount : 1; }
        }

        /// <summary>
        /// 返回数据列数
        /// </summary>
        public override int ColumnCount
        {
            get { return (this._options & MASK_VERTICAL) != 0 ? 1 : _dataCount; }
        }

        /// <summary>
        /// 返回数据个数。对于1行或1列数据等于行或列数+1。
        /// </summary>
        public override int DataCount
        {
            get { return this._dataCount; }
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
                // Across the line only index 0 exists; along it, the data-index edges serve as row
                // edges.
                if ((this._options & MASK_VERTICAL) == 0)
                {//水平方向
                    return 0;
                }
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return _minEnumerableIndex;
            }
        }
        /// <summary>
        /// 返回有值数据区域最大行索引(实则尾行索引后1位，含准确值,非近似值)
        /// </summary>
        public override int MaxEnumerableRowIndex
        {
            get
            {
                if ((this._options & MASK_VERTICAL) == 0)
                {//水平方向
                    return 0;
                }
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return _maxEnumerableIndex;
            }
        }
        /// <summary>
        /// 取得有值数据区域最小列索引(含准确值,非近似值)
        /// </summary>
        public override int MinEnumerableColumnIndex
        {
            get
            {
                // Columns follow the same rule: a vertical line reports 0, and a horizontal one
                // reports its data-index edges.
                if ((this._options & MASK_VERTICAL) != 0)
                {//垂直方向
                    return 0;
                }
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return _minEnumerableIndex;
            }
        }
        /// <summary>
        /// 取得有值数据区域最大列索引(实则尾列索引后1位，含准确值,非近似值)
        /// </summary>
        public override int MaxEnumerableColumnIndex
        {
            get
            {
                if ((this._options & MASK_VERTICAL) != 0)
                {//垂直方向
                    return 0;
                }
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return _maxEnumerableIndex;
            }
        }
        /// <summary>
        /// 最小有值数据序列索引
        /// </summary>
        public override int MinEnumerableDataIndex
        {
            get
            {
                // Edges are computed on the first read and reused afterwards.
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return _minEnumerableIndex;
            }
        }

        /// <summary>
        /// 最大有值数据序列索引后
        /// </summary>
        public override int MaxEnumerableDataIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return _maxEnumerableIndex;
            }
        }
        #endregion

        #region 工具方法
        /// <summary>
        /// 初始化区域边界
        /// </summary>
        private void InitEdge()
        {
            // The flag is set first, so the edges are computed once. The span is the union of the
            // children's data-index edges, skipping negative minimums from empty children and
            // keeping the largest maximum. Example: minimums -1, 5, 3 and maximums -1, 8, 9 give 3
            // to 9.
            _options |= MASK_EDGEINITED;
            IRangeDataWrapperFormulaNode single = this._wrappers[0];
            _minEnumerableIndex = single.MinEnumerableDataIndex;
            _maxEnumerableIndex = single.MaxEnumerableDataIndex;
            for (int i = 1; i < this._wrappers.Length; i++)
            {
                single = this._wrappers[i];
                if (_minEnumerableIndex < 0)
                {
                    _minEnumerableIndex = single.MinEnumerableDataIndex;
                }
                else
                {
                    int cnt = single.MinEnumerableDataIndex;
                    if ((cnt > -1) && (cnt < _minEnumerableIndex))
                    {
                        _minEnumerableIndex = cnt;
                    }
                }
                _maxEnumerableIndex = Math.Max(_maxEnumerableIndex, single.MaxEnumerableDataIndex);
            }
        }
        #endregion
    }
}
