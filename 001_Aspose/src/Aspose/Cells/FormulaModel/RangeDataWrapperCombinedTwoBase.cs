/*
 * Base for wrappers that combine two ranges cell by cell through an ICombinedAlgorithmTwo: the
 * first input's value goes in through SetParam1, the second's through SetParam2, and when either
 * call returns true InterruptedValue is the result; otherwise BuildItem builds it. The result for
 * two default inputs is worked out once and kept in _defaultValue. Iteration state lives in bits
 * of _options, and Current memoizes its result in _value. Shifting, raw-value mode and idle state
 * are passed on to both inputs and, where it takes part, the algorithm.
 */
namespace Aspose.Cells.FormulaModel
{
    internal abstract class RangeDataWrapperCombinedTwoBase : RangeDataWrapperAbstract
    {
        /// <summary>
        /// MATCH1 and MATCH2 tell Current whether each input sits on the current cell; MOVE is set
        /// when a default input leads to an InterruptedAlways result. ResetIterator sets the MATCH
        /// and NEXT bits and clears MOVE.
        /// </summary>
        protected const int MASK_MATCH1 = 128;
        protected const int MASK_MATCH2 = 256;
        protected const int MASK_NEXT1 = 512;
        protected const int MASK_NEXT2 = 1024;
        protected const int MASK_MOVE = 2048;
        protected const int MASK_LASTDEFINED2 = 2048;

        protected readonly IRangeDataWrapperFormulaNode _wrapper1;
        protected readonly IRangeDataWrapperFormulaNode _wrapper2;
        protected readonly ICombinedAlgorithmTwo _algorithm;
        protected readonly FormulaCalcRelInfo _relInfo;
        /// <summary>
        /// _defaultValue holds the combined result for two default inputs; _value memoizes Current.
        /// </summary>
        protected IFormulaCalcNode _defaultValue;
        protected IFormulaCalcNode _value;

        public RangeDataWrapperCombinedTwoBase(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode wrapper1, IRangeDataWrapperFormulaNode wrapper2, ICombinedAlgorithmTwo algorithm, FormulaCalcRelInfo relInfo)
            : base(refMode, baseType)
        {
            _wrapper1 = wrapper1;
            _wrapper2 = wrapper2;
            _algorithm = algorithm;
            _relInfo = relInfo;
        }

        /// <summary>
        /// The algorithm is taken through GetCopy with the source's relInfo; that relInfo object
        /// itself is shared, and the cached default and current value are carried over.
        /// </summary>
        protected RangeDataWrapperCombinedTwoBase(RangeDataWrapperCombinedTwoBase source, int options, IRangeDataWrapperFormulaNode wrapper1, IRangeDataWrapperFormulaNode wrapper2)
            : base(options)
        {
            _wrapper1 = wrapper1;
            _wrapper2 = wrapper2;
            _relInfo = source._relInfo;
            _algorithm = (ICombinedAlgorithmTwo)source._algorithm.GetCopy(_relInfo);
            _defaultValue = source._defaultValue;
            _value = source._value;
        }

        internal IRangeDataWrapperFormulaNode Wrapper1
        {
            get { return _wrapper1; }
        }

        internal IRangeDataWrapperFormulaNode Wrapper2
        {
            get { return _wrapper2; }
        }

        /// <summary>
        /// Hook used by GetValueBySequence to read one input at a row-major sequence index; derived
        /// classes can override how that read is done.
        /// </summary>
        protected virtual IFormulaCalcNode GetParamBySequence(IRangeDataWrapperFormulaNode wrapper, int dataIndex)
        {
            return wrapper.GetValueBySequence(dataIndex);
        }

        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            return GetCopy(_relInfo);
        }

        public override bool ContainsVariableItem
        {
            get { return _wrapper1.ContainsVariableItem || _wrapper2.ContainsVariableItem; }
        }

        public override IFormulaCalcNode GetValue(int row, int column)
        {
            IFormulaCalcNode param1 = _wrapper1.GetValue(row, column);
            // When the first input settles the result alone, the second input is never read.
            if (_algorithm.SetParam1(param1))
            {
                return _algorithm.InterruptedValue;
            }
            IFormulaCalcNode param2 = _wrapper2.GetValue(row, column);
            // When both inputs return their defaults, the combined default is built once and
            // reused; whichever of this path and DefaultValue runs first fixes the cached object,
            // and Cache(false) is applied to it.
            if (_wrapper1.IsDefault(param1) && _wrapper2.IsDefault(param2))
            {
                if (_defaultValue == null)
                {
                    if (_algorithm.SetParam2(param2))
                    {
                        _defaultValue = _algorithm.InterruptedValue;
                    }
                    else
                    {
                        _defaultValue = _algorithm.BuildItem();
                    }
                    _defaultValue.Cache(false);
                }
                return _defaultValue;
            }
            if (_algorithm.SetParam2(param2))
            {
                return _algorithm.InterruptedValue;
            }
            return _algorithm.BuildItem();
        }

