/*
 * Lazily evaluates a running scan over a source range: each cell's result is a two-argument lambda
 * applied to the previous result and the matching source cell, with an optional initial value
 * feeding the first cell. BuildWrapper reads the source wrapper, computes the first one to three
 * results, returns a single-value, constant or isolated wrapper when those settle the outcome, and
 * otherwise picks a full-array or a checkpointed step implementation. Both compute values on
 * demand in row-major order, advancing the source wrapper only as far as needed and using its
 * default value for cells it does not store. Results and progress live in an array and a shared
 * object that copies made by GetInstance also use, so each copy sees the others' work. After the
 * source is exhausted, a step that reproduces its input is recorded as a fixed point for all later
 * cells, unless the lambda contains a volatile function.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Base for the two scan wrappers: holds the calculation context, the lambda, result storage
    /// and shared progress, and reports a null default with the whole source shape as enumerable,
    /// because every cell of a scan result has a computed value.
    /// </summary>
    internal abstract class RangeDataWrapperScan : RangeDataWrapperWrapper
    {
        /// <summary>
        /// Progress shared by a wrapper and its copies: _fillCount counts stored results (cells in
        /// the full variant, checkpoints in the step variant), _endWrapper marks that the source
        /// has no more stored cells, and _defaultValue holds the fixed point once found.
        /// </summary>
        internal class RangeDataWrapperScanShareData
        {
            internal IFormulaCalcNode _defaultValue = null;
            internal int _fillCount = 0;
            internal bool _endWrapper = false;
            /// <summary>
            /// -1 until a fixed point is found; the full variant only tests it against -1, while
            /// the step variant stores the data index from which the fixed point is returned.
            /// </summary>
            internal long _endIndex = -1;
        }
        protected readonly FormulaCalcRelInfo _relInfo;     //计算环境
        protected readonly ICombinedAlgorithmTwo _alg;      //lambda算法
        /// <summary>
        /// In the full variant there is one entry per cell; in the step variant entry k holds the
        /// result at data index k times the step.
        /// </summary>
        protected readonly IFormulaCalcNode[] _result;      //数组保存attach后的值以加速运算
        /// <summary>
        /// When set, no repeated value is taken as a fixed point and every value is computed step
        /// by step.
        /// </summary>
        protected readonly bool _calcAll;                   //参数包含不稳定函数，则需重新计算全部数据
        protected readonly RangeDataWrapperScanShareData _shared;

        /// <summary>
        /// pn1 and pn2 are passed unchanged to the lambda algorithm. The returned wrapper depends
        /// on the source size and, for an empty source, on whether the first results already
        /// repeat.
        /// </summary>
        internal static IRangeDataWrapperFormulaNode BuildWrapper(FormulaCalcRelInfo relInfo, IFormulaCalcNode initValue, IFormulaCalcNode arrNode, IFormulaCalcNode expression, NameCommonInfo pn1, NameCommonInfo pn2)
        {
            IRangeDataWrapperFormulaNode wrapper = arrNode.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
            // A one-cell source yields one result: the cell itself without an initial value,
            // otherwise the lambda applied to the initial value and the cell.
            if (wrapper.Single)
            {
                if(initValue.IsNullNode)
                    return new RangeDataWrapperSingle(wrapper.GetValue(0, 0), RefMode.Value, FormulaNodeType.Function, false);
                CombinedAlgorithmLambdaUpdateTwo lambdaAlg2 = new CombinedAlgorithmLambdaUpdateTwo(relInfo, expression, pn1, pn2);
                lambdaAlg2.SetParam1(initValue);
                lambdaAlg2.SetParam2(wrapper.GetValue(0, 0));
                return new RangeDataWrapperSingle(lambdaAlg2.BuildItem(), RefMode.Value, FormulaNodeType.Function, false);
            }

            //初始化算法
            RangeDataWrapperScan.RandDetector detector = new RangeDataWrapperScan.RandDetector();
            CombinedAlgorithmLambda lambdaAlg;
            if (CombinedAlgorithmLambda.NeedUpdateAlgorithm(relInfo, pn1, pn2, arrNode, expression))
                lambdaAlg = new CombinedAlgorithmLambdaUpdateTwo(relInfo, expression, pn1, pn2);
            else
                lambdaAlg = new CombinedAlgorithmLambdaNameTwo(relInfo, expression, pn1, pn2);

            // Searches the lambda body for RAND, NOW, RANDBETWEEN or RANDARRAY; finding any sets
            // CalcAll, which disables every shortcut below that compares successive results.
            detector.Process(lambdaAlg._expression);
            ICombinedAlgorithmTwo alg = (ICombinedAlgorithmTwo)lambdaAlg;

            //确定上阶段的结果变量
            wrapper.ResetIterator();
            // The first results computed here; shared._fillCount records how many of them are
            // valid.
            IFormulaCalcNode next0 = null;
            IFormulaCalcNode next1 = null;
            IFormulaCalcNode next2 = null;
            RangeDataWrapperScan.RangeDataWrapperScanShareData shared = new RangeDataWrapperScanShareData();

            if (wrapper.MoveNext())
            {
                // The source enumerates stored cells; if the first one is not at (0,0), cell 0
                // takes the source default and that stored cell stays current until its own index
                // is reached.
                if ((wrapper.RowIndex == 0) && (wrapper.ColumnIndex == 0))
                    next0 = wrapper.Current;
                else
                    next0 = wrapper.DefaultValue;

                // With an initial value the first result is lambda(init, cell 0); without one it
                // is cell 0 as is.
                if (!initValue.IsNullNode)
                {
                    alg.SetParam1(initValue);
                    alg.SetParam2(next0);
                    next0 = alg.BuildItem().GetSingleValue(relInfo);
                }
                shared._fillCount = 1;
                // A first cell at (0,0) has been consumed, so the source moves on to the next one.
                if ((wrapper.RowIndex == 0) && (wrapper.ColumnIndex == 0) && !wrapper.MoveNext())
                {
                    // From here on only Param1 is set per step, so Param2 is left at the source
                    // default for every later cell.
                    shared._endWrapper = true;
                    alg.SetParam2(wrapper.DefaultValue);
                }
            }
            else
            {
                // No stored cells: every source cell is the default d, so the results depend only
                // on repeated application of the lambda to d.
                shared._endWrapper = true;
                next0 = wrapper.DefaultValue;

                if (initValue.IsNullNode)
                {
                    // With a volatile lambda a repeated value proves nothing, so only the first
                    // result is stored and the rest is computed on demand.
                    if (detector.CalcAll)
                    {
                        shared._fillCount = 1;
                    }
                    else
                    {
                        // Trace: next1 = f(d, d); if it equals d, every later step repeats d, so
                        // the whole result is the constant d.
                        alg.SetParam1(next0);
                        alg.SetParam2(next0);
                        next1 = alg.BuildItem().GetSingleValue(relInfo);
                        if (next1.EqualsValue(next0))
                            return new RangeDataWrapperEmpty(next0, RefMode.Value, FormulaNodeType.Function, wrapper.RowCount, wrapper.ColumnCount);

                        alg.SetParam1(next1);
                        // next2 = f(next1, d); if it equals next1, only next0 and next1 occur in
                        // the result, and both are passed to the isolated wrapper.
                        next2 = alg.BuildItem().GetSingleValue(relInfo);
                        if (next2.EqualsValue(next1))
                            return new RangeDataWrapperIsolated(RefMode.Value, FormulaNodeType.Function, next0, next1, wrapper.RowCount, wrapper.ColumnCount, 0, 0);
                        // Three distinct results are kept as the first entries of the array built
                        // below.
                        shared._fillCount = 3;
                    }
                }
                else
                {
                    alg.SetParam1(initValue);
                    alg.SetParam2(wrapper.DefaultValue);
                    next0 = alg.BuildItem().GetSingleValue(relInfo);
                    // If f(init, d) equals init, each following step f(next0, d) gives the same
                    // value, so the whole result is constant unless the lambda is volatile.
                    if (!detector.CalcAll && next0.EqualsValue(initValue))
                        return new RangeDataWrapperEmpty(next0, RefMode.Value, FormulaNodeType.Function, wrapper.RowCount, wrapper.ColumnCount);
                    shared._fillCount = 1;
                }
            }

            //初始化结果变量
            int step;
            IFormulaCalcNode[] array;
            // A full array is used when RowCount * ColumnCount fits in an int, or for a single row
            // or column; otherwise only every step-th result is stored so the array length stays
            // in range.
            if ((wrapper.SingleRow || wrapper.SingleColumn) || int.MaxValue / wrapper.ColumnCount >= wrapper.RowCount)
            {
                step = 1;
                array = new IFormulaCalcNode[wrapper.DataCount];
            }
            else
            {
                if (wrapper.ColumnCount <= 4)
                {
                    // With at most four columns a step equal to the column count gives one
                    // checkpoint per row, and RowCount alone fits in an int.
                    step = wrapper.ColumnCount;
                }
                else
                {
                    // step grows until RowCount * ColumnCount / step fits under int.MaxValue, then
                    // a divisor of ColumnCount up to seven larger is preferred so each row starts
                    // a new block. Example: 1048576 rows by 16384 columns gives p about 131072; 8
                    // * p truncates to 1048575, one short, so step reaches 9, and 16 is the first
                    // divisor of 16384 from 9 on, so step becomes 16.
                    step = 4;
                    double p = (double)(int.MaxValue) / wrapper.ColumnCount;

                    while ((int)(p * step) < wrapper.RowCount)
                        step++;
                    for (int i = step; i < step + 8; i++)
                    {
                        if (wrapper.ColumnCount % i == 0)
                        {
                            step = i;
                            break;
                        }
                    }
                }
                // One slot per started block plus step - 1 spare; for the example above that is
                // (2^34 + 15) / 16 + 15 = 1073741839 entries.
                array = new IFormulaCalcNode[(int)(((long)wrapper.RowCount * wrapper.ColumnCount + step - 1) / step) + step - 1];
            }
            // The results computed above become the first entries; the step constructor rearranges
            // them into its checkpoint and cache layout.
            array[0] = next0;
            if (shared._fillCount > 2)
            {
                array[1] = next1;
                array[2] = next2;
            }
            else if (shared._fillCount > 1)
            {
                array[1] = next1;
            }

            if(step == 1)
                return new RangeDataWrapperScanFull(wrapper, relInfo, alg, detector.CalcAll, array, shared);
            else
                return new RangeDataWrapperScanStep(wrapper, relInfo, alg, detector.CalcAll, array, shared, step);
        }



        /// <summary>
        /// hasRand becomes _calcAll; result and shared are kept by reference, so any wrapper
        /// holding them may fill them later.
        /// </summary>
        internal RangeDataWrapperScan(IRangeDataWrapperFormulaNode w, FormulaCalcRelInfo relInfo, ICombinedAlgorithmTwo alg, bool hasRand, IFormulaCalcNode[] result, RangeDataWrapperScanShareData shared)
            : base(w)
        {
            this._relInfo = relInfo;
            this._alg = alg;
            this._calcAll = hasRand;
            this._result = result;
            this._shared = shared;
        }

        /// <summary>
        /// Used by GetInstance: the result array and the shared progress are the same objects as in
        /// source, so values computed through either wrapper serve both, while the algorithm gets
        /// its own copy from GetCopy.
        /// </summary>
        internal RangeDataWrapperScan(IRangeDataWrapperFormulaNode w, RangeDataWrapperScan source)
            : base(w)
        {
            this._relInfo = source._relInfo;
            this._alg = (ICombinedAlgorithmTwo)source._alg.GetCopy(source._relInfo);
            this._calcAll = source._calcAll;
            this._result = source._result;
            this._shared = source._shared;
        }

        public override IFormulaCalcNode DefaultValue
        {
            get { return FormulaCalcNodeNull.Instance; }
        }

        public override IFormulaCalcNode DefaultValueWithoutRecursion
        {
            get { return FormulaCalcNodeNull.Instance; }
        }

        public override int MinEnumerableRowIndex
        {
            get { return 0; }
        }

        public override int MinEnumerableColumnIndex
        {
            get { return 0; }
        }

        public override int MinEnumerableDataIndex
        {
            get { return 0; }
        }

        public override int MaxEnumerableRowIndex
        {
            get { return _wrapper.RowCount - 1; }
        }

        public override int MaxEnumerableColumnIndex
        {
            get { return _wrapper.ColumnCount - 1; }
        }

        public override int MaxEnumerableDataIndex
        {
            get { return _wrapper.DataCount - 1; }
        }

        /// <summary>
        /// Walks an expression tree and stops at the first RAND, NOW, RANDBETWEEN or RANDARRAY call
        /// it finds.
        /// </summary>
        private class RandDetector : AbstractFormulaCalcNodeHandler
        {
            private bool _calcAll = false;
            internal RandDetector() { }
            internal bool CalcAll { get { return _calcAll; } }

            public override bool Terminate
            {
                get
                {
                    // Returning the flag lets the traversal stop as soon as a volatile call has
                    // been seen.
                    return _calcAll;
                }
            }

            /// <summary>
            /// Checks one node, then recurses through ProcessChildren; it always returns false, and
            /// the outcome is read from CalcAll.
            /// </summary>
            public override bool Process(IFormulaCalcNode node)
            {
                if (_calcAll)
                    return false;
                if (node.NodeType == FormulaNodeType.Function)
                {
                    switch (((FormulaCalcNodeFunction)node).Function.Index)
                    {
                        case FunctionIndex.RAND:
                        case FunctionIndex.NOW:
                        case FunctionIndex.RANDBETWEEN:
                        case FunctionIndex.RANDARRAY:
                            _calcAll = true;
                            return false;
                    }
                }
                node.ProcessChildren(this);
                return false;
            }
        }

        /// <summary>
        /// Keeps every cell's result in _result at data index row * ColumnCount + column;
        /// _dataIndex is this wrapper's own cursor, -1 before the first MoveNext.
        /// </summary>
        private class RangeDataWrapperScanFull : RangeDataWrapperScan
        {
            private int _dataIndex = -1;
            internal RangeDataWrapperScanFull(IRangeDataWrapperFormulaNode w, FormulaCalcRelInfo relInfo, ICombinedAlgorithmTwo alg, bool hasRand, IFormulaCalcNode[] result, RangeDataWrapperScanShareData shared)
                : base(w, relInfo, alg, hasRand, result, shared) { }

            internal RangeDataWrapperScanFull(IRangeDataWrapperFormulaNode w, RangeDataWrapperScanFull source)
                : base(w, source)
            {
                this._dataIndex = source._dataIndex;
            }

            protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
            {
                return new RangeDataWrapperScanFull(source, this);
            }

            public override void ResetIterator()
            {
                this._dataIndex = -1;
            }

            /// <summary>
            /// Enumerates every cell of the result array, not only the source's stored cells; once
            /// past the end the cursor stays at the array length and further calls keep returning
            /// false.
            /// </summary>
            public override bool MoveNext()
            {
                if (_dataIndex >= _result.Length)
                    return false;
                _dataIndex++;
                return _dataIndex < _result.Length;
            }

            public override bool MoveTo(int row, int col)
            {
                return MoveToSequence(row * _wrapper.ColumnCount + col);
            }

            /// <summary>
            /// Computes any missing results up to dataIndex first, so a following Current read
            /// finds the value stored; always returns true.
            /// </summary>
            public override bool MoveToSequence(int dataIndex)
            {
                if (dataIndex >= _shared._fillCount)
                    GetValueBySequence(dataIndex);
                _dataIndex = dataIndex;
                return true;
            }

            public override int RowIndex
            {
                // Derived from the cursor, so before the first MoveNext -1 gives row 0 and column
                // -1 under C# integer division.
                get { return (_dataIndex / _wrapper.ColumnCount); }
            }

            public override int ColumnIndex
            {
                get { return _dataIndex % _wrapper.ColumnCount; }
            }

            public override int DataIndex
            {
                get { return _dataIndex; }
            }

            public override IFormulaCalcNode Current
            {
                get { return GetValueBySequence(_dataIndex); }
            }

            public override IFormulaCalcNode GetValue(int row, int col)
            {
                return GetValueBySequence(row * _wrapper.ColumnCount + col);
            }

            /// <summary>
            /// Stored results are returned directly; otherwise computation runs forward from the
            /// last stored result, one lambda step per cell, each taking the previous result and
            /// the source value for that index. The branches handle exactly the next index, a run
            /// while the source still has cells, a volatile run after it ends, and a run after it
            /// ends that stops at a fixed point.
            /// </summary>
            public override IFormulaCalcNode GetValueBySequence(int dataIndex)
            {
                if(dataIndex < _shared._fillCount)
                    return _result[dataIndex];
                // Requesting exactly the next unfilled index computes a single step.
                if (dataIndex == _shared._fillCount)
                {
                    if (_shared._endWrapper)
                    {
                        // With a volatile lambda the step is always stored, with no repetition
                        // check.
                        if (_calcAll)
                        {
                            _alg.SetParam1(_result[dataIndex - 1]);
                            _result[dataIndex] = _alg.BuildItem().GetSingleValue(_relInfo);
                            _shared._fillCount++;
                            return _result[dataIndex];
                        }
                        //默认值计算不稳定，但当前计算结果稳定
                        if (_shared._endIndex > -1)
                            return _shared._defaultValue;
                        // A step that reproduces its input is a fixed point: the value becomes the
                        // shared default, _endIndex turns non-negative as its flag, and later
                        // requests beyond the stored results return it.
                        IFormulaCalcNode tmp = _result[dataIndex - 1];
                        _alg.SetParam1(tmp);
                        IFormulaCalcNode next = _alg.BuildItem().GetSingleValue(_relInfo);
                        if (next.EqualsValue(tmp))
                        {
                            _shared._endIndex = 0;
                            _shared._defaultValue = next;
                            _shared._fillCount--;
                        }
                        else
                        {
                            _result[dataIndex] = next;
                            _shared._fillCount++;
                        }
                        return next;
                    }

                    _alg.SetParam1(_result[dataIndex - 1]);

                    // The source cursor sits at a later stored cell, so this index is a gap and
                    // takes the source default; the cursor does not move.
                    if (dataIndex < _wrapper.DataIndex)
                    {
                        _alg.SetParam2(_wrapper.DefaultValue);
                        _result[dataIndex] = _alg.BuildItem().GetSingleValue(_relInfo);
                        _shared._fillCount++;
                        return _result[dataIndex];
                    }
                    // The cursor is at this cell: its value is consumed and the cursor advances;
                    // when the source runs out, Param2 is set to the default once for all later
                    // steps.
                    _alg.SetParam2(_wrapper.Current);
                    _result[dataIndex] = _alg.BuildItem().GetSingleValue(_relInfo);
                    _shared._fillCount++;

                    //获取下一个值
                    if (!_wrapper.MoveNext())
                    {
                        _shared._endWrapper = true;
                        _alg.SetParam2(_wrapper.DefaultValue);
                    }
                    return _result[dataIndex];
                }

                // Fills a run up to dataIndex while the source has cells. Example: stored cells at
                // indices 2 and 5, results filled through 0, request 6: index 1 uses the default,
                // 2 the cell, 3 and 4 the default, 5 the cell, then the source ends and index 6
                // falls through to the code below.
                if (!_shared._endWrapper)
                {
                    IFormulaCalcNode tmp = _result[_shared._fillCount - 1];
                    for (int i = _shared._fillCount; i <= dataIndex; i++)
                    {
                        _alg.SetParam1(tmp);
                        _shared._fillCount++;
                        if (i < _wrapper.DataIndex)
                        {
                            _alg.SetParam2(_wrapper.DefaultValue);
                            _result[i] = _alg.BuildItem().GetSingleValue(_relInfo);
                            tmp = _result[i];
                            continue;
                        }
                        _alg.SetParam2(_wrapper.Current);
                        _result[i] = _alg.BuildItem().GetSingleValue(_relInfo);
                        tmp = _result[i];
                        //获取下一个值
                        if (!_wrapper.MoveNext())
                        {
                            _shared._endWrapper = true;
                            _alg.SetParam2(_wrapper.DefaultValue);
                            if (i == dataIndex)
                                return _result[i];
                            break;
                        }
                    }
                    if (!_shared._endWrapper)
                        return _result[dataIndex];
                }
                // After the source ends with a volatile lambda every step is computed and stored
                // without comparison.
                if (_calcAll)
                {
                    IFormulaCalcNode tmp = _result[_shared._fillCount - 1];
                    for (int i = _shared._fillCount; i <= dataIndex; i++)
                    {
                        _alg.SetParam1(tmp);
                        tmp = _alg.BuildItem().GetSingleValue(_relInfo);
                        _result[i] = tmp;
                    }
                    _shared._fillCount = dataIndex + 1;
                    return tmp;
                }
                //默认值计算不稳定，但当前计算结果稳定
                if (_shared._endIndex > -1)
                    return _shared._defaultValue;
                // Non-volatile run after the source ends: it stops at the first step that repeats
                // its input and records that value as the fixed point.
                IFormulaCalcNode next = _result[_shared._fillCount - 1];
                for (int i = _shared._fillCount; i <= dataIndex; i++)
                {
                    _alg.SetParam1(next);
                    IFormulaCalcNode tmp = _alg.BuildItem().GetSingleValue(_relInfo);
                    if (tmp.EqualsValue(next))
                    {
                        _shared._fillCount = i - 1;
                        _shared._endIndex = 0;
                        _shared._defaultValue = next;
                        return next;
                    }
                    _result[i] = tmp;
                    next = tmp;
                }
                _shared._fillCount = dataIndex + 1;
                return next;
            }
        }

        /// <summary>
        /// Used when the cell count exceeds an int: _result keeps only checkpoints, entry k being
        /// the result at data index k * _step. _cache holds offsets 1 to _step - 1 of the single
        /// block _cachedPos, of which _cachedCount are filled, so values inside a block are
        /// recomputed from its checkpoint whenever another block has been cached meanwhile.
        /// </summary>
        internal class RangeDataWrapperScanStep : RangeDataWrapperScan
        {
            private readonly int _step;
            private readonly IFormulaCalcNode[] _cache;
            private int _cachedPos;
            private int _cachedCount;
            /// <summary>
            /// The wrapper's own row-major cursor, (0, -1) before the first MoveNext.
            /// </summary>
            private int _rowIndex;
            private int _colIndex;

            internal RangeDataWrapperScanStep(IRangeDataWrapperFormulaNode w, FormulaCalcRelInfo relInfo, ICombinedAlgorithmTwo alg, bool hasRand, IFormulaCalcNode[] result, RangeDataWrapperScanShareData shared, int step)
                : base(w, relInfo, alg, hasRand, result, shared)
            {
                _step = step;
                _cache = new IFormulaCalcNode[step - 1];
                // Rearranges the first results from BuildWrapper into checkpoint and cache form.
                // Example with step 2 and three results: indices 0 and 2 become checkpoints
                // result[0] and result[1], index 1 goes to cache slot 0 of block 0, and _fillCount
                // becomes 2.
                if (shared._fillCount > 1)
                {
                    if (_shared._fillCount > _step)
                    {
                        // i is the offset of the last result inside its block; when positive, that
                        // block's partial tail is cached, and when zero the last result is itself
                        // a checkpoint and the whole previous block is cached.
                        int i = (_shared._fillCount - 1) % step;
                        if (i > 0)
                        {
                            Array.Copy(result, _shared._fillCount - i, _cache, 0, i);
                            _cachedCount = i;
                            i = (_shared._fillCount - 1) / step;
                            _cachedPos = i;
                        }
                        else
                        {
                            _cachedCount = _step - 1;
                            Array.Copy(result, _shared._fillCount - _step, _cache, 0, _cachedCount);
                            i = (_shared._fillCount - 1) / step;
                            _cachedPos = i - 1;
                        }
                        _shared._fillCount = i + 1;
                        // Moves each checkpoint from index i * step down to its compact slot i.
                        for (; i > 0; i--)
                        {
                            _result[i] = _result[i * step];
                        }
                    }
                    else
                    {
                        // Fewer results than one block: all after the first go into block 0's
                        // cache; with step 16 and three results the cache holds indices 1 and 2
                        // and _fillCount is 1.
                        _cachedCount = _shared._fillCount - 1;
                        _shared._fillCount = 1;
                        Array.Copy(result, 1, _cache, 0, _cachedCount);
                    }
                }
                _rowIndex = 0;
                _colIndex = -1;
            }

            /// <summary>
            /// Starts with an empty cache of its own, since the cache belongs to each wrapper while
            /// the checkpoints are shared.
            /// </summary>
            internal RangeDataWrapperScanStep(IRangeDataWrapperFormulaNode w, RangeDataWrapperScanStep source)
                : base(w, source)
            {
                this._step = source._step;
                this._cache = new IFormulaCalcNode[_step - 1];
                this._rowIndex = source._rowIndex;
                this._colIndex = source._colIndex;
            }

            protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
            {
                return new RangeDataWrapperScanStep(source, this);
            }

            /// <summary>
            /// Clearing _cachedCount discards the cached block; shared checkpoints are kept.
            /// </summary>
            public override void ResetIterator()
            {
                this._rowIndex = 0;
                this._colIndex = -1;
                this._cachedCount = 0;
            }

            /// <summary>
            /// Row-major enumeration over every cell; on reaching the end _rowIndex stays at
            /// RowCount so further calls keep returning false.
            /// </summary>
            public override bool MoveNext()
            {
                if (_rowIndex == _wrapper.RowCount)
                    return false;
                _colIndex++;
                if (_colIndex == _wrapper.ColumnCount)
                {
                    _rowIndex++;
                    if (_rowIndex == _wrapper.RowCount)
                        return false;
                    _colIndex = 0;
                }
                return true;
            }

            public override int RowIndex
            {
                get { return _rowIndex; }
            }

            public override int ColumnIndex
            {
                get { return _colIndex; }
            }

            public override int DataIndex
            {
                get { return _rowIndex * _wrapper.ColumnCount + _colIndex; }
            }

            public override IFormulaCalcNode Current
            {
                get { return GetValue(_rowIndex, _colIndex); }
            }

            /// <summary>
            /// Maps the cell to block pos = index / _step and offset cachePos = index % _step.
            /// Example with step 16 and 16384 columns: row 1, column 20 is index 16404, block 1025,
            /// offset 4, served from cache slot 3 when block 1025 is cached.
            /// </summary>
            public override IFormulaCalcNode GetValue(int row, int col)
            {
                //计算不稳定，但结果稳定
                long index = (long)row * _wrapper.ColumnCount + col;
                // Here _endIndex is a real data index: every cell from it on returns the fixed
                // point.
                if ((_shared._endIndex > -1) && (index >= _shared._endIndex))
                    return _shared._defaultValue;

                int pos = (int)(index / _step);
                int cachePos = (int)(index % _step);
                // The block's checkpoint is known: offset 0 is the checkpoint, already cached
                // offsets come from _cache, and other offsets are computed into the cache, first
                // reset if it held another block.
                if (pos < _shared._fillCount)
                {
                    if (cachePos == 0)
                        return _result[pos];
                    if (this._cachedPos != pos)
                    {
                        _cachedCount = 0;
                        _cachedPos = pos;
                    }
                    else if (cachePos <= _cachedCount)
                        return _cache[cachePos - 1];
                    return CacheTo(pos, cachePos - 1);
                }

                IFormulaCalcNode tmp;
                // Requested block lies beyond the next checkpoint: computation walks index by
                // index from the furthest known value, the cache tail when the cache belongs to
                // the last checkpoint's block, storing a checkpoint at each multiple of _step up
                // to pos * _step.
                if (pos > _shared._fillCount)
                {
                    long index1 = (long)(_shared._fillCount - 1) * _step;

                    IFormulaCalcNode tmp0;
                    if (_cachedCount > 0 && _cachedPos == _shared._fillCount - 1)
                    {
                        index1 += _cachedCount;
                        tmp0 = _cache[_cachedCount - 1];
                    }
                    else
                        tmp0 = _result[_shared._fillCount - 1];

                    index = (long)pos * _step;
                    int i, j;
                    if (_shared._endWrapper)
                    {
                        i = 0;
                        j = 0;
                    }
                    else
                    {
                        // (i, j) follow the row and column of the index computed in the loop and
                        // are compared with the source cursor to tell stored cells from gaps;
                        // after the source ends they are not used.
                        i = (int)((index1 + 1) / _wrapper.ColumnCount);
                        j = (int)((index1 + 1) % _wrapper.ColumnCount);
                    }

                    for (index1++; index1 <= index; index1++)
                    {
                        _alg.SetParam1(tmp0);
                        if (_shared._endWrapper)
                        {
                            if (_calcAll)
                            {
                                tmp0 = _alg.BuildItem().GetSingleValue(_relInfo);
                            }
                            else
                            {
                                //默认值计算不稳定，但当前计算结果稳定
                                IFormulaCalcNode next = _alg.BuildItem().GetSingleValue(_relInfo);
                                if (next.EqualsValue(tmp0))
                                {
                                    // The repeated input sits at index1 - 1, so every index from
                                    // there on returns the fixed point.
                                    _shared._endIndex = index1 - 1;
                                    _shared._defaultValue = next;
                                    return next;
                                }
                                tmp0 = next;
                            }
                        }
                        else
                        {
                            if ((i != _wrapper.RowIndex) || (j != _wrapper.ColumnIndex))
                            {
                                _alg.SetParam2(_wrapper.DefaultValue);
                                tmp0 = _alg.BuildItem().GetSingleValue(_relInfo);
                            }
                            else
                            {
                                _alg.SetParam2(_wrapper.Current);
                                tmp0 = _alg.BuildItem().GetSingleValue(_relInfo);

                                //获取下一个值
                                if (!_wrapper.MoveNext())
                                {
                                    _shared._endWrapper = true;
                                    _alg.SetParam2(_wrapper.DefaultValue);
                                }
                            }
                            j++;
                            if (j == _wrapper.ColumnCount)
                            {
                                i++;
                                j = 0;
                            }
                        }
                        if (index1 % _step == 0)
                            _result[_shared._fillCount++] = tmp0;
                    }
                    // With a nonzero offset the cache is restarted for block pos and filled from
                    // its new checkpoint.
                    if (cachePos == 0)
                        return tmp0;
                    _cachedCount = 0;
                    _cachedPos = pos;
                    return CacheTo(pos, cachePos - 1);
                }


                // Requested block is exactly the next checkpoint: it needs the previous block's
                // last value at offset _step - 1, taken from the cache when that block is fully
                // cached and computed into the cache otherwise.
                if (_cachedCount > 0 && _cachedPos != pos - 1)
                    _cachedCount = 0;

                if (_cachedCount < _step - 1)
                    tmp = CacheTo(pos - 1, _step - 2);
                else
                    tmp = _cache[_step - 2];

                // The cache is then reassigned to block pos, whose checkpoint is computed next.
                _cachedCount = 0;
                _cachedPos = pos;
                if (_shared._endWrapper)
                {
                    if (_calcAll)
                    {
                        _alg.SetParam1(tmp);
                        //tmp每次只在此遍历一次，不另做检测
                        _result[_shared._fillCount++] = _alg.BuildItem().GetSingleValue(_relInfo);
                        if (cachePos == 0)
                            return _result[pos];
                        return CacheTo(pos, cachePos - 1);
                    }
                    //默认值计算不稳定，但当前计算结果稳定
                    _alg.SetParam1(tmp);
                    IFormulaCalcNode next = _alg.BuildItem().GetSingleValue(_relInfo);
                    if (next.EqualsValue(tmp))
                    {
                        // tmp, at index pos * _step - 1, repeats, so GetValue returns the fixed
                        // point from the block start pos * _step on.
                        _shared._endIndex = (long)pos * _step;
                        _shared._defaultValue = next;
                        return next;
                    }
                    _result[_shared._fillCount++] = next;
                    if (cachePos == 0)
                        return next;
                    return CacheTo(pos, cachePos - 1);
                }
                // row and col are moved back to the block start, the index whose source cell the
                // checkpoint consumes.
                if (cachePos > 0)
                {
                    index -= cachePos;
                    row = (int)(index / _wrapper.ColumnCount);
                    col = (int)(index % _wrapper.ColumnCount);
                }
                // The checkpoint combines the previous block's last value with the source cell at
                // the block start, or with the default when the cursor is elsewhere.
                _alg.SetParam1(tmp);
                //获取下一个值

                if ((row != _wrapper.RowIndex) || (col != _wrapper.ColumnIndex))
                {
                    _alg.SetParam2(_wrapper.DefaultValue);
                    _result[_shared._fillCount++] = _alg.BuildItem().GetSingleValue(_relInfo);
                }
                else
                {
                    _alg.SetParam2(_wrapper.Current);
                    _result[_shared._fillCount++] = _alg.BuildItem().GetSingleValue(_relInfo);

                    if (!_wrapper.MoveNext())
                    {
                        _shared._endWrapper = true;
                        _alg.SetParam2(_wrapper.DefaultValue);
                    }
                }

                if (cachePos == 0)
                    return _result[pos];
                return CacheTo(pos, cachePos - 1);
            }




            /// <summary>
            /// 从_wrapper中获取计算入缓冲区直到指定位置并返回相应结果
            /// </summary>
            /// <param name="pos">_cache计算到的块号</param>
            /// <param name="cachePos">块内计算到的位置，一定不超过块大小</param>
            public IFormulaCalcNode CacheTo(int pos, int cachePos)
            {
                // Extends the cache of block pos up to slot cachePos, whose data index is pos *
                // _step + cachePos + 1, and returns that value; the cache content is taken to
                // belong to block pos, and computation starts from the cache tail or, with an
                // empty cache, from the block's checkpoint.
                IFormulaCalcNode tmp = _cachedCount == 0 ? _result[pos] : _cache[_cachedCount - 1];
                //当前计算到的位置
                int posRow, posCol;
                if (_shared._endWrapper)
                {
                    posRow = 0;
                    posCol = 0;
                }
                else
                {
                    long index = (long)pos * _step + _cachedCount + 1;
                    posRow = (int)(index / _wrapper.ColumnCount);
                    posCol = (int)(index % _wrapper.ColumnCount);
                }
                
                // Exactly one more slot is needed, computed with the same cases as the longer run
                // below.
                if (cachePos == _cachedCount)
                {
                    if (_shared._endWrapper)
                    {
                        if (_calcAll)
                        {
                            _alg.SetParam1(tmp);
                            IFormulaCalcNode next = _alg.BuildItem().GetSingleValue(_relInfo);
                            _cache[_cachedCount++] = next;
                            return _cache[cachePos];
                        }
                        //默认值计算不稳定，但当前计算结果稳定
                        if (_shared._endIndex > -1)
                            return _shared._defaultValue;
                        _alg.SetParam1(tmp);
                        IFormulaCalcNode rs = _alg.BuildItem().GetSingleValue(_relInfo);
                        if (rs.EqualsValue(tmp))
                        {
                            // tmp sits at data index pos * _step + _cachedCount, so the fixed
                            // point starts there.
                            _shared._endIndex = ((long)pos * _step) + _cachedCount;
                            _shared._defaultValue = rs;
                        }
                        else
                        {
                            _cache[_cachedCount++] = rs;
                        }
                        return rs;
                    }

                    long i = (long)pos * _step + _cachedCount + 1;
                    posRow = (int)(i / _wrapper.ColumnCount);
                    posCol = (int)(i % _wrapper.ColumnCount);

                    _alg.SetParam1(tmp);
                    // The source cursor is elsewhere, so this slot is a gap and takes the default
                    // without moving the cursor.
                    if ((posRow != _wrapper.RowIndex) || (posCol != _wrapper.ColumnIndex))
                    {
                        _alg.SetParam2(_wrapper.DefaultValue);
                        _cache[_cachedCount++] = _alg.BuildItem().GetSingleValue(_relInfo);
                        return _cache[cachePos];
                    }

                    _alg.SetParam2(_wrapper.Current);
                    _cache[_cachedCount++] = _alg.BuildItem().GetSingleValue(_relInfo);
                    //取下一个值
                    if (!_wrapper.MoveNext())
                    {
                        _shared._endWrapper = true;
                        _alg.SetParam2(_wrapper.DefaultValue);
                    }
                    return _cache[cachePos];
                }

                // Run while the source has cells; (posRow, posCol) advance together with the slot
                // so each slot is matched against the cursor.
                if (!_shared._endWrapper)
                {
                    long i = (long)pos * _step + _cachedCount + 1;
                    posRow = (int)(i / _wrapper.ColumnCount);
                    posCol = (int)(i % _wrapper.ColumnCount);

                    for (int j = _cachedCount; j <= cachePos; j++)
                    {
                        _alg.SetParam1(tmp);
                        _cachedCount++;

                        if ((posRow < _wrapper.RowIndex) || (posCol < _wrapper.ColumnIndex))
                        {
                            _alg.SetParam2(_wrapper.DefaultValue);
                            _cache[j] = _alg.BuildItem().GetSingleValue(_relInfo);
                        }
                        else
                        {
                            _alg.SetParam2(_wrapper.Current);
                            _cache[j] = _alg.BuildItem().GetSingleValue(_relInfo);

                            //取下一个值
                            if (!_wrapper.MoveNext())
                            {
                                _shared._endWrapper = true;
                                _alg.SetParam2(_wrapper.DefaultValue);
                                if (j == cachePos)
                                    return _cache[j];
                                break;
                            }
                        }
                        posCol++;
                        if (posCol == _wrapper.ColumnCount)
                        {
                            posRow++;
                            posCol = 0;
                        }
                    }
                    //该区域终止但没有计算到指定的点
                    if (!_shared._endWrapper)
                        return _cache[cachePos];
                }

                // After the source ends with a volatile lambda every remaining slot is computed
                // without comparison.
                if (_calcAll)
                {
                    for (int i = _cachedCount; i <= cachePos; i++)
                    {
                        _alg.SetParam1(tmp);
                        IFormulaCalcNode next = _alg.BuildItem().GetSingleValue(_relInfo);
                        tmp = next;
                        _cache[i] = tmp;
                    }
                    _cachedCount = cachePos + 1;
                    return tmp;
                }
                //默认值计算不稳定，但当前计算结果稳定
                if (_shared._endIndex > -1)
                    return _shared._defaultValue;
                // Stops at the first repeated value; the index of that value, pos * _step + j,
                // becomes _endIndex.
                for (int j = _cachedCount; j <= cachePos; j++)
                {
                    _alg.SetParam1(tmp);
                    IFormulaCalcNode next = _alg.BuildItem().GetSingleValue(_relInfo);
                    if (next.EqualsValue(tmp))
                    {
                        _shared._endIndex = (long)pos * _step + j;
                        _shared._defaultValue = tmp;
                        return tmp;
                    }
                    _cache[j] = next;
                    tmp = next;
                }
                _cachedCount = cachePos + 1;
                return tmp;
            }

            /// <summary>
            /// Converts the data index to row and column and lets GetValue do the work.
            /// </summary>
            public override IFormulaCalcNode GetValueBySequence(int dataIndex)
            {
                return GetValue(dataIndex / _wrapper.ColumnCount, dataIndex % _wrapper.ColumnCount);
            }
        }
    }
}
