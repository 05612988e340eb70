/*
 * Works out the shape of a function call's result in a formula tree and reads single items or rows
 * from it, so a function node can be treated as an array. GetDimension returns a packed
 * row-and-column size, GetItem one cell and GetRow one row. Each of the three first defers to a
 * stored calculated value or to the CustomCalcForWrapper node, then branches on the function
 * index, then falls back to a generic path. The wrap mode inside options is rewritten with
 * UpdateWrapMode before it reaches each argument. Several branches evaluate the function early and
 * keep the result in _cachedResult, which later calls on the node reuse.
 */
using System;
using System.Linq;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    ///  function
    /// </summary>
    internal partial class FormulaCalcNodeFunction : FormulaCalcNodeAbstract
    {
        /// <summary>
        /// Returns the size of the function's result as a packed value built by BuildDimension, or
        /// DIMENSION_SINGLE when the result is one value. Arguments are sized in the wrap mode the
        /// function expects, and their sizes are merged with CombineDimension.
        /// </summary>
        public override long GetDimension(FormulaCalcRelInfo relInfo, int options)
        {
            // A result already stored in _cachedResult decides the shape. GetItem and GetRow check
            // the same cache first, so the size reported here stays in step with the values read
            // back later.
            if (_cachedResult != null && _cachedResult.CalculatedValue != null)
            {
                return _cachedResult.CalculatedValue.GetDimension (relInfo, options);
            }

            // When CustomCalcForWrapper supplies a node, that node stands in for this function in
            // all sizing.
            IFormulaCalcNode node = CustomCalcForWrapper (relInfo);
            if (node != null)
            {
                return node.GetDimension(relInfo, options);
            }

            // With no arguments there is nothing to merge, so the result is one value; this guard
            // also keeps the indexing into _arrParams below from failing.
            if (_arrParams == null || _arrParams.Length < 1)
            {
                return DIMENSION_SINGLE;
            }

            // Every listed case returns from inside the switch; only function indexes without a
            // case reach the generic merge of argument sizes after it.
            switch (_value.Index)
            {
                case FunctionIndex.SINGLE:
                case FunctionIndex.LAMBDA:
                    return DIMENSION_SINGLE;

                // TRANSPOSE swaps the two halves of its argument's size: an argument with 2 rows
                // and 5 columns gives BuildDimension(5, 2).
                case FunctionIndex.TRANSPOSE:
                    {
                        if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                        {
                            return DIMENSION_SINGLE;
                        }
                        long value = _arrParams[0].GetDimension(relInfo, options);
                        return BuildDimension(GetDimensionWidth(value), GetDimensionHeight(value));
                    }

                // INDIRECT in array wrap mode is one value unless relInfo marks an array formula
                // that is not a dynamic array; only that case goes on to size the arguments.
                case FunctionIndex.INDIRECT:
                    {
                        if ((!relInfo.IsArrayFormula || relInfo.IsDynamicArray) && RangeDataWrapperUtil.IsArrayWrapMode(options))
                        {
                            return DIMENSION_SINGLE;
                        }
                        // The text argument, and the optional second argument, are sized as
                        // values; when their merged size is not single, that merged size is
                        // returned as the result's size.
                        long tempDimension = _arrParams[0].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                        if (_arrParams.Length > 1)
                        {
                            tempDimension = CombineDimension(tempDimension, _arrParams[1].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)));
                        }
                        // With scalar arguments the size depends on the range the text names, so
                        // the reference is resolved now with CalcINDIRECT and kept in the cache,
                        // and the resolved node reports the dimension.
                        if (tempDimension == DIMENSION_SINGLE)
                        {
                            if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                            {
                                return DIMENSION_SINGLE;
                            }
                            node = CalcFuncWithDefaultParams.CalcINDIRECT(_arrParams, relInfo, _retMode);
                            if (_cachedResult == null)
                            {
                                _cachedResult = new FormulaNodeValuesCache();
                            }

                            _cachedResult.CalculatedValue = node;
                            return node.GetDimension(relInfo, options);
                        }
                        else
                        {
                            return tempDimension;
                        }
                    }

                // SUBTOTAL sizes its first argument as a value and every later argument in array
                // mode, walking from the last argument down to index 1.
                case FunctionIndex.SUBTOTAL:
                    {
                        if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                        {
                            return DIMENSION_SINGLE;
                        }
                        long tempDimension = _arrParams[0].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                        // IsDynamicArray is cleared while the later arguments are sized and set
                        // back to true afterwards, so those arguments are sized as if outside a
                        // dynamic array; the flag is only touched when it was already true.
                        if (relInfo.IsDynamicArray)
                        {
                            relInfo.IsDynamicArray = false;
                            for (int i = _arrParams.Length - 1; i > 0; i--)
                            {
                                tempDimension = CombineDimension(tempDimension, _arrParams[i].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode (options, RefMode.Array)));
                            }
                            relInfo.IsDynamicArray = true;
                        }
                        else
                        {
                            for (int i = _arrParams.Length - 1; i > 0; i--)
                            {
                                tempDimension = CombineDimension(tempDimension, _arrParams[i].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode (options, RefMode.Array)));
                            }
                        }

                        return tempDimension;
                    }

                // SCAN has a shape only when the last argument resolves to a lambda, an initial
                // value is found and the first argument is one value; the result then takes the
                // shape of the second argument, so a 4x1 range gives a 4x1 result.
                case FunctionIndex.SCAN:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options) || GetLambdaFunction (_arrParams[_arrParams.Length - 1], _arrParams.Length, relInfo) == null || GetInitValueOfScan(relInfo) == null)
                    {
                        return DIMENSION_SINGLE;
                    }
                    else
                    {
                        if (_arrParams [0].IsSingle (relInfo, options))
                        {
                            return _arrParams [1].GetDimension (relInfo, options);
                        }
                        else
                        {
                            return DIMENSION_SINGLE;
                        }
                    }
                // MAP, BYROW and BYCOL build the wrapper that computes their results and report
                // its row and column counts, or one value when the wrapper is single.
                case FunctionIndex.MAP:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        return DIMENSION_SINGLE;
                    }
                    else
                    {
                        var wrapper = GetWrapperForMAP (relInfo, options);
                        if (wrapper.Single)
                        {
                            return DIMENSION_SINGLE;
                        }
                        else
                        {
                            return BuildDimension (wrapper.RowCount, wrapper.ColumnCount);
                        }

                    }

                    
                // BYROW passes true to GetWrapperForBYROWCOL; BYCOL below passes false.
                case FunctionIndex.BYROW:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        return DIMENSION_SINGLE;
                    }
                    else
                    {
                        var wrapper = GetWrapperForBYROWCOL(relInfo, options, true);
                        if (wrapper.Single)
                        {
                            return DIMENSION_SINGLE;
                        }
                        else
                        {
                            return BuildDimension (wrapper.RowCount, wrapper.ColumnCount);
                        }

                    }

                case FunctionIndex.BYCOL:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        return DIMENSION_SINGLE;
                    }
                    else
                    {
                        var wrapper = GetWrapperForBYROWCOL(relInfo, options, false);
                        if (wrapper.Single)
                        {
                            return DIMENSION_SINGLE;
                        }
                        else
                        {
                            return BuildDimension (wrapper.RowCount, wrapper.ColumnCount);
                        }
                    }

                // MAKEARRAY first merges the sizes of its row-count and column-count arguments; if
                // either is itself an array, that merged size is returned as is.
                case FunctionIndex.MAKEARRAY:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        return DIMENSION_SINGLE;
                    }
                    else
                    {
                         long tempW = CombineDimension (_arrParams[0].GetDimension (relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)), _arrParams[1].GetDimension (relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)));
                         if (tempW != DIMENSION_SINGLE)
                         {
                             return tempW;
                         }
                         else
                         {
                             FormulaCalcNodeDouble tempD = _arrParams[0].ToDoubleValue (relInfo, FormulaValueAcceptedType.SBN);
                             long HHHH = 1;
                             if (tempD != null)
                             {
                                 HHHH = tempD.IntValue;
                                 if (HHHH > 0)
                                 {
                                     tempD = _arrParams[1].ToDoubleValue (relInfo, FormulaValueAcceptedType.SBN);
                                     if (tempD != null)
                                     {
                                         int WWWW = tempD.IntValue;
                                         if (WWWW > 0)
                                         {
                                             return BuildDimension ((int)HHHH, WWWW);
                                         }
                                     }
                                 }
                             }
                             return DIMENSION_SINGLE;
                         }

                    }

                // HLOOKUP sizes the lookup value (argument 0) and the row index (argument 2) as
                // values. When their sizes differ, the larger row part of the two is kept with the
                // lookup value's column part, so a 3x1 lookup value and a 5x2 index give 5 rows
                // and 1 column.
                case FunctionIndex.HLOOKUP:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        return DIMENSION_SINGLE;
                    }
                    else
                    {
                        long tempDate = _arrParams[0].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                        long tmpDate2 = _arrParams[2].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                        if (tempDate != tmpDate2)
                        {
                            tempDate = System.Math.Max(tempDate & DIMENSION_MASK_ROW, tmpDate2 & DIMENSION_MASK_ROW) | (tempDate & DIMENSION_MASK_COL);
                        }
                        // The table argument is then sized in array mode and merged in, followed
                        // by every argument from index 3 on in value mode.
                        tempDate = CombineDimension(tempDate, _arrParams[1].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array)));
                        if (_arrParams.Length > 3)
                        {
                            for (int i = 3; i < _arrParams.Length; i++)
                            {
                                tempDate = CombineDimension(tempDate, _arrParams[i].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode (options, RefMode.Value)));
                            }
                        }

                        return tempDate;
                    }

                // VLOOKUP mirrors HLOOKUP with the roles swapped: the lookup value's row part is
                // kept, and the larger column part of the lookup value and the column index is
                // taken.
                case FunctionIndex.VLOOKUP:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        return DIMENSION_SINGLE;
                    }
                    else
                    {
                        long tempDate = _arrParams[0].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                        long tmpDate2 = _arrParams[2].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                        if (tempDate != tmpDate2)
                        {
                            tempDate = tempDate & DIMENSION_MASK_ROW | System.Math.Max(tempDate & DIMENSION_MASK_COL, tmpDate2 & DIMENSION_MASK_COL);
                        }
                        tempDate = CombineDimension(tempDate, _arrParams[1].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array)));
                        if (_arrParams.Length > 3)
                        {
                            for (int i = 3; i < _arrParams.Length; i++)
                            {
                                tempDate = CombineDimension(tempDate, _arrParams[i].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode (options, RefMode.Value)));
                            }
                        }

                        return tempDate;
                    }

                // XLOOKUP takes the size of its lookup value alone; the other arguments do not
                // widen the result here.
                case FunctionIndex.XLOOKUP:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        return DIMENSION_SINGLE;
                    }
                    else
                    {
                        return _arrParams[0].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                    }

                // This index is evaluated at once through CalcFILTER and the result is cached, so
                // the size comes from the evaluated node rather than from the arguments.
                case FunctionIndex.SPECIAL_BASE_XLWS:
                    if (RangeDataWrapperUtil.IsArrayWrapMode (options))
                    {
                        return DIMENSION_SINGLE;
                    }
                    else
                    {
                        node = CalcFuncWithMatrix.CalcFILTER(_arrParams, relInfo);
                        if (_cachedResult == null)
                        {
                            _cachedResult = new FormulaNodeValuesCache();
                        }

                        _cachedResult.CalculatedValue = node;
                        return node.GetDimension(relInfo, options);
                    }
                // CHOOSEROWS with exactly two arguments over a single-column source is one value.
                // Otherwise the chosen array is built by CalcCHOOSEARRAY (true here, false for
                // CHOOSECOLS below), cached, and asked for its size.
                case FunctionIndex.CHOOSEROWS:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options) || (_arrParams.Length == 2 && _arrParams[0].IsSingleColumn(relInfo, options)))
                    {
                        return DIMENSION_SINGLE;
                    }
                    else
                    {
                        node = CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, true);
                        if (_cachedResult == null)
                        {
                            _cachedResult = new FormulaNodeValuesCache();
                        }

                        _cachedResult.CalculatedValue = node;
                        return node.GetDimension(relInfo, options);
                    }
                case FunctionIndex.CHOOSECOLS:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options) || (_arrParams.Length == 2 && _arrParams[0].IsSingleRow(relInfo, options)))
                    {
                        return DIMENSION_SINGLE;
                    }
                    else
                    {
                        node = CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, false);
                        if (_cachedResult == null)
                        {
                            _cachedResult = new FormulaNodeValuesCache();
                        }

                        _cachedResult.CalculatedValue = node;
                        return node.GetDimension(relInfo, options);
                    }
                // IF is one value in array wrap mode, and also when relInfo marks an array root
                // wrapper and the requested mode is not Value.
                case FunctionIndex.IF:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options) || (relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.GetWrapMode(options) != RefMode.Value))
                    {
                        return DIMENSION_SINGLE;
                    }
                    else
                    {
                        // An array condition makes IF return an array sized to the merge of the
                        // condition and both branches, each sized as a value.
                        long tempDate = _arrParams[0].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                        if (tempDate != DIMENSION_SINGLE)
                        {
                            tempDate = CombineDimension(tempDate, _arrParams[1].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)));
                            if (_arrParams.Length > 2)
                            {
                                tempDate = CombineDimension(tempDate, _arrParams[2].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)));
                            }
                            return tempDate;
                        }
                        else
                        {
                            // A scalar condition is evaluated now. An error condition becomes the
                            // result itself, and a condition that cannot become a boolean gives
                            // #VALUE!. Otherwise the chosen branch node, or FALSE when there is no
                            // else branch, is cached, so shape and values both come from that
                            // node.
                            node = _arrParams[0].GetSingleValue(relInfo);
                            if (!node.IsErrorNode)
                            {
                                node = node.ToBooleanValue(relInfo);
                                if (node == null)
                                {
                                    node = FormulaNodeError.ValueInstance;
                                }
                                else
                                {
                                    node = ((FormulaNodeBoolean)node).BooleanValue ? _arrParams[1] : (_arrParams.Length > 2 ? _arrParams[2] : FormulaNodeBoolean.FalseInstance);
                                }
                            }

                            if (_cachedResult == null)
                            {
                                _cachedResult = new FormulaNodeValuesCache();
                            }

                            _cachedResult.CalculatedValue = node;
                            return node.GetDimension(relInfo, options);
                        }
                    }
            }


            // Generic path: argument 0 counts only when its wrap mode is not Array, and every
            // other argument's size is merged using that argument's own wrap mode from the
            // function's parameter properties.
            RefMode mode = _value.ParamProperties.GetParamWrapperMode(0);
            long dimension = (mode == RefMode.Array) ? DIMENSION_SINGLE : _arrParams[0].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, mode));
            for (int i = 1; i < _arrParams.Length; i++)
            {
                dimension = CombineDimension(dimension, _arrParams[i].GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _value.ParamProperties.GetParamWrapperMode(i))));
            }
            // When all arguments are one value, a function whose return mode is not Value is
            // calculated here and its result's dimension reported; a value-returning function with
            // scalar arguments stays one value.
            if (dimension != DIMENSION_SINGLE)
            {
                return dimension;
            }
            else if (_value.ParamProperties.ReturnRefMode != RefMode.Value)
            {
                // Any existing cache object is swapped for an empty one before Calculate runs.
                if (_cachedResult != null)
                {
                    _cachedResult = new FormulaNodeValuesCache();
                }
                IFormulaCalcNode returnNode = Calculate(relInfo);
                return returnNode.GetDimension(relInfo, options);
            }
            else
            {
                return DIMENSION_SINGLE;
            }
        }

        /// <summary>
        /// Reads one item of the function's result. On entry rangeInfo[0] and rangeInfo[1] hold the
        /// wanted row and column; in most branches they hold the row and column counts of the
        /// source on return, with 1 and 1 for a single value.
        /// </summary>
        public override IFormulaCalcNode GetItem(int[] rangeInfo, FormulaCalcRelInfo relInfo, int options)
        {
            // Same order as GetDimension: a cached value, then the CustomCalcForWrapper node,
            // answers before the function itself.
            if (_cachedResult != null && _cachedResult.CalculatedValue != null)
            {
                return _cachedResult.CalculatedValue.GetItem (rangeInfo, relInfo, options);
            }

            IFormulaCalcNode node = CustomCalcForWrapper (relInfo);
            if (node != null)
            {
                return node.GetItem(rangeInfo, relInfo, options);
            }

            // A call without arguments reports itself as a 1x1 result and is its own item.
            if (_arrParams == null || _arrParams.Length < 1)
            {
                rangeInfo[0] = 1;
                rangeInfo[1] = 1;
                return this;
            }
            switch (_value.Index)
            {
                case FunctionIndex.SINGLE:
                case FunctionIndex.LAMBDA:
                    rangeInfo[0] = 1;
                    rangeInfo[1] = 1;

                    return this;

                // ROW reads the item from the first column of argument 0, taken as a reference.
                // The column slot is zeroed before the call and cleared again after it, so only
                // the row count comes back from this node.
                case FunctionIndex.ROW:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        rangeInfo[0] = 1;
                        rangeInfo[1] = 1;
                        return this;
                    }
                    else
                    {
                        rangeInfo[1] = 0;
                        IFormulaCalcNode returnNode = _arrParams[0].GetItem(rangeInfo, relInfo, RangeDataWrapperUtil.UpdateWrapMode (options, RefMode.Reference));
                        rangeInfo[1] = 0;
                        // When the argument returned itself or has one row, this ROW node already
                        // stands for the item; otherwise a new ROW call over the single item at
                        // the requested row is built.
                        if (object.ReferenceEquals (returnNode, _arrParams[0]) || rangeInfo[0] == 1)
                        {
                            return this;
                        }
                        return new FormulaCalcNodeFunction(_retMode, _value, new IFormulaCalcNode[] { returnNode});
                    }

                // COLUMN mirrors ROW, with the row slot forced to zero and only the column count
                // reported.
                case FunctionIndex.COLUMN:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        rangeInfo[0] = 1;
                        rangeInfo[1] = 1;
                        return this;
                    }
                    else
                    {
                        rangeInfo[0] = 0;
                        IFormulaCalcNode returnNode = _arrParams[0].GetItem(rangeInfo, relInfo, RangeDataWrapperUtil.UpdateWrapMode (options, RefMode.Reference));
                        rangeInfo[0] = 0;
                        if (object.ReferenceEquals (returnNode, _arrParams[0]) || rangeInfo[1] == 1)
                        {
                            return this;
                        }
                        return new FormulaCalcNodeFunction(_retMode, _value, new IFormulaCalcNode[] { returnNode });
                    }
                // TRANSPOSE swaps the requested row and column before asking its argument, then
                // swaps the reported counts back. Item (2, 0) of the transpose of a 1x3 range
                // reads item (0, 2) of the range, which reports 1x3, passed to the caller as 3x1.
                case FunctionIndex.TRANSPOSE:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        rangeInfo[0] = 1;
                        rangeInfo[1] = 1;
                        return this;
                    }
                    else
                    {
                        int tempp = rangeInfo[0];
                        rangeInfo[0] = rangeInfo[1];
                        rangeInfo[1] = tempp;
                        IFormulaCalcNode returnNode = _arrParams[0].GetItem(rangeInfo, relInfo, options);
                        tempp = rangeInfo[0];
                        rangeInfo[0] = rangeInfo[1];
                        rangeInfo[1] = tempp;

                        return returnNode;
                    }

                // OFFSET and INDIRECT read through the range data wrapper of the resolved
                // reference; the requested indexes are saved before the slots are overwritten with
                // the wrapper's size.
                case FunctionIndex.OFFSET:
                case FunctionIndex.INDIRECT:
                    {
                        IRangeDataWrapperFormulaNode wrapperNode = GetRangeDataWrapper(relInfo, options);
                        int rowIndex = rangeInfo[0];
                        int columnIndex = rangeInfo[1];
                        rangeInfo[0] = wrapperNode.RowCount;
                        rangeInfo[1] = wrapperNode.ColumnCount;
                        return wrapperNode.GetValue(rowIndex, columnIndex);
                    }

                // SUBTOTAL uses the default item read, with IsDynamicArray switched off for the
                // call when it was on, matching how GetDimension sized it.
                case FunctionIndex.SUBTOTAL:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        rangeInfo[0] = 1;
                        rangeInfo[1] = 1;
                        return this;
                    }
                    if (!relInfo.IsDynamicArray)
                    {
                        return GetItemByDefault(rangeInfo, relInfo, options);
                    }
                    else
                    {
                        relInfo.IsDynamicArray = false;
                        IFormulaCalcNode retNode = GetItemByDefault(rangeInfo, relInfo, options);
                        relInfo.IsDynamicArray = true;
                        return retNode;
                    }

                // SCAN only yields items under the same four conditions GetDimension uses to give
                // it a shape; otherwise a 1x1 #VALUE! error is returned.
                case FunctionIndex.SCAN:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options) || GetLambdaFunction (_arrParams[_arrParams.Length - 1], _arrParams.Length, relInfo) == null || GetInitValueOfScan(relInfo) == null || !_arrParams [0].IsSingle (relInfo, options))
                    {
                        rangeInfo[0] = 1;
                        rangeInfo[1] = 1;
                        return FormulaNodeError.ValueInstance;
                    }
                    else
                    {
                        // The value is read before its counts are copied, since the requested
                        // position and the reported size share rangeInfo.
                        IRangeDataWrapperFormulaNode wrapperNode = GetRangeDataWrapper (relInfo, options);
                        IFormulaCalcNode retNode = wrapperNode.GetValue(rangeInfo[0], rangeInfo[1]);
                        rangeInfo[0] = wrapperNode.RowCount;
                        rangeInfo[1] = wrapperNode.ColumnCount;
                        return retNode;
                    }
                // MAP, BYROW and BYCOL read the item from the same kind of wrapper their
                // GetDimension case sizes from, so the counts reported here match that size.
                case FunctionIndex.MAP:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        rangeInfo[0] = 1;
                        rangeInfo[1] = 1;
                        return this;
                    }
                    else
                    {
                         IRangeDataWrapperFormulaNode wrapperNode = GetWrapperForMAP(relInfo, options);
                         IFormulaCalcNode retNode = wrapperNode.GetValue(rangeInfo[0], rangeInfo[1]);
                         rangeInfo[0] = wrapperNode.RowCount;
                         rangeInfo[1] = wrapperNode.ColumnCount;
                         return retNode;
                    }
                    
                case FunctionIndex.BYROW:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        rangeInfo[0] = 1;
                        rangeInfo[1] = 1;
                        return this;
                    }
                    else
                    {
                         IRangeDataWrapperFormulaNode wrapperNode = GetWrapperForBYROWCOL(relInfo, options,true);
                         IFormulaCalcNode retNode = wrapperNode.GetValue(rangeInfo[0], rangeInfo[1]);
                         rangeInfo[0] = wrapperNode.RowCount;
                         rangeInfo[1] = wrapperNode.ColumnCount;
                         return retNode;
                    }
                case FunctionIndex.BYCOL:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        rangeInfo[0] = 1;
                        rangeInfo[1] = 1;
                        return this;
                    }
                    else
                    {
                         IRangeDataWrapperFormulaNode wrapperNode = GetWrapperForBYROWCOL(relInfo, options, false);
                         IFormulaCalcNode retNode = wrapperNode.GetValue(rangeInfo[0], rangeInfo[1]);
                         rangeInfo[0] = wrapperNode.RowCount;
                         rangeInfo[1] = wrapperNode.ColumnCount;
                        return retNode;
                    }

                // CHOOSEROWS and CHOOSECOLS build and cache the chosen array as in GetDimension,
                // then read the item from it; later calls reach it through the cache check at the
                // top.
                case FunctionIndex.CHOOSEROWS:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options) || (_arrParams.Length == 2 && _arrParams[0].IsSingleColumn(relInfo, options)))
                    {
                        rangeInfo[0] = 1;
                        rangeInfo[1] = 1;
                        return this;
                    }
                    else
                    {
                        node = CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, true);
                        if (_cachedResult == null)
                        {
                            _cachedResult = new FormulaNodeValuesCache();
                        }

                        _cachedResult.CalculatedValue = node;
                        return node.GetItem(rangeInfo, relInfo, options);
                    }
                case FunctionIndex.CHOOSECOLS:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options) || (_arrParams.Length == 2 && _arrParams[0].IsSingleRow(relInfo, options)))
                    {
                        rangeInfo[0] = 1;
                        rangeInfo[1] = 1;
                        return this;
                    }
                    else
                    {
                        node = CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, false);
                        if (_cachedResult == null)
                        {
                            _cachedResult = new FormulaNodeValuesCache();
                        }

                        _cachedResult.CalculatedValue = node;
                        return node.GetItem(rangeInfo, relInfo, options);
                    }
                case FunctionIndex.IF:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options) || (relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.GetWrapMode(options) != RefMode.Value))
                    {
                        rangeInfo[0] = 1;
                        rangeInfo[1] = 1;
                        return this;
                    }
                    // The requested position is saved because each GetItem call below overwrites
                    // rangeInfo with the size of the argument it read.
                    int saveRow = rangeInfo[0];
                    int saveColumn = rangeInfo[1];
                    node = _arrParams[0].GetItem(rangeInfo, relInfo, options).GetSingleValue(relInfo);
                    // A condition larger than 1x1 makes IF broadcast. Both branches are read at
                    // the same position before the condition is tested, and the reported size is
                    // the largest row and column count among the condition and the branches: a 3x1
                    // condition with a 1x4 then-branch gives 3x4.
                    if (rangeInfo[0] != 1 || rangeInfo[1] != 1)
                    {
                        int tempRow = rangeInfo[0];
                        int tempColumn = rangeInfo[1];

                        rangeInfo[0] = saveRow;
                        rangeInfo[1] = saveColumn;
                        IFormulaCalcNode result1 = _arrParams[1].GetItem(rangeInfo, relInfo, options);

                        if (tempRow < rangeInfo[0])
                        {
                            tempRow = rangeInfo[0];
                        }
                        if (tempColumn < rangeInfo[1])
                        {
                            tempColumn = rangeInfo[1];
                        }

                        IFormulaCalcNode result2;

                        if (_arrParams.Length < 3)
                        {
                            result2 = FormulaNodeBoolean.FalseInstance;
                        }
                        else
                        {
                            rangeInfo[0] = saveRow;
                            rangeInfo[1] = saveColumn;
                            result2 = _arrParams[2].GetItem(rangeInfo, relInfo, options);
                            if (tempRow < rangeInfo[0])
                            {
                                tempRow = rangeInfo[0];
                            }
                            if (tempColumn < rangeInfo[1])
                            {
                                tempColumn = rangeInfo[1];
                            }
                        }

                        rangeInfo[0] = tempRow;
                        rangeInfo[1] = tempColumn;
                        // An error in the condition item wins over either branch, and a condition
                        // item that cannot become a boolean gives #VALUE!; the reported size stays
                        // the broadcast size in both cases.
                        if (node.IsErrorNode)
                        {
                            return node;
                        }
                        node = node.ToBooleanValue(relInfo);
                        if (node == null)
                        {
                            return FormulaNodeError.ValueInstance;
                        }
                        else
                        {
                            return ((FormulaNodeBoolean)node).BooleanValue ? result1 : result2;
                        }

                    }
                    else
                    {
                        // With a 1x1 condition, an error is returned as is, keeping the 1x1 size
                        // from the condition read. Otherwise only the chosen branch is read, at
                        // the saved position, so its own size is reported; a missing else branch
                        // gives FALSE as 1x1.
                        if (node.IsErrorNode)
                        {
                            return node;
                        }
                        node = node.ToBooleanValue(relInfo);
                        if (node == null)
                        {
                            rangeInfo[0] = 1;
                            rangeInfo[1] = 1;
                            return FormulaNodeError.ValueInstance;
                        }
                        else
                        {
                            if (((FormulaNodeBoolean)node).BooleanValue)
                            {
                                rangeInfo[0] = saveRow;
                                rangeInfo[1] = saveColumn;
                                return _arrParams[1].GetItem(rangeInfo, relInfo, options);
                            }
                            else
                            {
                                if (_arrParams.Length < 3)
                                {
                                    rangeInfo[0] = 1;
                                    rangeInfo[1] = 1;
                                    return FormulaNodeBoolean.FalseInstance;
                                }
                                else
                                {
                                    rangeInfo[0] = saveRow;
                                    rangeInfo[1] = saveColumn;
                                    return _arrParams[2].GetItem(rangeInfo, relInfo, options);
                                }
                            }
                        }
                    }
            }

            // Functions without a case read items through GetItemByDefault, except in array wrap
            // mode, where the node is one value.
            if (RangeDataWrapperUtil.IsArrayWrapMode (options))
            {
                rangeInfo[0] = 1;
                rangeInfo[1] = 1;
                return this;
            }
            else
            {
                return GetItemByDefault(rangeInfo, relInfo, options);
            }
        }

        /// <summary>
        /// Reads one row of the function's result. On entry rowInfo[0] holds the wanted row; in
        /// most branches it holds the row count of the source on return, with 1 for a single row.
        /// </summary>
        public override IFormulaCalcNode GetRow(int[] rowInfo, FormulaCalcRelInfo relInfo, int options)
        {
            if (_cachedResult != null && _cachedResult.CalculatedValue != null)
            {
                return _cachedResult.CalculatedValue.GetRow(rowInfo, relInfo, options);
            }

            IFormulaCalcNode node = CustomCalcForWrapper (relInfo);
            if (node != null)
            {
                return node.GetRow(rowInfo, relInfo, options);
            }

            // A call without arguments is one row and is returned as its own row.
            if (_arrParams == null || _arrParams.Length < 1)
            {
                rowInfo[0] = 1;
                return this;
            }

            switch (_value.Index)
            {
                // SINGLE, LAMBDA and COLUMN always report one row and return the node itself,
                // whatever the wrap mode.
                case FunctionIndex.SINGLE:
                case FunctionIndex.LAMBDA:
                case FunctionIndex.COLUMN:
                    rowInfo[0] = 1;
                    return this;

                // ROW reads the row from argument 0 as a reference. As in GetItem, it wraps the
                // row in a new ROW call unless the argument returned itself or has a single row.
                case FunctionIndex.ROW:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        rowInfo[0] = 1;
                        return this;
                    }
                    else
                    {
                        IFormulaCalcNode returnNode = _arrParams[0].GetRow(rowInfo, relInfo, RangeDataWrapperUtil.UpdateWrapMode (options, RefMode.Reference));
                        if (object.ReferenceEquals (returnNode, _arrParams[0]) || rowInfo[0] == 1)
                        {
                            return this;
                        }
                        return new FormulaCalcNodeFunction(_retMode, _value, new IFormulaCalcNode[] { returnNode});
                    }

                // A row of a transpose is a column of its argument, so GetColumn is asked with the
                // same rowInfo and its count is passed back unchanged.
                case FunctionIndex.TRANSPOSE:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        rowInfo[0] = 1;
                        return this;
                    }
                    else
                    {
                        IFormulaCalcNode returnNode = _arrParams[0].GetColumn(rowInfo, relInfo, options);
                        return returnNode;
                    }

                // OFFSET and INDIRECT take the row from the range data wrapper and turn it into a
                // calc node with FormulaCalcNodeArrayWrapper.ToCalcNode; the row index is saved
                // before rowInfo[0] is replaced by the wrapper's row count.
                case FunctionIndex.OFFSET:
                case FunctionIndex.INDIRECT:
                    {
                        IRangeDataWrapperFormulaNode wrapperNode = GetRangeDataWrapper(relInfo, options);
                        int rowIndex = rowInfo[0];
                        rowInfo[0] = wrapperNode.RowCount;
                        IFormulaCalcNode returnNode = FormulaCalcNodeArrayWrapper.ToCalcNode(wrapperNode.GetSingleRow(rowIndex));
                        return returnNode;
                    }

                // SUBTOTAL, as in GetItem, runs the default row read with IsDynamicArray off when
                // it was on.
                case FunctionIndex.SUBTOTAL:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        rowInfo[0] = 1;
                        return this;
                    }
                    if (!relInfo.IsDynamicArray)
                    {
                        return GetRowByDefault(rowInfo, relInfo, options);
                    }
                    else
                    {
                        relInfo.IsDynamicArray = false;
                        IFormulaCalcNode retNode = GetRowByDefault(rowInfo, relInfo, options);
                        relInfo.IsDynamicArray = true;
                        return retNode;
                    }

                // SCAN uses the same conditions as in GetItem; on failure it reports one row
                // holding #VALUE!.
                case FunctionIndex.SCAN:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options) || GetLambdaFunction (_arrParams[_arrParams.Length - 1], _arrParams.Length, relInfo) == null || GetInitValueOfScan(relInfo) == null || !_arrParams [0].IsSingle (relInfo, options))
                    {
                        rowInfo[0] = 1;
                        return FormulaNodeError.ValueInstance;
                    }
                    else
                    {
                        IRangeDataWrapperFormulaNode wrapperNode = GetRangeDataWrapper (relInfo, options);
                        IFormulaCalcNode retNode = FormulaCalcNodeArrayWrapper.ToCalcNode(wrapperNode.GetSingleRow(rowInfo[0]));
                        rowInfo[0] = wrapperNode.RowCount;
                        return retNode;
                    }
                // MAP and BYROW read the row from their wrapper and report its row count.
                case FunctionIndex.MAP:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        rowInfo[0] = 1;
                        return this;
                    }
                    else
                    {
                         IRangeDataWrapperFormulaNode wrapperNode = GetWrapperForMAP(relInfo, options);
                         IFormulaCalcNode retNode = FormulaCalcNodeArrayWrapper.ToCalcNode(wrapperNode.GetSingleRow(rowInfo[0]));
                         rowInfo[0] = wrapperNode.RowCount;
                        return retNode;
                    }
                    
                case FunctionIndex.BYROW:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        rowInfo[0] = 1;
                        return this;
                    }
                    else
                    {
                         IRangeDataWrapperFormulaNode wrapperNode = GetWrapperForBYROWCOL(relInfo, options, true);
                         IFormulaCalcNode retNode = FormulaCalcNodeArrayWrapper.ToCalcNode(wrapperNode.GetSingleRow(rowInfo[0]));
                         rowInfo[0] = wrapperNode.RowCount;
                         return retNode;
                    }
                // BYCOL here always reports a single row and returns the node itself, regardless
                // of wrap mode.
                case FunctionIndex.BYCOL:
                    rowInfo[0] = 1;
                    return this;

                // CHOOSEROWS builds, caches and reads from the chosen array as in GetItem.
                case FunctionIndex.CHOOSEROWS:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options) || (_arrParams.Length == 2 && _arrParams[0].IsSingleColumn(relInfo, options)))
                    {
                        rowInfo[0] = 1;
                        return this;
                    }
                    else
                    {
                        node = CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, true);
                        if (_cachedResult == null)
                        {
                            _cachedResult = new FormulaNodeValuesCache();
                        }

                        _cachedResult.CalculatedValue = node;
                        return node.GetRow(rowInfo, relInfo, options);
                    }
                // CHOOSECOLS is one row in array wrap mode or over a single-row source; otherwise
                // the chosen columns are built, cached and read by row.
                case FunctionIndex.CHOOSECOLS:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options) || _arrParams[0].IsSingleRow(relInfo, options))
                    {
                        rowInfo[0] = 1;
                        return this;
                    }
                    else
                    {
                        node = CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, false);
                        if (_cachedResult == null)
                        {
                            _cachedResult = new FormulaNodeValuesCache();
                        }

                        _cachedResult.CalculatedValue = node;
                        return node.GetRow(rowInfo, relInfo, options);
                    }

                // IF with a non-single condition reads its row through GetRowByDefault. With a
                // single condition, argument 0 is turned into a boolean directly and the chosen
                // branch answers. A condition that cannot become a boolean gives a one-row
                // #VALUE!, and a missing else branch gives a one-row FALSE.
                case FunctionIndex.IF:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options) || (relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.GetWrapMode(options) != RefMode.Value))
                    {
                        rowInfo[0] = 1;
                        return this;
                    }
                    else if (!_arrParams[0].IsSingle(relInfo, options))
                    {
                        return GetRowByDefault(rowInfo, relInfo, options);
                    }
                    node = _arrParams[0].ToBooleanValue(relInfo);
                    if (node == null)
                    {
                        rowInfo[0] = 1;
                        return FormulaNodeError.ValueInstance;
                    }
                    else if (((FormulaNodeBoolean)node).BooleanValue)
                    {
                        return _arrParams[1].GetRow(rowInfo, relInfo, options);
                    }
                    else
                    {
                        if (_arrParams.Length < 3)
                        {
                            rowInfo[0] = 1;
                            return FormulaNodeBoolean.FalseInstance;
                        }
                        else
                        {
                            return _arrParams[2].GetRow(rowInfo, relInfo, options);
                        }

                    }
            }
            // Other functions read rows through GetRowByDefault unless array wrap mode asks for
            // one value.
            if (RangeDataWrapperUtil.IsArrayWrapMode (options))
            {
                rowInfo[0] = 1;
                return this;
            }
            else
            {
                return GetRowByDefault(rowInfo, relInfo, options);
            }
        }

    }
}