        public override IFormulaCalcNode GetValueBySequence(int dataIndex)
        {
            // Same flow as GetValue, with both inputs read through GetParamBySequence.
            IFormulaCalcNode param1 = GetParamBySequence(_wrapper1, dataIndex);
            if (_algorithm.SetParam1(param1))
            {
                return _algorithm.InterruptedValue;
            }
            IFormulaCalcNode param2 = GetParamBySequence(_wrapper2, dataIndex);
            if (_wrapper1.IsDefault(param1) && _wrapper2.IsDefault(param2))
            {
                if (_defaultValue == null)
                {
                    if (_algorithm.SetParam2(param2))
                    {
                        _defaultValue = _algorithm.InterruptedValue;
                    }
                    else
                    {
                        _defaultValue = _algorithm.BuildItem();
                    }
                    _defaultValue.Cache(false);
                }
                return _defaultValue;
            }
            if (_algorithm.SetParam2(param2))
            {
                return _algorithm.InterruptedValue;
            }
            return _algorithm.BuildItem();
        }

        public override void ResetIterator()
        {
            _wrapper1.ResetIterator();
            _wrapper2.ResetIterator();
            // Both inputs start out matched and able to advance, and any pending move is dropped.
            _options |= MASK_MATCH1 | MASK_MATCH2 | MASK_NEXT1 | MASK_NEXT2;
            _options &= ~MASK_MOVE;
        }

        public override IFormulaCalcNode Current
        {
            get
            {
                // Current is computed once per position and then served from _value.
                if (_value != null)
                {
                    return _value;
                }
                // If the first input sits on this cell its current value is used; when the second
                // does not, its DefaultValue stands in for it.
                if ((_options & MASK_MATCH1) != 0)
                {
                    if (_algorithm.SetParam1(_wrapper1.Current))
                    {
                        _value = _algorithm.InterruptedValue;
                        return _value;
                    }
                    if ((_options & MASK_MATCH2) != 0)
                    {
                        if (_algorithm.SetParam2(_wrapper2.Current))
                        {
                            _value = _algorithm.InterruptedValue;
                            return _value;
                        }
                    }
                    else if (_algorithm.SetParam2(_wrapper2.DefaultValue))
                    {
                        // When the algorithm reports InterruptedAlways for a default input,
                        // MASK_MOVE is set along with the interrupted result.
                        if (_algorithm.InterruptedAlways)
                        {
                            _options |= MASK_MOVE;
                        }
                        _value = _algorithm.InterruptedValue;
                        return _value;
                    }
                }
                else
                {
                    // The first input is off this cell, so its DefaultValue is paired with the
                    // second input's current value.
                    if (_algorithm.SetParam1(_wrapper1.DefaultValue))
                    {
                        if (_algorithm.InterruptedAlways)
                        {
                            _options |= MASK_MOVE;
                        }
                        _value = _algorithm.InterruptedValue;
                        return _value;
                    }
                    if (_algorithm.SetParam2(_wrapper2.Current))
                    {
                        _value = _algorithm.InterruptedValue;
                        return _value;
                    }
                }
                _value = _algorithm.BuildItem();
                return _value;
            }
        }

        public override IFormulaCalcNode DefaultValue
        {
            get
            {
                if (_defaultValue == null)
                {
                    // Short-circuiting runs SetParam2 only when the first default did not
                    // interrupt; if neither interrupts, CalcDefault(false) builds the value.
                    if (_algorithm.SetParam1(_wrapper1.DefaultValue) || _algorithm.SetParam2(_wrapper2.DefaultValue))
                    {
                        _defaultValue = _algorithm.InterruptedValue;
                    }
                    else
                    {
                        _defaultValue = _algorithm.CalcDefault(false);
                    }
                    _defaultValue.Cache(false);
                }
                return _defaultValue;
            }
        }

