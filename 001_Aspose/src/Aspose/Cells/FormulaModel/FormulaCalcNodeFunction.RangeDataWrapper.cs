/*
 * Builds the range-data wrapper that a function node yields for the cell described by relInfo. It
 * picks one of three routes: reuse a cached result, calculate the whole function at once, or pair
 * the argument wrappers with a CombinedAlgorithmFuncSingle over this node. GetRangeDataWrapper
 * first defers to a custom calculator, then consults _cachedResult, then dispatches on the
 * argument count and the function index. Calls share _cachedResult and
 * relInfo.SharedWrapperCacheType. Shared-cache branches reset that type before building argument
 * wrappers and must restore it afterwards, and the marker SharedWrapperCacheNone.Instance records
 * that this node's wrapper cannot be shared.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Calc;
using Aspose.Cells.Tables;
using Aspose.Cells.Charts;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Parsing;
using Aspose.Cells.FormulaModel.Function;
using Aspose.Cells.FormulaModel.Range;
using Aspose.Cells.FormulaModel.DataObj;
using Aspose.Cells.FormulaModel.Wrapper;
namespace Aspose.Cells.FormulaModel
{
    internal partial class FormulaCalcNodeFunction : FormulaCalcNodeAbstract
    {
        #region FormulaCalcNode Member

        /// <summary>
        /// Returns the wrapper for this call under the wrap mode packed into options. Argument
        /// wrappers come from calling GetRangeDataWrapper on the child nodes with an updated wrap
        /// mode, so the method recurses down the formula tree. The result is one of these: a
        /// single-node wrapper, a #VALUE!-filled empty wrapper sized like the arguments, the
        /// wrapper of a fully calculated node, or a combined wrapper built from argument wrappers.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetRangeDataWrapper(FormulaCalcRelInfo relInfo, int options)
        {
            // A custom calculator, when one applies to this node, takes over completely. None of
            // the cache bookkeeping below runs for it, and _cachedResult is left untouched.
            var customCalc = CustomCalcForWrapper(relInfo);
            if(customCalc != null)
            {
                return customCalc.GetRangeDataWrapper(relInfo, options);
            }
            // Shared-cache mode. After this block, _cachedResult is non-null whenever
            // CacheForShare is true, because it is created here if missing. Later branches depend
            // on this when they read _cachedResult.CachedWrapper without a null check.
            if (relInfo.CacheForShare)
            {
                // First visit in shared mode: create an empty cache and fall through, so the
                // wrapper is built below and may be stored by BuildWrapperCache.
                if (_cachedResult == null)
                {
                    _cachedResult = new FormulaNodeValuesCache();
                }
                else if (_cachedResult.CachedWrapper == SharedWrapperCacheNone.Instance) 
                {
                    // The node was already found not shareable. relInfo is told so by setting its
                    // type to None. A stored calculated value is reused; without one, control
                    // falls through and the wrapper is rebuilt.
                    relInfo.SharedWrapperCacheType = ShareableDimensionType.None;
                    if (_cachedResult.CalculatedValue != null)
                    {
                        return _cachedResult.CalculatedValue.GetRangeDataWrapper(relInfo, options);
                    }
                }
                else if (_cachedResult.CachedWrapper != null)
                {
                    // GetCachedWrapper may return null for this relInfo, in which case control
                    // falls through and a fresh wrapper is built and cached further down.
                    IRangeDataWrapperFormulaNode cachedWrapper = _cachedResult.CachedWrapper.GetCachedWrapper(relInfo);
                    if (cachedWrapper != null)
                    {
                        // A cached wrapper that is not marked idle is copied before Shift, so the
                        // cached instance itself is never shifted. An idle one is shifted and
                        // handed out directly.
                        if (!cachedWrapper.IsIdle)
                        {
                            cachedWrapper = cachedWrapper.GetCopy(relInfo);
                        }
                        cachedWrapper.Shift(relInfo);
                        return cachedWrapper;
                    }
               }
            }
            else if (_cachedResult != null && _cachedResult.CalculatedValue != null)
            {
                return _cachedResult.CalculatedValue.GetRangeDataWrapper(relInfo, options);
            }
            // A null parameter array counts as zero arguments. Each case below returns its own
            // wrapper; the two-argument and many-argument cases share their tail logic through
            // BuildTwoWrapper and CombinedWrapperBuilderFunction.
            switch (_arrParams == null ? 0 : _arrParams.Length)
            {
                case 0:   // ...........Fun.....................
                    // Zero-argument calls get a cache object before being wrapped as a single
                    // value. RAND is excluded, so no cache object is created for it here.
                    if (_cachedResult == null && _value.Index != FunctionIndex.RAND)
                    {
                        _cachedResult = new FormulaNodeValuesCache();
                    }
                    return new RangeDataWrapperSingle(this, _retMode, FormulaNodeType.Function, false);
                case 1:   // ...........Fun(param).................
                    switch (_value.Index)
                    {
                        // ROW with one argument yields one value per row of its reference. The
                        // code keeps only the first column of the argument and pairs it with this
                        // function.
                        case FunctionIndex.ROW:
                            // In array wrap mode the whole call is handed to ToSingleForArrayMode
                            // with the mode switched to Value, and no per-row wrapper is built.
                            if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                            {
                                return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                            }
                            // Non-shared path. It is also taken when this node was earlier marked
                            // not shareable; the short-circuit access is reached only when
                            // CacheForShare is true, so _cachedResult is non-null there.
                            if (!relInfo.CacheForShare || _cachedResult.CachedWrapper == SharedWrapperCacheNone.Instance)
                            {
                                // The argument is requested in Reference mode so that the row
                                // numbers of the referenced range, not its cell values, reach ROW.
                                var wrapper = _arrParams[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Reference));
                                if (wrapper.SingleRow)
                                {
                                    // The first element is turned into a reference node. Anything
                                    // that is not an error is cast to FormulaCalcNodeReference
                                    // below, so RequireReference must return either an error node
                                    // or that type.
                                    IFormulaCalcNode reference = FormulaNodeValueUtil.RequireReference(wrapper.GetValue(0, 0), relInfo);
                                    // An error from the argument becomes the single result,
                                    // wrapped in Value mode.
                                    if (reference.IsErrorNode)
                                    {
                                        return new RangeDataWrapperSingle(reference, RefMode.Value, FormulaNodeType.Function, false);
                                    }
                                    // A single-cell reference, or any reference in array wrap
                                    // mode, gives one ROW call, so a single wrapper is enough.
                                    if (RangeDataWrapperUtil.IsArrayWrapMode(options) || ((FormulaCalcNodeReference)reference).RangeReference.IsSingle)
                                    {
                                        // When the resolved reference is the original argument
                                        // object, this node is wrapped as is. Otherwise a new ROW
                                        // node is built around the resolved reference.
                                        if (reference == _arrParams[0])
                                        {
                                            return new RangeDataWrapperSingle(this, RefMode.Value, FormulaNodeType.Function, false);
                                        }
                                        IFormulaCalcNode[] arrParams = new IFormulaCalcNode[] { reference };
                                        return new RangeDataWrapperSingle(new FormulaCalcNodeFunction(_retMode, _value, arrParams), RefMode.Value, FormulaNodeType.Function, false);
                                    }
                                    else
                                    {
                                        // A multi-row reference is narrowed to its first column so
                                        // that each row appears once. For B2:D4, the start row is
                                        // 2, the start column is B and the end row is 4, giving
                                        // B2:B4: three rows and three ROW results.
                                        RangeReference rangeRef = ((FormulaCalcNodeReference)reference).RangeReference;
                                        wrapper = new RangeDataWrapperReference(RefMode.Reference, FormulaNodeType.Reference, rangeRef.DeriveInstance(rangeRef.StartRow, rangeRef.StartColumn, rangeRef.EndRow, rangeRef.StartColumn));
                                    }
                                }
                                else
                                {
                                    // A multi-row argument wrapper keeps only column 0, so a 3x3
                                    // wrapper becomes 3x1 before ROW is applied per row.
                                    wrapper = wrapper.GetSingleColumn(0);
                                }
                                // The one-slot parameter array matches ROW's single argument. The
                                // algorithm also receives this node and relInfo's base row and
                                // column.
                                return new RangeDataWrapperCombinedWithAlg(RefMode.Value, FormulaNodeType.Function, wrapper, new CombinedAlgorithmFuncSingle(relInfo, this, new IFormulaCalcNode[1], relInfo.BaseRow, relInfo.BaseColumn, 0), relInfo);
                            }
                            else
                            {
                                // Shared path. The current dimension type is saved and reset
                                // before the argument wrapper is built, and it is restored on both
                                // exits below. Without the restore, relInfo would keep the reset
                                // type for the rest of the formula.
                                ShareableDimensionType oriType = relInfo.SharedWrapperCacheType;
                                relInfo.ResetShareableDimensionType();
                                var wrapper = _arrParams[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Reference));
                                if (wrapper.SingleRow)
                                {
                                    // A single-row argument means no wrapper is shared for this
                                    // node. The marker is stored before returning, so the next
                                    // call with CacheForShare takes the non-shared path above.
                                    _cachedResult.CachedWrapper = SharedWrapperCacheNone.Instance;
                                    relInfo.RecoverShareableDimensionType(oriType);
                                    // The identity check only succeeds for a 1x1 wrapper whose
                                    // value is the original argument. Otherwise a new ROW node is
                                    // built around the resolved value and turned into a single
                                    // wrapper.
                                    if (wrapper.SingleColumn && wrapper.GetValue(0, 0) == _arrParams[0])
                                    {
                                        return new RangeDataWrapperSingle(this, RefMode.Value, FormulaNodeType.Function, false);
                                    }
                                    IFormulaCalcNode[] arrParams = new IFormulaCalcNode[] { wrapper.GetValue(0, 0) };
                                    FormulaCalcNodeFunction node = new FormulaCalcNodeFunction(_retMode, _value, arrParams);
                                    return node.ToSingleWrapper(relInfo, options);
                                }
                                // For multi-row arguments the combined wrapper is passed through
                                // BuildWrapperCache. The returned wrapper, which may differ from
                                // the input, is what the caller receives.
                                wrapper = new RangeDataWrapperCombinedWithAlg(RefMode.Value, FormulaNodeType.Function, wrapper.GetSingleColumn(0), new CombinedAlgorithmFuncSingle(relInfo, this, new IFormulaCalcNode[1], relInfo.BaseRow, relInfo.BaseColumn, 0), relInfo);
                                wrapper = _cachedResult.BuildWrapperCache(wrapper, relInfo);
                                relInfo.RecoverShareableDimensionType(oriType);
                                return wrapper;
                            }
                        // COLUMN mirrors ROW with rows and columns swapped: it keeps the first row
                        // of its argument and yields one value per column.
                        case FunctionIndex.COLUMN:
                            if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                            {
                                return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                            }
                            if (!relInfo.CacheForShare || _cachedResult.CachedWrapper == SharedWrapperCacheNone.Instance)
                            {
                                var wrapper = _arrParams[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Reference));
                                if (wrapper.SingleColumn)
                                {
                                    IFormulaCalcNode reference = FormulaNodeValueUtil.RequireReference(wrapper.GetValue(0, 0), relInfo);
                                    if (reference.IsErrorNode)
                                    {
                                        return new RangeDataWrapperSingle(reference, RefMode.Value, FormulaNodeType.Function, false);
                                    }
                                    if (RangeDataWrapperUtil.IsArrayWrapMode(options) || ((FormulaCalcNodeReference)reference).RangeReference.IsSingle)
                                    {
                                        if (reference == _arrParams[0])
                                        {
                                            return new RangeDataWrapperSingle(this, RefMode.Value, FormulaNodeType.Function, false);
                                        }
                                        IFormulaCalcNode[] arrParams = new IFormulaCalcNode[] { reference };
                                        return new RangeDataWrapperSingle(new FormulaCalcNodeFunction(_retMode, _value, arrParams), RefMode.Value, FormulaNodeType.Function, false);
                                    }
                                    else
                                    {   // Convert single wrapper to  A1:A1( column NNN)
                                        RangeReference rangeRef = ((FormulaCalcNodeReference)reference).RangeReference;
                                        // A multi-column reference is narrowed to its first row.
                                        // For B2:D4 the code uses start row 2, start column B,
                                        // start row 2 and end column D, giving B2:D2: three
                                        // columns and three COLUMN results.
                                        wrapper = new RangeDataWrapperReference(RefMode.Reference, FormulaNodeType.Function, rangeRef.DeriveInstance(rangeRef.StartRow, rangeRef.StartColumn, rangeRef.StartRow, rangeRef.EndColumn));
                                    }
                                }
                                else
                                {
                                    // A multi-column argument wrapper keeps only row 0, so a 3x3
                                    // wrapper becomes 1x3.
                                    wrapper = wrapper.GetSingleRow(0);
                                }
                                return new RangeDataWrapperCombinedWithAlg(RefMode.Value, FormulaNodeType.Function, wrapper, new CombinedAlgorithmFuncSingle(relInfo, this, new IFormulaCalcNode[1], relInfo.BaseRow, relInfo.BaseColumn, 0), relInfo);
                            }
                            else
                            {
                                // Same save, reset and restore order as for ROW. Both return paths
                                // call RecoverShareableDimensionType with the saved type.
                                ShareableDimensionType oriType = relInfo.SharedWrapperCacheType;
                                relInfo.ResetShareableDimensionType();
                                var wrapper = _arrParams[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Reference));
                                if (wrapper.SingleColumn)
                                {
                                    // A single-column argument marks this node not shareable
                                    // before any early return, so the marker is stored even when
                                    // the identity check below returns this node.
                                    _cachedResult.CachedWrapper = SharedWrapperCacheNone.Instance;
                                    relInfo.RecoverShareableDimensionType(oriType);
                                    if (wrapper.SingleRow && wrapper.GetValue(0, 0) == _arrParams[0])
                                    {
                                        return new RangeDataWrapperSingle(this, RefMode.Value, FormulaNodeType.Function, false);
                                    }
                                    IFormulaCalcNode[] arrParams = new IFormulaCalcNode[] { wrapper.GetValue(0, 0) };
                                    FormulaCalcNodeFunction node = new FormulaCalcNodeFunction(_retMode, _value, arrParams);
                                    return node.ToSingleWrapper(relInfo, options);
                                }
                                wrapper = new RangeDataWrapperCombinedWithAlg(RefMode.Value, FormulaNodeType.Function, wrapper.GetSingleRow(0), new CombinedAlgorithmFuncSingle(relInfo, this, new IFormulaCalcNode[1], relInfo.BaseRow, relInfo.BaseColumn, 0), relInfo);
                                wrapper = _cachedResult.BuildWrapperCache(wrapper, relInfo);
                                relInfo.RecoverShareableDimensionType(oriType);
                                return wrapper;
                            }
                        // INDIRECT turns text into a reference. The exact handling depends on
                        // whether the request is for an array formula or in array wrap mode.
                        case FunctionIndex.INDIRECT:
                            {
                                IFormulaCalcNode reference = _arrParams[0];
                                // Ordinary single-cell evaluation: INDIRECT is calculated once.
                                // When a cache object exists, the result is stored so later calls
                                // reuse it through the CalculatedValue checks at the top.
                                if (!RangeDataWrapperUtil.IsArrayWrapMode(options) && !relInfo.IsArrayFormula)
                                {
                                    IFormulaCalcNode node = CalcFuncWithDefaultParams.CalcINDIRECT(_arrParams, relInfo, _retMode);
                                    if(_cachedResult != null)
                                    {
                                        _cachedResult.CalculatedValue = node;
                                    }
                                    return node.GetRangeDataWrapper(relInfo, options);
                                }
                                // In array contexts the text argument is read as values, so its
                                // size decides whether INDIRECT runs once or per cell.
                                IRangeDataWrapperFormulaNode wrapper = reference.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                // A 1x1 text argument gives one INDIRECT call. Its wrapper is
                                // marked idle once its value has been taken, and the original
                                // parameter array is reused when the value is the original
                                // argument object.
                                if (wrapper.Single)
                                {
                                    wrapper.IsIdle = true;
                                    reference = wrapper.GetValue(0, 0);
                                    var arrParams = reference == _arrParams[0] ? _arrParams : new IFormulaCalcNode[] { reference };
                                    var node = CalcFuncWithDefaultParams.CalcINDIRECT(arrParams, relInfo, _retMode);
                                    // In array wrap mode the resulting reference node is returned
                                    // as a single wrapper in Reference mode rather than being
                                    // expanded.
                                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                    {
                                        return new RangeDataWrapperSingle(node, RefMode.Reference, FormulaNodeType.Function, false);
                                    }
                                    return node.GetRangeDataWrapper(relInfo, options);
                                }
                                // A multi-cell text argument in a multi-cell legacy array formula,
                                // requested as values, yields #VALUE! in every cell. The empty
                                // wrapper takes the argument's row and column counts, so a 3x2
                                // argument gives a 3x2 block of #VALUE!.
                                if (relInfo.IsArrayFormula && !relInfo.RangeFormulaArea.IsSingle && RangeDataWrapperUtil.GetWrapMode(options) == RefMode.Value)
                                {
                                    wrapper.IsIdle = true;
                                    return new RangeDataWrapperEmpty(FormulaNodeError.ValueInstance, RefMode.Value, FormulaNodeType.Function, wrapper.RowCount, wrapper.ColumnCount);
                                }
                                // Otherwise INDIRECT is applied per element of the text argument,
                                // producing references.
                                wrapper = new RangeDataWrapperCombinedWithAlg(RefMode.Reference, FormulaNodeType.Function, wrapper, new CombinedAlgorithmFuncSingle(relInfo, this, new IFormulaCalcNode[1], relInfo.BaseRow, relInfo.BaseColumn, 0), relInfo);
                                // Outside legacy array formulas, or in dynamic arrays, array wrap
                                // mode packs the combined wrapper into one
                                // FormulaCalcNodeArrayWrapper node.
                                if ((!relInfo.IsArrayFormula || relInfo.IsDynamicArray) && RangeDataWrapperUtil.IsArrayWrapMode(options))
                                {
                                    return new RangeDataWrapperSingle(new FormulaCalcNodeArrayWrapper(wrapper), RefMode.Reference, FormulaNodeType.Function, false);
                                }
                                return wrapper;
                            }
                        case FunctionIndex.SINGLE:
                        case FunctionIndex.ANCHORARRAY:
                            if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                            {
                                // SINGLE and ANCHORARRAY in array wrap mode use the function's own
                                // declared return mode instead of _retMode.
                                return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _value.ParamProperties.ReturnRefMode));
                            }
                            // Otherwise the whole function is calculated once, and its result node
                            // supplies the wrapper. The cache object is created first so that it
                            // exists when Calculate runs.
                            if (_cachedResult == null)
                            {
                                _cachedResult = new FormulaNodeValuesCache();
                            }
                            IFormulaCalcNode node1 = Calculate(relInfo);
                            return node1.GetRangeDataWrapper(relInfo, options);
                        // LAMBDA is always routed through ToSingleForArrayMode, whatever the wrap
                        // mode.
                        case FunctionIndex.LAMBDA:
                            return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _retMode));
                        // With a single argument the result is a #CALC! error in _retMode, and no
                        // cache is touched.
                        case FunctionIndex.BYROW:
                        case FunctionIndex.BYCOL:
                            //At least two arguments (array and lambda)
                            return new RangeDataWrapperSingle(FormulaNodeError.CalcInstance, _retMode, FormulaNodeType.Function, false);
                        // Generic one-argument functions: array wrap mode hands off whole, a
                        // single argument resolves to one call, and a multi-cell argument gets a
                        // combined per-element wrapper.
                        default:
                            if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                            {
                                return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _retMode));
                            }
                            if (!relInfo.CacheForShare || _cachedResult.CachedWrapper == SharedWrapperCacheNone.Instance)
                            {
                                // GetParamWrapper chooses the mode in which argument 0 is
                                // requested.
                                var wrapper = GetParamWrapper(0, relInfo, options);
                                if (wrapper.Single)
                                {
                                    // Functions declared to return arrays are calculated as a
                                    // whole even for a single argument, because their result may
                                    // itself span several cells.
                                    if (_value.ParamProperties.ReturnRefMode == RefMode.Array)
                                    {
                                        if (_cachedResult == null)
                                        {
                                            _cachedResult = new FormulaNodeValuesCache();
                                        }
                                        return Calculate(relInfo).GetRangeDataWrapper(relInfo, options);
                                    }
                                    // When the argument's only value is the original child node,
                                    // this node needs no rewriting and is wrapped by
                                    // ToSingleWrapper.
                                    if (wrapper.GetValue(0, 0) == _arrParams[0])
                                    {
                                        return ToSingleWrapper(relInfo, options);
                                    }
                                    // Otherwise a new node is built around the resolved value. It
                                    // shares this node's cache object, so anything it stores lands
                                    // in _cachedResult.
                                    IFormulaCalcNode[] arrParams = new IFormulaCalcNode[] { wrapper.GetValue(0, 0) };
                                    FormulaCalcNodeFunction node = new FormulaCalcNodeFunction(_retMode, _value, arrParams);
                                    if (_cachedResult == null)
                                    {
                                        _cachedResult = new FormulaNodeValuesCache();
                                    }
                                    node._cachedResult = _cachedResult;
                                    return node.ToSingleWrapper(relInfo, options);
                                }
                                // The combined wrapper takes the function's declared return mode,
                                // not _retMode.
                                wrapper = new RangeDataWrapperCombinedWithAlg(_value.ParamProperties.ReturnRefMode, FormulaNodeType.Function, wrapper, new CombinedAlgorithmFuncSingle(relInfo, this, new IFormulaCalcNode[1], relInfo.BaseRow, relInfo.BaseColumn, 0), relInfo);
                                return wrapper;
                            }
                            else
                            {
                                // Shared-cache variant of the generic case, with the same save,
                                // reset and restore of the dimension type around building the
                                // argument wrapper.
                                ShareableDimensionType oriType = relInfo.SharedWrapperCacheType;
                                relInfo.ResetShareableDimensionType();
                                var wrapper = GetParamWrapper(0, relInfo, options);
                                if (wrapper.Single)
                                {
                                    if (_value.ParamProperties.ReturnRefMode == RefMode.Array)
                                    {
                                        // For array-returning functions, the calculated wrapper is
                                        // forced to Array mode and stored directly as
                                        // CachedWrapper, so the next shared call finds it through
                                        // GetCachedWrapper.
                                        IFormulaCalcNode calcNode = Calculate(relInfo);
                                        wrapper = calcNode.GetRangeDataWrapper(relInfo, options);
                                        wrapper.RefMode = RefMode.Array;
                                        _cachedResult.CachedWrapper = wrapper;
                                        return wrapper;
                                    }
                                    // A single non-array result cannot be shared, so the node is
                                    // marked not shareable and relInfo gets its saved type back
                                    // before the wrapper is returned.
                                    _cachedResult.CachedWrapper = SharedWrapperCacheNone.Instance;
                                    relInfo.RecoverShareableDimensionType(oriType);
                                    if (wrapper.GetValue(0, 0) == _arrParams[0])
                                    {
                                        return ToSingleWrapper(relInfo, options);
                                    }
                                    IFormulaCalcNode[] arrParams = new IFormulaCalcNode[] { wrapper.GetValue(0, 0) };
                                    FormulaCalcNodeFunction node = new FormulaCalcNodeFunction(_retMode, _value, arrParams);
                                    if (_cachedResult == null)
                                    {
                                        _cachedResult = new FormulaNodeValuesCache();
                                    }
                                    node._cachedResult = _cachedResult;
                                    // Unlike the non-shared path, the new node is wrapped directly
                                    // in a RangeDataWrapperSingle with _retMode rather than
                                    // through ToSingleWrapper.
                                    return new RangeDataWrapperSingle(node, _retMode, FormulaNodeType.Function, false);
                                }
                                // A multi-cell argument gives a combined wrapper that goes through
                                // BuildWrapperCache before the dimension type is restored.
                                wrapper = new RangeDataWrapperCombinedWithAlg(_value.ParamProperties.ReturnRefMode, FormulaNodeType.Function, wrapper, new CombinedAlgorithmFuncSingle(relInfo, this, new IFormulaCalcNode[1], relInfo.BaseRow, relInfo.BaseColumn, 0), relInfo);
                                wrapper = _cachedResult.BuildWrapperCache(wrapper, relInfo);
                                relInfo.RecoverShareableDimensionType(oriType);
                                return wrapper;
                            }
                   }
                   break;
                // Two-argument calls. The dimension type is saved once here and reset only when a
                // shared cache is active. Branches that mark the node not shareable, and
                // BuildTwoWrapper, receive the saved value so they can restore it.
                case 2:   // ...........Fun(param,param).................
                    {
                        IRangeDataWrapperFormulaNode wrapper1 = null;
                        IRangeDataWrapperFormulaNode wrapper2 = null;
                        ShareableDimensionType  cachedDimensionType = relInfo.SharedWrapperCacheType;
                        // _cachedResult is non-null here whenever CacheForShare is true, because
                        // the block at the top creates it.
                        if (relInfo.CacheForShare && _cachedResult.CachedWrapper != SharedWrapperCacheNone.Instance)
                        {
                            relInfo.ResetShareableDimensionType();
                        }
                        switch (_value.Index)
                        {
                            // Two-argument INDIRECT follows the one-argument logic. The two
                            // arguments are read as the name and the file.
                            case FunctionIndex.INDIRECT:
                                if (!RangeDataWrapperUtil.IsArrayWrapMode(options) && !relInfo.IsArrayFormula)
                                {
                                    var seedNode = CalcFuncWithDefaultParams.CalcINDIRECT(_arrParams, relInfo, _retMode);
                                    if (_cachedResult != null)
                                    {
                                        _cachedResult.CalculatedValue = seedNode;
                                    }
                                    return seedNode.GetRangeDataWrapper(relInfo, options);
                                }
                                wrapper1 = _arrParams[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                wrapper2 = _arrParams[1].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                // Both arguments must be 1x1 for a single INDIRECT call. The
                                // original parameter array is reused only when both resolved
                                // values are the original child objects.
                                if (wrapper1.Single && wrapper2.Single)
                                {
                                    wrapper1.IsIdle = true;
                                    wrapper2.IsIdle = true;
                                    var nameNode = wrapper1.GetValue(0, 0);
                                    var fileNode = wrapper2.GetValue(0, 0);
                                    var arrParams = nameNode == _arrParams[0] && fileNode == _arrParams[1] ? _arrParams : new IFormulaCalcNode[] { nameNode, fileNode };
                                    var seedNode = CalcFuncWithDefaultParams.CalcINDIRECT(arrParams, relInfo, _retMode);
                                    if (_cachedResult != null)
                                    {
                                        _cachedResult.CalculatedValue = seedNode;
                                    }
                                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                    {
                                        return new RangeDataWrapperSingle(seedNode, RefMode.Reference, FormulaNodeType.Function, false);
                                    }
                                    return seedNode.GetRangeDataWrapper(relInfo, options);
                                }
                                else if (relInfo.IsArrayFormula && !relInfo.RangeFormulaArea.IsSingle && RangeDataWrapperUtil.GetWrapMode(options) == RefMode.Value)
                                {
                                    wrapper1.IsIdle = true;
                                    wrapper2.IsIdle = true;
                                    return new RangeDataWrapperEmpty(FormulaNodeError.ValueInstance, RefMode.Value, FormulaNodeType.Function, System.Math.Max(wrapper1.RowCount, wrapper2.RowCount), System.Math.Max(wrapper1.ColumnCount, wrapper2.ColumnCount));
                                }
                                // Otherwise BuildTwoWrapper combines the two argument wrappers,
                                // and array wrap mode may then pack the result into a single array
                                // node.
                                wrapper1 = BuildTwoWrapper(wrapper1, wrapper2, relInfo, options, cachedDimensionType);
                                if ((!relInfo.IsArrayFormula || relInfo.IsDynamicArray) && RangeDataWrapperUtil.IsArrayWrapMode(options))
                                {
                                    return new RangeDataWrapperSingle(new FormulaCalcNodeArrayWrapper(wrapper1), RefMode.Reference, FormulaNodeType.Function, false);
                                }
                                return wrapper1;
                            // MAP hands off to ToSingleForArrayMode in array wrap mode; otherwise
                            // GetWrapperForMAP builds its wrapper.
                            case FunctionIndex.MAP:
                                if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                {
                                    return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _retMode));
                                }
                                return GetWrapperForMAP(relInfo, options);
                            // BYROW and BYCOL share one builder, and the flag selects rows when
                            // true and columns when false.
                            case FunctionIndex.BYROW:
                                return GetWrapperForBYROWCOL(relInfo, options, true);
                            case FunctionIndex.BYCOL:
                                return GetWrapperForBYROWCOL(relInfo, options, false);
                            // Two-argument IF has no else branch, so a false condition gives the
                            // Boolean FALSE constant.
                            case FunctionIndex.IF:
                                // Array wrap mode, or a non-Value request at the array root, hands
                                // the whole IF to ToSingleForArrayMode.
                                if (RangeDataWrapperUtil.IsArrayWrapMode(options) || (relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.GetWrapMode(options) != RefMode.Value))
                                {
                                    return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _retMode));
                                }
                                wrapper1 = _arrParams[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                // A 1x1 condition picks a branch now. An error condition is kept
                                // as the result, and a value that ToBooleanValue cannot convert
                                // gives #VALUE!. TRUE gives argument 1 itself as the result node.
                                if (wrapper1.Single)
                                {
                                    IFormulaCalcNode node = wrapper1.GetValue(0, 0).GetSingleValue(relInfo);
                                    if (!node.IsErrorNode)
                                    {
                                        node = node.ToBooleanValue(relInfo);
                                        if (node == null)
                                        {
                                            node = FormulaNodeError.ValueInstance;
                                        }
                                        else if (((FormulaNodeBoolean)node).BooleanValue)
                                        {
                                            node = _arrParams[1];
                                        }
                                        else
                                        {
                                            node = FormulaNodeBoolean.FalseInstance;
                                        }
                                    }
                                    if (_cachedResult == null)
                                    {
                                        _cachedResult = new FormulaNodeValuesCache();
                                    }
                                    // The chosen node is cached as the calculated value. In shared
                                    // mode the node is also marked not shareable, and relInfo gets
                                    // its saved type back before the chosen node supplies the
                                    // wrapper.
                                    _cachedResult.CalculatedValue = node;
                                    if (relInfo.CacheForShare && _cachedResult.CachedWrapper != SharedWrapperCacheNone.Instance)
                                    {
                                        _cachedResult.CachedWrapper = SharedWrapperCacheNone.Instance;
                                        relInfo.RecoverShareableDimensionType(cachedDimensionType);
                                    }
                                    return node.GetRangeDataWrapper(relInfo, options);
                                }
                                // A multi-cell condition keeps its wrapper, and the value branch
                                // is fetched through GetIfValueWrapper. Both then go to
                                // BuildTwoWrapper after the switch.
                                wrapper2 = GetIfValueWrapper(1, relInfo, options);
                                break;
                            case FunctionIndex.LAMBDA:
                                return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _retMode));
                            // SUBTOTAL reads its function number as values and its range in Array
                            // mode.
                            case FunctionIndex.SUBTOTAL:
                                if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                {
                                    return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                }
                                wrapper1 = _arrParams[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                // While the range wrapper is built, IsDynamicArray is cleared and
                                // then set back to true. The flag therefore holds its original
                                // value again when this case ends.
                                if (relInfo.IsDynamicArray)
                                {
                                    relInfo.IsDynamicArray = false;
                                    wrapper2 = _arrParams[1].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                                    relInfo.IsDynamicArray = true;
                                }
                                else
                                {
                                    wrapper2 = _arrParams[1].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                                }
                                break;
                            case FunctionIndex.CHOOSE:
                                if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                {
                                    return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                }
                                // For CHOOSE, a 1x1 index lets the choice be read as a value or a
                                // reference. A multi-cell index forces Reference mode for the
                                // choice.
                                wrapper1 = _arrParams[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                wrapper2 = _arrParams[1].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, wrapper1.Single ? RefMode.ValueOrReference : RefMode.Reference));
                                return  BuildTwoWrapper(wrapper1, wrapper2, relInfo, options, cachedDimensionType);
                            case FunctionIndex.CHOOSEROWS:
                                if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                {
                                    return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                }
                                if (_cachedResult == null)
                                {
                                    _cachedResult = new FormulaNodeValuesCache();
                                }
                                // CHOOSEROWS is calculated whole with the row flag set to true,
                                // and the result is stored as the calculated value.
                                var arrNode = CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, true);
                                _cachedResult.CalculatedValue = arrNode;
                                return arrNode.GetRangeDataWrapper(relInfo, options);
                            case FunctionIndex.CHOOSECOLS:
                                if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                {
                                    return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                }
                                if (_cachedResult == null)
                                {
                                    _cachedResult = new FormulaNodeValuesCache();
                                }
                                // CHOOSECOLS is calculated whole with the row flag set to false.
                                var tmpArrNode = CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, false);
                                return tmpArrNode.GetRangeDataWrapper(relInfo, options);
                            case FunctionIndex.XMATCH:
                                if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                {
                                    return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                                }
                                if (_cachedResult == null)
                                {
                                    _cachedResult = new FormulaNodeValuesCache();
                                }
                                // XMATCH is calculated whole, and its wrapper is forced to Array
                                // mode whatever mode the result node gave it.
                                var seedWrapper = Calculate(relInfo).GetRangeDataWrapper(relInfo, options);
                                seedWrapper.RefMode = RefMode.Array;
                                return seedWrapper;
                            default:
                                if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                {
                                    return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _retMode));
                                }
                                // Generic two-argument functions declared to return arrays are
                                // calculated whole. TREND and GROWTH share CalcTrendGrowth, and
                                // the third argument is true for GROWTH.
                                if (_value.ParamProperties.ReturnRefMode == RefMode.Array)
                                {
                                    switch (_value.Index)
                                    {
                                        case FunctionIndex.TREND:
                                            {
                                                if (_cachedResult == null)
                                                {
                                                    _cachedResult = new FormulaNodeValuesCache();
                                                }
                                                // The last flag is false only when this call is the
                                                // array root of a single-cell formula area; in every
                                                // other context it is true.
                                                var fmlNode = CalcFuncWithMatrix.CalcTrendGrowth(_arrParams, relInfo, false, !relInfo.IsArrayRootWrapper || !relInfo.RangeFormulaArea.IsSingle);
                                                _cachedResult.CalculatedValue = fmlNode;
                                                return fmlNode.GetRangeDataWrapper(relInfo, options);
                                            }
                                        case FunctionIndex.GROWTH:
                                            {
                                                if (_cachedResult == null)
                                                {
                                                    _cachedResult = new FormulaNodeValuesCache();
                                                }
                                                var fmlNode = CalcFuncWithMatrix.CalcTrendGrowth(_arrParams, relInfo, true, !relInfo.IsArrayRootWrapper || !relInfo.RangeFormulaArea.IsSingle);
                                                _cachedResult.CalculatedValue = fmlNode;
                                                return fmlNode.GetRangeDataWrapper(relInfo, options);
                                            }
                                        default:
                                            {
                                                if (_cachedResult == null)
                                                {
                                                    _cachedResult = new FormulaNodeValuesCache();
                                                }
                                                return Calculate(relInfo).GetRangeDataWrapper(relInfo, options);
                                            }
                                    }
                                }
                                // All other two-argument functions fetch both argument wrappers
                                // through GetParamWrapper and combine them in BuildTwoWrapper
                                // after the switch.
                                wrapper1 = GetParamWrapper(0, relInfo, options);
                                wrapper2 = GetParamWrapper(1, relInfo, options);
                                break;
                        }
                        return BuildTwoWrapper(wrapper1, wrapper2, relInfo, options, cachedDimensionType);
                    }
                default:
                    {
                        // Calls with three or more arguments. The functions in this first switch
                        // return before the dimension type is saved or reset, so they never need
                        // to restore it.
                        switch (_value.Index)
                        {
                            case FunctionIndex.TREND:
                                {
                                    if (_cachedResult == null)
                                    {
                                        _cachedResult = new FormulaNodeValuesCache();
                                    }
                                    var trendNode = CalcFuncWithMatrix.CalcTrendGrowth(_arrParams, relInfo, false, !relInfo.IsArrayRootWrapper || !relInfo.RangeFormulaArea.IsSingle);
                                    _cachedResult.CalculatedValue = trendNode;
                                    return trendNode.GetRangeDataWrapper(relInfo, options);
                                }
                            case FunctionIndex.GROWTH:
                                {
                                    if (_cachedResult == null)
                                    {
                                        _cachedResult = new FormulaNodeValuesCache();
                                    }
                                    var growthNode = CalcFuncWithMatrix.CalcTrendGrowth(_arrParams, relInfo, true, !relInfo.IsArrayRootWrapper || !relInfo.RangeFormulaArea.IsSingle);
                                    _cachedResult.CalculatedValue = growthNode;
                                    return growthNode.GetRangeDataWrapper(relInfo, options);
                                }
                            // MAKEARRAY gets its wrapper from GetWrapperForMAKEARRAY, with no
                            // wrap-mode check here.
                            case FunctionIndex.MAKEARRAY:
                                return GetWrapperForMAKEARRAY(relInfo, options);
                            case FunctionIndex.CHOOSEROWS:
                                {
                                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                    {
                                        return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                    }
                                    if (_cachedResult == null)
                                    {
                                        _cachedResult = new FormulaNodeValuesCache();
                                    }
                                    var rowsNode = CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, true);
                                    _cachedResult.CalculatedValue = rowsNode;
                                    return rowsNode.GetRangeDataWrapper(relInfo, options);
                                }
                            case FunctionIndex.CHOOSECOLS:
                                {
                                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                    {
                                        return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                    }
                                    if (_cachedResult == null)
                                    {
                                        _cachedResult = new FormulaNodeValuesCache();
                                    }
                                    var colsNode = CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, false);
                                    _cachedResult.CalculatedValue = colsNode;
                                    return colsNode.GetRangeDataWrapper(relInfo, options);
                                }
                            // XLOOKUP and XMATCH are calculated whole, and the returned wrapper is
                            // set to Array mode. In array wrap mode they hand off with Array as
                            // the mode.
                            case FunctionIndex.XLOOKUP:
                            case FunctionIndex.XMATCH:
                                {
                                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                    {
                                        return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                                    }
                                    if (_cachedResult == null)
                                    {
                                        _cachedResult = new FormulaNodeValuesCache();
                                    }
                                    var lookupWrapper = Calculate(relInfo).GetRangeDataWrapper(relInfo, options);
                                    lookupWrapper.RefMode = RefMode.Array;
                                    return lookupWrapper;
                                }
                        }
                        // From here on, the dimension type is saved and reset when a shared cache
                        // is active. Each path that builds a wrapper must restore it after
                        // caching.
                        ShareableDimensionType cachedDimensionType = relInfo.SharedWrapperCacheType;
                        if (relInfo.CacheForShare && _cachedResult.CachedWrapper != SharedWrapperCacheNone.Instance)
                        {
                            relInfo.ResetShareableDimensionType();
                        }
                        CombinedWrapperBuilderFunction builder;
                        switch (_value.Index)
                        {
                            case FunctionIndex.IF:
                                if (RangeDataWrapperUtil.IsArrayWrapMode(options) || (relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.GetWrapMode(options) != RefMode.Value))
                                {
                                    return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _retMode));
                                }
                                var wrapper = _arrParams[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                // A 1x1 condition selects argument 1 or argument 2 directly.
                                // Errors pass through, and an unconvertible condition gives
                                // #VALUE!. The choice is cached and, in shared mode, the node is
                                // marked not shareable.
                                if (wrapper.Single)
                                {
                                    IFormulaCalcNode node = wrapper.GetValue(0, 0).GetSingleValue(relInfo);
                                    if (!node.IsErrorNode)
                                    {
                                        node = node.ToBooleanValue(relInfo);
                                        if (node == null)
                                        {
                                            node = FormulaNodeError.ValueInstance;
                                        }
                                        else if (((FormulaNodeBoolean)node).BooleanValue)
                                        {
                                            node = _arrParams[1];
                                        }
                                        else
                                        {
                                            node = _arrParams[2];
                                        }
                                    }
                                    if (_cachedResult == null)
                                    {
                                        _cachedResult = new FormulaNodeValuesCache();
                                    }
                                    _cachedResult.CalculatedValue = node;
                                    if (relInfo.CacheForShare && _cachedResult.CachedWrapper != SharedWrapperCacheNone.Instance)
                                    {
                                        _cachedResult.CachedWrapper = SharedWrapperCacheNone.Instance;
                                        relInfo.RecoverShareableDimensionType(cachedDimensionType);
                                    }
                                    return node.GetRangeDataWrapper(relInfo, options);
                                }
                                else
                                {
                                    // A multi-cell condition feeds all three wrappers into the
                                    // builder. When BuildWrapper returns null, BuildSingleWrapper
                                    // produces the result instead.
                                    var ifBuilder = new CombinedWrapperBuilderFunction(this, relInfo);
                                    ifBuilder.SetWrapper(0, wrapper);
                                    ifBuilder.SetWrapper(1, GetIfValueWrapper(1, relInfo, options));
                                    ifBuilder.SetWrapper(2, GetIfValueWrapper(2, relInfo, options));
                                    wrapper = ifBuilder.BuildWrapper();
                                    if (wrapper == null)
                                    {
                                        wrapper = BuildSingleWrapper(ifBuilder, relInfo, options);
                                    }
                                    // The cache step comes before any array packing, so the cache
                                    // holds the unpacked wrapper, and the saved dimension type is
                                    // restored right after.
                                    if (relInfo.CacheForShare && _cachedResult.CachedWrapper != SharedWrapperCacheNone.Instance)
                                    {
                                        wrapper = _cachedResult.BuildWrapperCache(wrapper, relInfo);
                                        relInfo.RecoverShareableDimensionType(cachedDimensionType);
                                    }
                                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                    {
                                        return new RangeDataWrapperSingle(FormulaCalcNodeArrayWrapper.ToCalcNode(wrapper), _retMode, FormulaNodeType.Function, false);
                                    }
                                    return wrapper;
                                }
                            case FunctionIndex.HLOOKUP:
                                if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                {
                                    return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                }
                                // HLOOKUP reads the lookup value as values and the table in Array
                                // mode. The table is passed as a single parameter: its lone value
                                // when it is 1x1, otherwise an array node wrapping it.
                                var hlookupBuilder = new CombinedWrapperBuilderFunction(this, relInfo);
                                hlookupBuilder.SetWrapper(0, _arrParams[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)));
                                var hlookupArrWrapper = _arrParams[1].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                                if (hlookupArrWrapper.Single)
                                {
                                    hlookupBuilder.SetSingleParam(1, hlookupArrWrapper.GetValue(0, 0));
                                    hlookupArrWrapper.IsIdle = true;
                                }
                                else
                                {
                                    hlookupBuilder.SetSingleParam(1, new FormulaCalcNodeArrayWrapper(hlookupArrWrapper));
                                }
                                IRangeDataWrapperFormulaNode hlookupValWrapper = _arrParams[2].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                // A multi-cell row index spread across one row is cut down to its
                                // first element, and one spread over several rows and columns
                                // becomes #REF!. A single column of indexes is kept, so {1;2;3}
                                // gives three lookups while {1,2,3} uses only 1.
                                if(!hlookupValWrapper.Single)
                                {
                                    if(hlookupValWrapper.SingleRow)
                                    {
                                        hlookupValWrapper = new RangeDataWrapperSingle(
                                            hlookupValWrapper.GetValue(0, 0),
                                            RefMode.Value,
                                            type: FormulaNodeType.Function,
                                            isContinuousSame: false);
                                    }else if (!hlookupValWrapper.SingleColumn)
                                    {
                                        hlookupValWrapper = new RangeDataWrapperSingle(FormulaNodeError.RefInstance, RefMode.Value, FormulaNodeType.Function, false);
                                    }
                                }
                                hlookupBuilder.SetWrapper(2, hlookupValWrapper);
                                // The optional range-lookup argument is added only when present.
                                if (_arrParams.Length > 3)
                                {
                                    hlookupBuilder.SetWrapper(3, _arrParams[3].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)));
                                }
                                builder = hlookupBuilder;
                                break;
                            case FunctionIndex.VLOOKUP:
                                if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                {
                                    return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                }
                                // VLOOKUP mirrors HLOOKUP. Here a column of column indexes is cut
                                // to its first element and a row of indexes is kept, so {1,2,3}
                                // gives three lookups while {1;2;3} uses only 1.
                                var vlookupBuilder = new CombinedWrapperBuilderFunction(this, relInfo);
                                vlookupBuilder.SetWrapper(0, _arrParams[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)));

                                var vlookupArrWrapper = _arrParams[1].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                                if (vlookupArrWrapper.Single)
                                {
                                    vlookupBuilder.SetSingleParam(1, vlookupArrWrapper.GetValue(0, 0));
                                    vlookupArrWrapper.IsIdle = true;
                                }
                                else
                                {
                                    vlookupBuilder.SetSingleParam(1, new FormulaCalcNodeArrayWrapper(vlookupArrWrapper));
                                }
                                IRangeDataWrapperFormulaNode valWrapper = _arrParams[2].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                if(!valWrapper.Single)
                                {
                                    if(valWrapper.SingleColumn)
                                    {
                                        valWrapper = new RangeDataWrapperSingle(
                                           valWrapper.GetValue(0, 0),
                                           RefMode.Value,
                                           type: FormulaNodeType.Function,
                                           isContinuousSame: false);
                                    }
                                    else if(!valWrapper.SingleRow)
                                    {
                                        valWrapper = new RangeDataWrapperSingle(FormulaNodeError.RefInstance, RefMode.Value, FormulaNodeType.Function, false);
                                    }
                                }
                                vlookupBuilder.SetWrapper(2, valWrapper);
                                if (_arrParams.Length > 3)
                                {
                                    vlookupBuilder.SetWrapper(3, _arrParams[3].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)));
                                }
                                builder = vlookupBuilder;
                                break;
                            // Outside legacy array formulas, OFFSET is calculated once. The
                            // shared-cache state is then updated from what
                            // GetShareableDimensionType reports.
                            case FunctionIndex.OFFSET:
                                if (!relInfo.IsArrayFormula)
                                {
                                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                    {
                                        return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Reference));
                                    }
                                    if (_cachedResult == null)
                                    {
                                        _cachedResult = new FormulaNodeValuesCache();
                                    }
                                    var wrapperNormal = Calculate(relInfo).GetRangeDataWrapper(relInfo, options);
                                    if (relInfo.CacheForShare)
                                    {
                                        // An earlier not-shareable marker sets relInfo's type to
                                        // None. On the first visit, the type is narrowed with
                                        // GetShareableDimensionType. If nothing remains, the node
                                        // is marked not shareable; otherwise the saved type is
                                        // restored.
                                        if (_cachedResult.CachedWrapper == SharedWrapperCacheNone.Instance)
                                        {
                                            relInfo.SharedWrapperCacheType = ShareableDimensionType.None;
                                        }
                                        else if(_cachedResult.CachedWrapper == null)
                                        {                       
                                            relInfo.SharedWrapperCacheType &= GetShareableDimensionType(relInfo, true);
                                            if(relInfo.SharedWrapperCacheType == ShareableDimensionType.None)
                                            {
                                                _cachedResult.CachedWrapper = SharedWrapperCacheNone.Instance;
                                            }
                                            else
                                            {
                                                relInfo.RecoverShareableDimensionType(cachedDimensionType);
                                            }
                                        }
                                        else
                                        {
                                            relInfo.RecoverShareableDimensionType(cachedDimensionType);
                                        }
                                    }
                                    return wrapperNormal;
                                }
                                else
                                {                                  
                                    // In array formulas, the first OFFSET argument goes in as the
                                    // node itself, not as a wrapper. The other arguments are read
                                    // as value wrappers.
                                    var aryBuilder = new CombinedWrapperBuilderFunction(this, relInfo);
                                    aryBuilder.SetSingleParam(0, _arrParams[0]);
                                    for (int i = 1; i < _arrParams.Length; i++)
                                    {
                                        aryBuilder.SetWrapper(i, _arrParams[i].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)));
                                    }
                                    IRangeDataWrapperFormulaNode offsetWrapper = aryBuilder.BuildWrapper();
                                    if (offsetWrapper == null)
                                    {
                                        offsetWrapper = BuildSingleWrapper(aryBuilder, relInfo, options);
                                    }
                                    else
                                    {
                                        // A multi-cell OFFSET result in a multi-cell area,
                                        // requested as values, becomes a #VALUE! block with the
                                        // result's row and column counts.
                                        if (!relInfo.RangeFormulaArea.IsSingle && RangeDataWrapperUtil.GetWrapMode(options) == RefMode.Value)
                                        {
                                            offsetWrapper.IsIdle = true;
                                            return new RangeDataWrapperEmpty(FormulaNodeError.ValueInstance, RefMode.Value, FormulaNodeType.Function, offsetWrapper.RowCount, offsetWrapper.ColumnCount);
                                        }
                                        if (relInfo.IsDynamicArray && RangeDataWrapperUtil.IsArrayWrapMode(options))
                                        {
                                            return new RangeDataWrapperSingle(FormulaCalcNodeArrayWrapper.ToCalcNode(offsetWrapper), RefMode.Reference, FormulaNodeType.Function, false);
                                        }
                                    }
                                    if (relInfo.CacheForShare && _cachedResult.CachedWrapper != SharedWrapperCacheNone.Instance)
                                    {
                                        offsetWrapper = _cachedResult.BuildWrapperCache(offsetWrapper, relInfo);
                                        relInfo.RecoverShareableDimensionType(cachedDimensionType);
                                    }
                                    return offsetWrapper;
                                }
                            case FunctionIndex.CHOOSE:
                                if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                {
                                    return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                }
                                var chooseBuilder = new CombinedWrapperBuilderFunction(this, relInfo);
                                // A 1x1 CHOOSE index is passed as a single parameter, and the
                                // choices are read in Array mode. A multi-cell index is passed as
                                // a wrapper, and the choices are read as values for combining per
                                // element.
                                var chooseFormulaWrapper = _arrParams[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                if(chooseFormulaWrapper.Single)
                                {
                                    chooseBuilder.SetSingleParam(0, chooseFormulaWrapper.GetValue(0, 0));
                                    for (int i = 1; i < _arrParams.Length; i++)
                                    {
                                        chooseBuilder.SetWrapper(i, _arrParams[i].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array)));
                                    }
                                }
                                else
                                {
                                    chooseBuilder.SetWrapper(0, chooseFormulaWrapper);
                                    for (int i = 1; i < _arrParams.Length; i++)
                                    {
                                        chooseBuilder.SetWrapper(i, _arrParams[i].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)));
                                    }
                                }
                                builder = chooseBuilder;
                                break;
                            case FunctionIndex.MAP:
                                if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                {
                                    return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _retMode));
                                }
                                return GetWrapperForMAP(relInfo, options);
                            case FunctionIndex.LET:
                                if(_cachedResult == null)
                                {
                                    _cachedResult = new FormulaNodeValuesCache();
                                }
                                // LET is calculated whole, and its result is always asked for in
                                // Value mode.
                                return Calculate(relInfo).GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                            case FunctionIndex.SCAN:
                                // SCAN takes its lambda from the last argument. When no lambda is
                                // found, or GetInitValueOfScan returns null, the call gives
                                // #VALUE! and that error is cached as the calculated value.
                                var lambdaNode = GetLambdaFunction(_arrParams[_arrParams.Length - 1], _arrParams.Length, relInfo);
                                if (lambdaNode == null)
                                {
                                    if (_cachedResult == null)
                                    {
                                        _cachedResult = new FormulaNodeValuesCache();
                                    }
                                    _cachedResult.CalculatedValue = FormulaNodeError.ValueInstance;
                                    return new RangeDataWrapperSingle(FormulaNodeError.ValueInstance, RefMode.Value, FormulaNodeType.Function, false);
                                }
                                var initScanNode = GetInitValueOfScan(relInfo);
                                if (initScanNode == null)
                                {
                                    if (_cachedResult == null)
                                    {
                                        _cachedResult = new FormulaNodeValuesCache();
                                    }
                                    _cachedResult.CalculatedValue = FormulaNodeError.ValueInstance;
                                    return new RangeDataWrapperSingle(FormulaNodeError.ValueInstance, RefMode.Value, FormulaNodeType.Function, false);
                                }
                                // RangeDataWrapperScan receives the initial value as a single
                                // value, the array node, the lambda's body, and the name
                                // properties of the lambda's two parameter names.
                                return RangeDataWrapperScan.BuildWrapper(relInfo,
                                    _arrParams[0].GetSingleValue(relInfo),
                                    _arrParams[1],
                                    lambdaNode._arrParams[2],
                                    ((FormulaCalcNodeName)lambdaNode._arrParams[0]).NameProps,
                                    ((FormulaCalcNodeName)lambdaNode._arrParams[1]).NameProps);
                            case FunctionIndex.LAMBDA:
                                return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _retMode));
                            case FunctionIndex.SUBTOTAL:
                                if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                                {
                                    return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                                }
                                // SUBTOTAL with several ranges reads every range in Array mode.
                                // IsDynamicArray is cleared around the whole loop and set back
                                // afterwards.
                                var stBuilder = new CombinedWrapperBuilderFunction(this, relInfo);
                                stBuilder.SetWrapper(0, _arrParams[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)));
                                if (relInfo.IsDynamicArray)
                                {
                                    relInfo.IsDynamicArray = false;
                                    for (int i = 1; i < _arrParams.Length; i++)
                                    {
                                        stBuilder.SetWrapper(i, _arrParams[i].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array)));
                                    }
                                    relInfo.IsDynamicArray = true;
                                }
                                else
                                {
                                    for (int i = 1; i < _arrParams.Length; i++)
                                    {
                                        stBuilder.SetWrapper(i, _arrParams[i].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array)));
                                    }
                                }
                                builder = stBuilder;
                                break;
                            // Every other function requests each argument through GetParamWrapper
                            // and combines them in the shared builder.
                            default:
                                builder = new CombinedWrapperBuilderFunction(this, relInfo);
                                for (int i = 0; i < _arrParams.Length; i++)
                                {
                                    builder.SetWrapper(i, GetParamWrapper(i, relInfo, options));
                                }
                                break;
                        }
                        // BuildWrapper may return null, in which case BuildSingleWrapper supplies
                        // the result. The wrapper is cached before the saved dimension type is
                        // restored, and array packing happens last.
                        var wrapper1 = builder.BuildWrapper();
                        if (wrapper1 == null)
                        {
                            wrapper1 = BuildSingleWrapper(builder, relInfo, options);
                        }
                        if (relInfo.CacheForShare && _cachedResult.CachedWrapper != SharedWrapperCacheNone.Instance)
                        {
                            wrapper1 = _cachedResult.BuildWrapperCache(wrapper1, relInfo);
                            relInfo.RecoverShareableDimensionType(cachedDimensionType);
                        }
                        if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                        {
                            return new RangeDataWrapperSingle(FormulaCalcNodeArrayWrapper.ToCalcNode(wrapper1), _retMode, FormulaNodeType.Function, false);
                        }
                        return wrapper1;
                    }
            }
        }
        #endregion
    }
}