        public override IFormulaCalcNode DefaultValueWithoutRecursion
        {
            get
            {
                if (_defaultValue == null)
                {
                    // Returns null and stores nothing when either input cannot give its default
                    // this way or CalcDefault(true) yields null, so a later call tries again.
                    IFormulaCalcNode param = _wrapper1.DefaultValueWithoutRecursion;
                    if (param == null)
                    {
                        return null;
                    }
                    if (_algorithm.SetParam1(param))
                    {
                        _defaultValue = _algorithm.InterruptedValue;
                    }
                    else
                    {
                        param = _wrapper2.DefaultValueWithoutRecursion;
                        if (param == null)
                        {
                            return null;
                        }
                        if (_algorithm.SetParam2(param))
                        {
                            _defaultValue = _algorithm.InterruptedValue;
                        }
                        else
                        {
                            _defaultValue = _algorithm.CalcDefault(true);
                            if (_defaultValue == null)
                            {
                                return null;
                            }
                        }
                    }
                    _defaultValue.Cache(false);
                }
                return _defaultValue;
            }
        }

        public override bool IsDefault(IFormulaCalcNode value)
        {
            // A default is recognised by reference identity with the cached object, not by value.
            return ReferenceEquals(value, _defaultValue);
        }

        public override bool RawValueMode
        {
            get
            {
                // Raw mode holds only when the algorithm and both inputs are in it; the setter
                // pushes the value to all three.
                if (!_algorithm.RawValueMode)
                {
                    return false;
                }
                if (!_wrapper1.RawValueMode)
                {
                    return false;
                }
                return _wrapper2.RawValueMode;
            }
            set
            {
                _algorithm.RawValueMode = value;
                _wrapper1.RawValueMode = value;
                _wrapper2.RawValueMode = value;
            }
        }

        public override void Shift(FormulaCalcRelInfo relInfo)
        {
            // _relInfo is readonly, so a different relInfo is applied by copying its base row and
            // column into it; then both inputs and the algorithm are shifted against _relInfo.
            if (!ReferenceEquals(_relInfo, relInfo))
            {
                _relInfo.BaseRow = relInfo.BaseRow;
                _relInfo.BaseColumn = relInfo.BaseColumn;
            }
            _wrapper1.Shift(_relInfo);
            _wrapper2.Shift(_relInfo);
            _algorithm.Shift(_relInfo);
        }

        public override bool ShiftableRowForRangeFormula
        {
            // Shiftability follows the first input only.
            get { return _wrapper1.ShiftableRowForRangeFormula; }
        }

        public override bool ShiftableColumnForRangeFormula
        {
            get { return _wrapper1.ShiftableColumnForRangeFormula; }
        }

        public override bool Single
        {
            get { return false; }
        }

        public override bool GetEnumerableEdge2DForRangeFormula(FormulaCalcRelInfo relInfo, int[] edge)
        {
            // edge holds minRow, minCol, maxRow, maxCol; wrapper1's values are saved before
            // wrapper2 overwrites the array, and the union of both is kept. Example: rows 1..4,
            // cols 0..2 and rows 3..8, cols 1..5 give rows 1..8, cols 0..5. True is returned
            // whatever the inputs return.
            _wrapper1.GetEnumerableEdge2DForRangeFormula(relInfo, edge);
            int minRow = edge[0];
            int minCol = edge[1];
            int maxRow = edge[2];
            int maxCol = edge[3];
            _wrapper2.GetEnumerableEdge2DForRangeFormula(relInfo, edge);
            if (minRow < edge[0])
            {
                edge[0] = minRow;
            }
            if (minCol < edge[1])
            {
                edge[1] = minCol;
            }
            if (maxRow > edge[2])
            {
                edge[2] = maxRow;
            }
            if (maxCol > edge[3])
            {
                edge[3] = maxCol;
            }
            return true;
        }

        public override bool GetEnumerableEdge1DForRangeFormula(FormulaCalcRelInfo relInfo, int[] edge)
        {
            // One-dimensional form: edge holds min and max, merged the same way.
            _wrapper1.GetEnumerableEdge1DForRangeFormula(relInfo, edge);
            int min = edge[0];
            int max = edge[1];
            _wrapper2.GetEnumerableEdge1DForRangeFormula(relInfo, edge);
            if (min < edge[0])
            {
                edge[0] = min;
            }
            if (max > edge[1])
            {
                edge[1] = max;
            }
            return true;
        }

        public override bool IsIdle
        {
            // Idle only when both inputs are; setting the value updates both.
            get { return _wrapper1.IsIdle && _wrapper2.IsIdle; }
            set
            {
                _wrapper1.IsIdle = value;
                _wrapper2.IsIdle = value;
            }
        }

        public override bool CacheItemPreference
        {
            get { return true; }
        }
    }
}
