/*
 * Computes matrix-based worksheet statistics from range wrappers and plain double arrays.
 * Process1DNumber walks two range wrappers in step, where each yields stored cells with their
 * positions plus a DefaultValue for the positions between them, and feeds paired numbers to an
 * algorithm object whose Result is read at the end; Chitest drives it with a degrees-of-freedom
 * value taken from the range shape. Trend calls Linest, which loads the known y and x values into
 * arrays, takes logarithms for the exponential model and hands them to LinestQR, which solves
 * least squares through QRDecomposition with the MInverse, MMult and Transpose helpers. The other
 * static routines (Gauss elimination, determinants, smoothing) work only on the arrays they are
 * given.
 */
using System;
using System.Linq;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Has no fields, so each static method depends only on its arguments. MDETERM, Gauss and the
    /// private ETS overwrite the arrays passed in, while Transpose, MMult and MInverse return newly
    /// allocated arrays.
    /// </summary>
    class CalcMatrix
    {
        /// <summary>
        /// Pairs the values of two ranges position by position and returns an error node,
        /// algorithm.ResultOfEmpty or algorithm.Result. Non-numeric handling follows
        /// algorithm.ValueOnNonNumeric, and an error value read from either range ends the call
        /// with an error node. A run of positions where both sides only have their DefaultValue is
        /// passed in one counted Process call rather than cell by cell.
        /// </summary>
        public static IFormulaCalcNode Process1DNumber(FormulaCalcRelInfo relInfo, IRangeDataWrapperFormulaNode wrapper1, IRangeDataWrapperFormulaNode wrapper2, AbstractParallel1DNumberAlgorithm algorithm)
        {
            // Number substituted for a non-numeric value on either side; it is used only when
            // isOnNonNumeric is set.
            double value2OnNonNumeric = 0;
            bool isErrorOnNonNumeric = false, isOnNonNumeric = false;
            // ValueOnNonNumeric sets the policy. An error node sets isErrorOnNonNumeric, so the
            // branches below can return that error on a non-numeric value; a numeric node sets
            // isOnNonNumeric, so such values are replaced by its number; null or any other node
            // leaves both flags false, so non-numeric values are left out of the pairs.
            if (algorithm.ValueOnNonNumeric != null)
            {
                IFormulaCalcNode node = algorithm.ValueOnNonNumeric;
                if (node.IsErrorNode)
                {
                    isErrorOnNonNumeric = true;
                }
                else if (node.IsNumericNode)
                {
                    isOnNonNumeric = true;
                    value2OnNonNumeric = ((FormulaCalcNodeDouble)node).DoubleValue;
                }
            }
            // A single first range skips the positional walk. Both ranges are read at (0,0) only,
            // so the answer comes from at most one Process call or from the error and empty rules
            // below.
            if (wrapper1.Single)
            {
                IFormulaCalcNode value1 = wrapper1.GetValue(0, 0).GetSingleValue(relInfo);
                if (value1.IsNumericNode)
                {
                    IFormulaCalcNode value2 = wrapper2.GetValue(0, 0).GetSingleValue(relInfo);
                    if (value2.IsNumericNode)
                    {
                        // The two-argument Process result is only inspected for an error; the
                        // aggregated answer is read from algorithm.Result afterwards.
                        IFormulaCalcNode res = algorithm.Process(((FormulaCalcNodeDouble)value1).DoubleValue, ((FormulaCalcNodeDouble)value2).DoubleValue);
                        if(res != null && res.IsErrorNode)
                        {
                            return res;
                        }
                        return algorithm.Result;
                    }
                    else if (value2.IsErrorNode)
                    {
                        return value2;
                    }
                    else if(IsErrValueForEmptyData(wrapper2))
                    {
                        return FormulaNodeError.ValueInstance;
                    }
                    else if (isErrorOnNonNumeric)
                    {
                        return algorithm.ValueOnNonNumeric;
                    }
                    return algorithm.ResultOfEmpty;
                }
                else if (value1.IsErrorNode)
                {
                    return value1;
                }
                else
                {
                    // The first value is non-numeric and not an error, so no pair is formed. The
                    // second value is still read so that an error in it is returned instead of the
                    // empty result.
                    IFormulaCalcNode value2 = wrapper2.GetValue(0, 0).GetSingleValue(relInfo);
                    if (value2.IsErrorNode)
                    {
                        return value2;
                    }
                    else if(IsErrValueForEmptyData(wrapper1) || (value2.NodeType != FormulaNodeType.Double && IsErrValueForEmptyData(wrapper2)))
                    {
                        return FormulaNodeError.ValueInstance;
                    }
                    else if(isErrorOnNonNumeric)
                    {
                        return algorithm.ValueOnNonNumeric;
                    }
                    return algorithm.ResultOfEmpty;
                }

            }

            // empty1 and empty2 stay true until that side yields a number, its default included,
            // or a substituted value. The loadDefault flags make each DefaultValue be read once,
            // and defaultNumeric and defaultValue keep what was read. lastIndex is the first
            // position not yet consumed. current1 and current2 hold the position of each side's
            // next stored value, or DataCount once that side has run out, which also sets end.
            bool empty1 = true, empty2 = true;

            bool loadDefault1 = true, loadDefault2 = true;
            bool defaultNumeric1 = false, defaultNumeric2 = false;
            double defaultValue1 = 0, defaultValue2 = 0;
            int lastIndex = 0;
            bool end = false;
            // Both iterators must be reset before use; the first MoveNext puts each on its first
            // stored value, whose position DataIndex gives.
            wrapper1.ResetIterator();
            wrapper2.ResetIterator();
            int current1, current2;
            if (wrapper1.MoveNext())
                current1 = wrapper1.DataIndex;
            else
            {
                current1 = wrapper1.DataCount;
                end = true;
            }
            if (wrapper2.MoveNext())
                current2 = wrapper2.DataIndex;
            else
            {
                current2 = wrapper2.DataCount;
                end = true;
            }
            // Each pass compares current1 and current2 with lastIndex: a side whose next stored
            // value lies past lastIndex is in a gap filled by its DefaultValue. The cases are both
            // sides in a gap, only the first, only the second, or neither, and each moves
            // lastIndex past what it consumed. For instance, when both ranges hold no stored
            // values and DataCount is 4, both currents start at 4, and the first pass makes one
            // counted call for positions 0 to 3 (given numeric defaults) and stops.
            while (true)
            {
                // The first range has no stored value at lastIndex, so its DefaultValue stands in
                // for the positions up to current1.
                if (current1 > lastIndex)
                {
                    // The default is read only once. A numeric default counts the side as
                    // non-empty right away; an error default, or a non-numeric default under the
                    // error policy, ends the call.
                    if (loadDefault1)
                    {
                        loadDefault1 = false;
                        IFormulaCalcNode value1 = wrapper1.DefaultValue.GetSingleValue(relInfo);
                        if (value1.IsNumericNode)
                        {
                            empty1 = false;
                            defaultNumeric1 = true;
                            defaultValue1 = ((FormulaCalcNodeDouble)value1).DoubleValue;
                        }
                        else if (value1.IsErrorNode)
                        {
                            return value1;
                        }
                        else if (isErrorOnNonNumeric)
                        {
                            return algorithm.ValueOnNonNumeric;
                        }
                    }
                    // Both sides are in a gap, and which stored value comes first decides the
                    // branch below.
                    if (current2 > lastIndex)
                    {
                        if (loadDefault2)
                        {
                            loadDefault2 = false;
                            IFormulaCalcNode value2 = wrapper2.DefaultValue.GetSingleValue(relInfo);
                            if (value2.IsNumericNode)
                            {
                                empty2 = false;
                                defaultNumeric2 = true;
                                defaultValue2 = ((FormulaCalcNodeDouble)value2).DoubleValue;
                            }
                            else if (value2.IsErrorNode)
                            {
                                return value2;
                            }
                            else if (isErrorOnNonNumeric)
                            {
                                return algorithm.ValueOnNonNumeric;
                            }
                        }
                        // Both next stored values share one position. The gap before it is passed
                        // as one counted call: lastIndex 0 and current1 3 give Process(d1, d2, 3)
                        // for positions 0 to 2, and then the stored pair at position 3 is
                        // processed.
                        if (current2 == current1)
                        {
                            // The gap is fed only when both defaults are numbers or substitution
                            // supplies a value for a non-numeric default; otherwise the gap
                            // positions are left out.
                            if (isOnNonNumeric || defaultNumeric1 && defaultNumeric2)
                            {
                                IFormulaCalcNode res = algorithm.Process(defaultNumeric1 ? defaultValue1 : value2OnNonNumeric, defaultNumeric2 ? defaultValue2 : value2OnNonNumeric, current1 - lastIndex);
                                if (res != null && res.IsErrorNode)
                                    return res;
                            }
                            // With end set, the shared position is the exhausted side's DataCount,
                            // which holds no stored value, so the walk ends after the gap.
                            if (end)
                                break;
                            IFormulaCalcNode value1 = wrapper1.Current.GetSingleValue(relInfo);
                            if (value1.IsErrorNode)
                            {
                                return value1;
                            }
                            else if (isOnNonNumeric || value1.IsNumericNode)
                            {
                                empty1 = false;
                                IFormulaCalcNode value2 = wrapper2.Current.GetSingleValue(relInfo);
                                if (value2.IsErrorNode)
                                {
                                    return value2;
                                }
                                else if(isOnNonNumeric || value2.IsNumericNode)
                                {
                                    empty2 = false;
                                    IFormulaCalcNode res = algorithm.Process(value1.IsNumericNode ? ((FormulaCalcNodeDouble)value1).DoubleValue : value2OnNonNumeric, value2.IsNumericNode ? ((FormulaCalcNodeDouble)value2).DoubleValue : value2OnNonNumeric);
                                    if (res != null && res.IsErrorNode)
                                        return res;
                                }
                                
                            }
                            else 
                            {
                                // A non-numeric first value drops the pair unless the error policy
                                // applies. The second value is still read so that an error in it
                                // ends the call.
                                if (isErrorOnNonNumeric)
                                    return algorithm.ValueOnNonNumeric;
                                else
                                {
                                    IFormulaCalcNode value2 = wrapper2.Current.GetSingleValue(relInfo);
                                    if (value2.IsErrorNode)
                                        return value2;
                                }
                            }
                            // Both stored values at this position were used, so lastIndex moves
                            // past it and both iterators advance.
                            lastIndex = current1 + 1;
                            if (wrapper1.MoveNext())
                                current1 = wrapper1.DataIndex;
                            else
                            {
                                end = true;
                                current1 = wrapper1.DataCount;
                                // The first side ran out and no positions remain before its
                                // DataCount, so the walk ends.
                                if (current1 == lastIndex)
                                    break;
                            }
                                
                            if (wrapper2.MoveNext())
                                current2 = wrapper2.DataIndex;
                            else
                            {
                                // Both sides have now run out, so the walk ends.
                                if(end)
                                    break;
                                end = true;
                                current2 = wrapper2.DataCount;
                            }
                        }
                        else if (current2 > current1)
                        {
                            if (isOnNonNumeric || defaultNumeric1 && defaultNumeric2)
                            {
                                IFormulaCalcNode res = algorithm.Process(defaultNumeric1 ? defaultValue1 : value2OnNonNumeric, defaultNumeric2 ? defaultValue2 : value2OnNonNumeric, current1 - lastIndex);
                                if (res != null && res.IsErrorNode)
                                    return res;
                            }
                            IFormulaCalcNode value1 = wrapper1.Current.GetSingleValue(relInfo);
                            if (value1.IsErrorNode)
                            {
                                return value1;
                            }
                            else if(isOnNonNumeric || value1.IsNumericNode)
                            {
                                empty1 = false;
                                // The pair is processed only when the second side's default is a
                                // number or substitution is on; otherwise the first side still
                                // counts as non-empty but no pair is formed.
                                if(isOnNonNumeric || defaultNumeric2)
                                {
                                    IFormulaCalcNode res = algorithm.Process(value1.IsNumericNode ? ((FormulaCalcNodeDouble)value1).DoubleValue : value2OnNonNumeric, defaultNumeric2 ? defaultValue2 : value2OnNonNumeric);
                                    if (res != null && res.IsErrorNode)
                                        return res;
                                }
                            }
                            else if (isErrorOnNonNumeric)
                            {
                                return algorithm.ValueOnNonNumeric;
                            }
                            lastIndex = current1 + 1;
                            if (wrapper1.MoveNext())
                                current1 = wrapper1.DataIndex;
                            else
                            {
                                end = true;
                                current1 = wrapper1.DataCount;
                                if (current1 == lastIndex)
                                    break;
                            }
                            
                        }
                        else
                        {
                            // Mirror of the branch above: the second side's stored value comes
                            // first. The gap up to current2 is fed with defaults, and position
                            // current2 pairs the first side's default with the second side's
                            // stored value before only the second iterator advances.
                            if (isOnNonNumeric || defaultNumeric1 && defaultNumeric2)
                            {
                                IFormulaCalcNode res = algorithm.Process(defaultNumeric1 ? defaultValue1 : value2OnNonNumeric, defaultNumeric2 ? defaultValue2 : value2OnNonNumeric, current2 - lastIndex);
                                if (res != null && res.IsErrorNode)
                                    return res;
                            }
                            IFormulaCalcNode value2 = wrapper2.Current.GetSingleValue(relInfo);
                            if (value2.IsErrorNode)
                            {
                                return value2;
                            }
                            else if (isOnNonNumeric || value2.IsNumericNode)
                            {
                                empty2 = false;
                                if(isOnNonNumeric || defaultNumeric1)
                                {
                                    IFormulaCalcNode res = algorithm.Process(defaultNumeric1 ? defaultValue1 : value2OnNonNumeric, value2.IsNumericNode ? ((FormulaCalcNodeDouble)value2).DoubleValue : value2OnNonNumeric);
                                    if (res != null && res.IsErrorNode)
                                        return res;
                                }
                            }
                            else if (isErrorOnNonNumeric)
                            {
                                return algorithm.ValueOnNonNumeric;
                            }
                            lastIndex = current2 + 1;
                            if (wrapper2.MoveNext())
                                current2 = wrapper2.DataIndex;
                            else
                            {
                                end = true;
                                current2 = wrapper2.DataCount;
                                if (current2 == lastIndex)
                                    break;
                            }

                        }

                    }
                    else
                    {
                        // The second side has a stored value at lastIndex while the first is still
                        // in its gap, so the first side's default pairs with it and only the
                        // second iterator advances.
                        IFormulaCalcNode value2 = wrapper2.Current.GetSingleValue(relInfo);
                        if (value2.IsErrorNode)
                        {
                            return value2;
                        }
                        else if (isOnNonNumeric || value2.IsNumericNode)
                        {
                            empty2 = false;
                            if (isOnNonNumeric || defaultNumeric1)
                            {
                                IFormulaCalcNode res = algorithm.Process(defaultNumeric1 ? defaultValue1 : value2OnNonNumeric, value2.IsNumericNode ? ((FormulaCalcNodeDouble)value2).DoubleValue : value2OnNonNumeric);
                                if (res != null && res.IsErrorNode)
                                    return res;
                            }
                        }
                        else if (isErrorOnNonNumeric)
                        {
                            return algorithm.ValueOnNonNumeric;
                        }
                        lastIndex = current2 + 1;
                        if (wrapper2.MoveNext())
                            current2 = wrapper2.DataIndex;
                        else
                        {
                            end = true;
                            current2 = wrapper2.DataCount;
                            if (current2 == lastIndex)
                                break;
                        }
                    }

                }
                else if (current2 > lastIndex)
                {
                    // The first side has a stored value at lastIndex while the second is in a gap.
                    // The second side's default is loaded here if no earlier branch loaded it.
                    IFormulaCalcNode value1 = wrapper1.Current.GetSingleValue(relInfo);
                    if (value1.IsErrorNode)
                    {
                        return value1;
                    }
                    else if(isOnNonNumeric || value1.IsNumericNode)
                    {
                        empty1 = false;
                        if (loadDefault2)
                        {
                            loadDefault2 = false;
                            IFormulaCalcNode value2 = wrapper2.DefaultValue.GetSingleValue(relInfo);
                            if (value2.IsNumericNode)
                            {
                                empty2 = false;
                                defaultNumeric2 = true;
                                defaultValue2 = ((FormulaCalcNodeDouble)value2).DoubleValue;
                            }
                            else if (value2.IsErrorNode)
                            {
                                return value2;
                            }
                        }
                        // Without a numeric default or substitution the pair can't be formed, and
                        // under the error policy that ends the call.
                        if (isOnNonNumeric || defaultNumeric2)
                        {
                            IFormulaCalcNode res = algorithm.Process(value1.IsNumericNode ? ((FormulaCalcNodeDouble)value1).DoubleValue : value2OnNonNumeric, defaultNumeric2 ? defaultValue2 : value2OnNonNumeric);
                            if (res != null && res.IsErrorNode)
                                return res;
                        }
                        else if (isErrorOnNonNumeric)
                        {
                            return algorithm.ValueOnNonNumeric;
                        }
                    }
                    else if (isErrorOnNonNumeric)
                        return algorithm.ValueOnNonNumeric;
                    else if (loadDefault2)
                    {
                        loadDefault2 = false;
                        IFormulaCalcNode value2 = wrapper2.DefaultValue.GetSingleValue(relInfo);
                        if (value2.IsNumericNode)
                        {
                            empty2 = false;
                            defaultNumeric2 = true;
                            defaultValue2 = ((FormulaCalcNodeDouble)value2).DoubleValue;
                        }
                        else if (value2.IsErrorNode)
                        {
                            return value2;
                        }
                        if (isOnNonNumeric)
                        {
                            IFormulaCalcNode res = algorithm.Process(value2OnNonNumeric, defaultNumeric2 ? defaultValue2 : value2OnNonNumeric);
                            if (res != null && res.IsErrorNode)
                                return res;
                        }
                    }

                    lastIndex = current1 + 1;
                    if (wrapper1.MoveNext())
                        current1 = wrapper1.DataIndex;
                    else
                    {
                        end = true;
                        current1 = wrapper1.DataCount;
                        if (current1 == lastIndex)
                            break;
                    }
                }
                else
                {
                    // Both sides have stored values at lastIndex, so those two values form the
                    // pair and both iterators advance afterwards.
                    IFormulaCalcNode value1 = wrapper1.Current.GetSingleValue(relInfo);
                    if (value1.IsErrorNode)
                    {
                        return value1;
                    }
                    else if (isOnNonNumeric || value1.IsNumericNode)
                    {
                        empty1 = false;
                        IFormulaCalcNode value2 = wrapper2.Current.GetSingleValue(relInfo);
                        if (value2.IsErrorNode)
                        {
                            return value2;
                        }
                        else if (isOnNonNumeric || value2.IsNumericNode)
                        {
                            empty2 = false;
                            IFormulaCalcNode res = algorithm.Process(value1.IsNumericNode ? ((FormulaCalcNodeDouble)value1).DoubleValue : value2OnNonNumeric, value2.IsNumericNode ? ((FormulaCalcNodeDouble)value2).DoubleValue : value2OnNonNumeric);
                            if (res != null && res.IsErrorNode)
                                return res;
                        }
                        else if (isErrorOnNonNumeric)
                        {
                            return algorithm.ValueOnNonNumeric;
                        }
                    }
                    else
                    {
                        if (isErrorOnNonNumeric)
                            return algorithm.ValueOnNonNumeric;
                        else
                        {
                            // The first value is left out, but a number on the second side still
                            // marks that side non-empty and an error there ends the call.
                            IFormulaCalcNode value2 = wrapper2.Current.GetSingleValue(relInfo);
                            if (value2.IsNumericNode)
                                empty2 = false;
                            else if (value2.IsErrorNode)
                                return value2;
                        }
                    }
                    lastIndex = current1 + 1;
                    if (wrapper1.MoveNext())
                        current1 = wrapper1.DataIndex;
                    else
                    {
                        end = true;
                        current1 = wrapper1.DataCount;
                        if (current1 == lastIndex)
                            break;
                    }
                    if(wrapper2.MoveNext())
                        current2 = wrapper2.DataIndex;
                    else
                    {
                        if (end)
                            break;
                        end = true;
                        current2 = wrapper2.DataCount;
                    }

                }


            }


            // A side that yielded no number is resolved in this order: the error policy, then
            // #VALUE! for a single non-null operand, then ResultOfEmpty. For example, with
            // ValueOnNonNumeric null, multi-cell ranges and no number on the first side, the
            // result is ResultOfEmpty.
            if (empty1)
            {
                if (isErrorOnNonNumeric)
                    return algorithm.ValueOnNonNumeric;
                else if(IsErrValueForEmptyData(wrapper1) || (empty2 && IsErrValueForEmptyData(wrapper2)))
                {
                    return FormulaNodeError.ValueInstance;
                }
                return algorithm.ResultOfEmpty;
            }
            if (empty2)
            {
                if (isErrorOnNonNumeric)
                    return algorithm.ValueOnNonNumeric;
                else if (IsErrValueForEmptyData(wrapper2))
                {
                    return FormulaNodeError.ValueInstance;
                }
                return algorithm.ResultOfEmpty;
            }

            // With both sides non-empty, the answer is the algorithm's accumulated Result.
            return algorithm.Result;
        }

        /// <summary>
        /// True only for a single-value range whose base type is not Null, so a lone non-numeric
        /// operand counts as #VALUE! rather than as empty data. A multi-cell range or a single
        /// empty cell gives false.
        /// </summary>
        private static bool IsErrValueForEmptyData(IRangeDataWrapperFormulaNode rangeData)
        {
            return rangeData.Single && rangeData.BaseType != FormulaNodeType.Null;
        }

        /// <summary>
        /// Returns null when the range is not a single non-null value or when that value is a
        /// number. It returns the value itself when it is an error, and #VALUE! for any other
        /// single value, so callers can return any non-null result directly.
        /// </summary>
        private static IFormulaCalcNode CheckEmptyErrValue(IRangeDataWrapperFormulaNode rangeData, FormulaCalcRelInfo relInfo)
        {
            if(rangeData.Single && rangeData.BaseType != FormulaNodeType.Null)
            {
                IFormulaCalcNode data = rangeData.GetValue(0, 0).GetSingleValue(relInfo);
                if (data.IsNumericNode)
                    return null;
                else if (data.IsErrorNode)
                    return data;
                else
                    return FormulaNodeError.ValueInstance;
            }
            else
                return null;
        }

        /// <summary>
        /// noValue[0] and noValue[1] flag which side had no usable value. #VALUE! is chosen when a
        /// flagged side is a single non-null operand; otherwise the result is #DIV/0!.
        /// </summary>
        private static FormulaNodeError BuildValOrDivError(IRangeDataWrapperFormulaNode rangeData1, IRangeDataWrapperFormulaNode rangeData2, bool[] noValue)
        {
            if (noValue[0] && IsErrValueForEmptyData(rangeData1) || noValue[1] && IsErrValueForEmptyData(rangeData2))
            {
                return FormulaNodeError.ValueInstance;
            }
            return FormulaNodeError.DivInstance;
        }
        /// <summary>
        /// 卡方检验（CHITEST）
        /// </summary>
        /// <param name="rangeData1">实际数据区域</param>
        /// <param name="rangeData2">期望数据区域</param>
        /// <param name="relInfo">计算上下文发（含当前计算单元格）</param>
        /// <returns>数值</returns>
        public static IFormulaCalcNode Chitest(IRangeDataWrapperFormulaNode rangeData1, IRangeDataWrapperFormulaNode rangeData2, FormulaCalcRelInfo relInfo)
        {
            // Both ranges must hold the same number of cells; a mismatch gives #N/A before
            // anything is read.
            if (rangeData1.DataCount != rangeData2.DataCount)
            {
                return FormulaNodeError.NAInstance;
            }
            // Degrees of freedom follow the shape of the first range: (rows − 1) × (columns − 1)
            // for a grid, so 3×2 gives 2, and cells − 1 for a single row or column, so 1×4 gives
            // 3.
            int df = 0;
            if (rangeData1.RowCount > 1)
            {
                if (rangeData1.ColumnCount > 1)
                {
                    df = (rangeData1.RowCount - 1) * (rangeData1.ColumnCount - 1);
                }
                else
                {
                    df = rangeData1.RowCount - 1;
                }
            }
            else if (rangeData1.ColumnCount > 1)
            {
                df = rangeData1.ColumnCount - 1;
            }
            else
            {
                // A 1×1 range has no degrees of freedom. An error or non-numeric single value in
                // either range is reported first; otherwise the result is #N/A.
                IFormulaCalcNode err = CheckEmptyErrValue(rangeData1, relInfo);
                if (err != null)
                    return err;
                err = CheckEmptyErrValue(rangeData2, relInfo);
                if(err != null)
                    return err;
                return FormulaNodeError.NAInstance;
            }
            // The pairwise walk feeds observed and expected values to ParallelAlgorithmCHITEST,
            // which receives df when it is constructed.
            return Process1DNumber(relInfo, rangeData1, rangeData2, new ParallelAlgorithmCHITEST(df));
        }

        /// <summary>
        /// 线性或指数趋势（TREND）
        /// </summary>
        /// <param name="rangeDataY">已知y数组</param>
        /// <param name="rangeDataX">已知x数组</param>
        /// <param name="rangeDataNewX">待计算的新x型数组</param>
        /// <param name="relInfo">计算上下文发（含当前计算单元格）</param>
        /// <param name="consts">截距，\true为常量 \false为0</param>
        /// <param name="isLog">线性、指数模型标记</param>
        /// <param name="useRange">使用范围计算模式</param>
        /// <returns>趋势值</returns>
        public static IFormulaCalcNode Trend(IRangeDataWrapperFormulaNode rangeDataY, IRangeDataWrapperFormulaNode rangeDataX, IRangeDataWrapperFormulaNode rangeDataNewX, FormulaCalcRelInfo relInfo, bool consts, bool isLog, bool useRange)
        {
            // Without known y values there is nothing to fit, so #VALUE!.
            if(rangeDataY == null)
            {
                return FormulaNodeError.ValueInstance;
            }
            if(rangeDataX != null)
            {
                // A single empty known-x cell counts as no known x, so Linest falls back to the x
                // sequence 1, 2, 3 and so on.
                if (rangeDataX.Single && rangeDataX.GetValue(0, 0).IsNullNode)
                    rangeDataX = null;
                else if (rangeDataNewX != null)
                {
                    // With y in one column, a multi-column x range must have as many columns as
                    // the new x range, one per variable; with y in one row the same rule holds for
                    // rows. A mismatch gives #REF!.
                    if (rangeDataY.SingleColumn)
                    {
                        if (!rangeDataX.SingleColumn && rangeDataX.ColumnCount != rangeDataNewX.ColumnCount)
                        {
                            return FormulaNodeError.RefInstance;
                        }
                    }
                    else if (rangeDataY.SingleRow)
                    {
                        if (!rangeDataX.SingleRow && rangeDataX.RowCount != rangeDataNewX.RowCount)
                        {
                            return FormulaNodeError.RefInstance;
                        }
                    }

                }
                else
                {
                    // Without new x values, predictions are made at the known x values.
                    rangeDataNewX = rangeDataX;
                }
            }
            // Linest without statistics returns an error, a single number for the one-point case,
            // or a row of coefficients with the intercept last.
            IFormulaCalcNode linestRes = Linest(rangeDataY, rangeDataX, relInfo, consts, false, isLog);
            if (linestRes.IsErrorNode)
            {
                return linestRes;
            }
            else if (linestRes.IsNumericNode)
            {
                // In the one-point case the known y value is the base of the prediction. With an
                // intercept, Linest gave slope 0 (1 for the exponential model), so that y value is
                // returned unchanged.
                FormulaCalcNodeDouble yVal = (FormulaCalcNodeDouble)rangeDataY.GetValue(0, 0).ToDoubleValue(relInfo, FormulaValueAcceptedType.NUMERIC);
                if (consts)
                    return yVal;
                // Without an intercept the line runs through the origin: m is the known y, and b
                // is the first new x, or 1 when there is no new x.
                double m = yVal.DoubleValue, b;
                if (rangeDataNewX != null)
                {
                    IFormulaCalcNode tmp = rangeDataNewX.GetValue(0, 0).GetSingleValue(relInfo);
                    if (tmp.IsErrorNode)
                    {
                        return tmp;
                    }
                    FormulaCalcNodeDouble bVal = tmp.ToDoubleValue(relInfo, FormulaValueAcceptedType.NUMERIC);
                    if (bVal == null)
                    {
                        return FormulaNodeError.ValueInstance;
                    }
                    b = bVal.DoubleValue;
                }
                else
                {
                    b = 1;
                }
                if (rangeDataX != null)
                {
                    double aVal = rangeDataX.GetValue(0, 0).ToDoubleValue(relInfo, FormulaValueAcceptedType.NUMERIC).DoubleValue;
                    if (aVal == 0) return linestRes;
                    // The slope is y / x: y 6 at x 2 with new x 5 gives 6 / 2 × 5 = 15, and the
                    // exponential model gives 6^(5/2). A zero known x returns Linest's result,
                    // which is 0 or 1 in that case.
                    return new FormulaCalcNodeDouble(isLog ? Math.Pow(m, b / aVal) : m / aVal * b);
                }
                else
                {
                    // Without known x the single point sits at x = 1, so y 6 with new x 5 gives
                    // 30, or 6^5 for the exponential model.
                    return new FormulaCalcNodeDouble(isLog ? Math.Pow(m, b) : m * b);
                }
            }
            else
            {
                IFormulaArray1DWrapper tmp;
                // Row 0 of the Linest array holds the coefficients in reverse variable order,
                // followed by the intercept.
                tmp = ((IFormulaArray2DWrapper)linestRes.NodeValue).GetRow(0);
                // Two entries mean one variable: a is the slope and b the intercept. For the
                // exponential model Linest already exponentiated both, so predictions use b·a^x
                // instead of a·x + b.
                if (tmp.Length == 2)
                {
                    double a, b;
                    a = ((FormulaCalcNodeDouble)tmp.ToCalcNode(0)).DoubleValue;
                    b = ((FormulaCalcNodeDouble)tmp.ToCalcNode(1)).DoubleValue;
                    if (rangeDataNewX != null)
                    {
                        // Only the first new x cell is checked here: an error is returned as is,
                        // and any other non-number gives #VALUE!.
                        linestRes = rangeDataNewX.GetValue(0, 0).GetSingleValue(relInfo);
                        if (linestRes.IsErrorNode)
                        {
                            return linestRes;
                        }
                        else if (linestRes.NodeType != FormulaNodeType.Double)
                        {
                            return FormulaNodeError.ValueInstance;
                        }
                        else
                        {
                            // useRange predicts for every cell of the new x range. The whole range
                            // is converted to doubles first, any non-numeric cell gives #VALUE!,
                            // and the output grid keeps the same shape: a 2, b 1 and new x {1, 3}
                            // give {3, 7}.
                            if (useRange)
                            {

                                int column = rangeDataNewX.ColumnCount;
                                double[][] arr = new double[rangeDataNewX.RowCount][];
                                for (int i = 0; i < arr.Length; i++)
                                {
                                    arr[i] = new double[column];
                                }
                                rangeDataNewX.ResetIterator();
                                FormulaValueOptions options = new FormulaValueOptions();
                                options.AcceptedType = FormulaValueAcceptedType.NUMERIC;
                                options.ErrorOnReject = FormulaNodeError.ValueInstance;
                                options.SetErrorOnError(true, FormulaNodeError.ValueInstance);
                                linestRes = rangeDataNewX.ToDoubleArray(arr, relInfo, options);
                                if(linestRes != null)
                                {
                                    return FormulaNodeError.ValueInstance;
                                }
                                double[][] d = new double[arr.Length][];
                                for (int i = 0; i < d.Length; i++)
                                {
                                    var r = arr[i];
                                    double[] row = new double[r.Length];
                                    d[i] = row;
                                    for (int j = 0; j < r.Length; j++)
                                    {
                                        row[j] = isLog ? Math.Pow(a, r[j]) * b : a * r[j] + b;
                                    }
                                }
                                return new FormulaCalcNodeArray2D(new FormulaArray2DDouble(d), RefMode.Value, FormulaNodeType.Function, false);
                            }
                            else
                            {

                                // A single prediction from the first new x cell: a 2, b 1 and x 3
                                // give 7; with the exponential model, a 2 and b 3 give 3·2^3 = 24.
                                return new FormulaCalcNodeDouble(isLog ? Math.Pow(a, ((FormulaCalcNodeDouble)linestRes).DoubleValue) * b : a * ((FormulaCalcNodeDouble)linestRes).DoubleValue + b);
                            }
                        }
                        
                    }
                    else
                    {
                        // Without any x values the known x are 1, 2, 3 and so on, taken row by row
                        // over the shape of y. A 2×2 y range therefore gets predictions at 1, 2, 3
                        // and 4 in the same layout.
                        double[][] rs = new double[rangeDataY.RowCount][];
                        int column = rangeDataY.ColumnCount;
                        int start = 1;
                        for (int i = 0; i < rs.Length; i++)
                        {
                            double[] r = new double[column];
                            rs[i] = r;
                            for (int j = 0; j < r.Length; j++)
                            {
                                r[j] = isLog ? Math.Pow(a, start) * b : a * start + b;
                                start++;
                            }
                        }
                        return new FormulaCalcNodeArray2D(new FormulaArray2DDouble(rs), RefMode.Value, FormulaNodeType.Function, false);
                    }
                }
                else
                {
                    // More than two entries mean several variables. The intercept is the last
                    // entry, and variable i's coefficient sits at index Length − 2 − i.
                    double[][] yArr;
                    int xIndex = tmp.Length - 3;
                    // Without new x values, a 1, 2, … n sequence laid out like y stands in for
                    // them.
                    if (rangeDataNewX == null)
                    {
                        double[] arr;
                        if (rangeDataY.SingleRow)
                        {
                            arr = new double[rangeDataY.ColumnCount];
                        }
                        else
                        {
                            arr = new double[rangeDataY.RowCount];
                        }
                        for (int i = 0; i < arr.Length; i++)
                        {
                            arr[i] = i + 1;
                        }
                        rangeDataNewX = new RangeDataWrapperArray1D(RefMode.Value, FormulaNodeType.Function, new FormulaArray1DDouble(arr), rangeDataY.SingleRow, 0, arr.Length, FormulaCalcNodeNull.Instance, 0, false, false);
                    }
                    if (!useRange)
                    {
                        // The prediction starts from the intercept. Each variable then adds its
                        // term, or for the exponential model multiplies by coefficient^x.
                        double m = ((FormulaCalcNodeDouble)tmp.ToCalcNode(tmp.Length - 1)).DoubleValue;
                        bool row;
                        int count;
                        // With y in one row the variables run down the rows of new x, so values
                        // are read down column 0; otherwise they are read across row 0.
                        if (rangeDataY.SingleRow)
                        {
                            row = true;
                            count = rangeDataNewX.RowCount;
                        }
                        else
                        {
                            row = false;
                            count = rangeDataNewX.ColumnCount;
                        }
                        for (int i = 0; i < count; i++)
                        {
                            linestRes = (row ? rangeDataNewX.GetValue(i, 0) : rangeDataNewX.GetValue(0, i)).GetSingleValue(relInfo);
                            if (linestRes.IsErrorNode)
                            {
                                return linestRes;
                            }
                            if (linestRes.NodeType != FormulaNodeType.Double)
                            {
                                return FormulaNodeError.ValueInstance;
                            }
                            if (isLog)
                            {
                                // With row 0 = [m2, m1, b], Length is 3, so variable 0 uses index
                                // 1 (m1) and variable 1 uses index 0 (m2).
                                m *= Math.Pow(((FormulaCalcNodeDouble)tmp.ToCalcNode(tmp.Length - 2 - i)).DoubleValue, ((FormulaCalcNodeDouble)linestRes).DoubleValue);
                            }
                            else
                            {
                                m += ((FormulaCalcNodeDouble)tmp.ToCalcNode(tmp.Length - 2 - i)).DoubleValue * ((FormulaCalcNodeDouble)linestRes).DoubleValue;
                            }

                        }
                        return new FormulaCalcNodeDouble(m);
                    }
                    else
                    {
                        // useRange reads all new x cells into a grid, and any non-numeric cell
                        // gives #VALUE!.
                        yArr = new double[rangeDataNewX.RowCount][];
                        int column = rangeDataNewX.ColumnCount;
                        for (int i = 0; i < yArr.Length; i++)
                        {
                            yArr[i] = new double[column];
                        }
                        rangeDataNewX.ResetIterator();
                        FormulaValueOptions options = new FormulaValueOptions();
                        options.AcceptedType = FormulaValueAcceptedType.NUMERIC;
                        options.ErrorOnReject = FormulaNodeError.ValueInstance;
                        options.SetErrorOnError(true, FormulaNodeError.ValueInstance);
                        linestRes = rangeDataNewX.ToDoubleArray(yArr, relInfo, options);
                        if (linestRes != null)
                        {
                            return FormulaNodeError.ValueInstance;
                        }
                        double[] temp = new double[tmp.Length - 1];
                        //计算b
                        for (int i = 0; i < tmp.Length - 1; i++)
                        {
                            // temp puts the coefficients back into natural variable order, temp[i]
                            // for variable i.
                            temp[i] = ((FormulaCalcNodeDouble)tmp.ToCalcNode(tmp.Length - 2 - i)).DoubleValue;
                        }
                        //计算截距
                        double constValue = ((FormulaCalcNodeDouble)tmp.ToCalcNode(tmp.Length - 1)).DoubleValue;
                        // With y in one row, each column of new x is one observation and row j
                        // holds variable j, giving one prediction per column. Otherwise each row
                        // is an observation with its variables across the columns.
                        if (rangeDataY.SingleRow)
                        {
                            double[] arr = new double[column];
                            for (int i = 0; i < column; i++)
                            {
                                double val = constValue;
                                if (isLog)
                                {
                                    for (int j = 0; j < yArr.Length; j++)
                                    {
                                        val *= Math.Pow(temp[j], yArr[j][i]);
                                    }
                                }
                                else
                                {
                                    for (int j = 0; j < yArr.Length; j++)
                                    {
                                        val += temp[j] * yArr[j][i];
                                    }
                                }

                                arr[i] = val;
                            }
                            return new FormulaCalcNodeArray1D(new FormulaArray1DDouble(arr), false, 0, arr.Length, 0, 1, FormulaCalcNodeNull.Instance, RefMode.Value, FormulaNodeType.Function, false);
                        }
                        else
                        {
                            // One prediction per row of new x. The two branches build their 1D
                            // results with opposite values of the second constructor flag.
                            double[] arr = new double[yArr.Length];
                            for (int i = 0; i < yArr.Length; i++)
                            {
                                var temp1 = yArr[i];
                                double val = constValue;
                                if (isLog)
                                {
                                    for (int j = 0; j < temp1.Length; j++)
                                    {
                                        val *= Math.Pow(temp[j], temp1[j]);
                                    }
                                }
                                else
                                {
                                    for (int j = 0; j < temp1.Length; j++)
                                    {
                                        val += temp[j] * temp1[j];
                                    }
                                }

                                arr[i] = val;
                            }
                            return new FormulaCalcNodeArray1D(new FormulaArray1DDouble(arr), true, 0, arr.Length, 0, 1, FormulaCalcNodeNull.Instance, RefMode.Value, FormulaNodeType.Function, false);
                        }


                    }
                }

            }
            
        }

        /// <summary>
        /// 计算线性近似系数
        /// </summary>
        /// <param name="rangeDataY">已知y数组</param>
        /// <param name="rangeDataX">已知x数组</param>
        /// <param name="relInfo">计算上下文发（含当前计算单元格）</param>
        /// <param name="consts">截距，\true为常量 \false为0</param>
        /// <param name="stats">附加信息，\为true时，会计算线性拟合的相关统计信息</param>
        /// <param name="isLog">线性、指数模型标记</param>
        /// <returns>线性近似系数数组</returns>
        public static IFormulaCalcNode Linest(IRangeDataWrapperFormulaNode rangeDataY, IRangeDataWrapperFormulaNode rangeDataX, FormulaCalcRelInfo relInfo, bool consts, bool stats, bool isLog)
        {
            // rowCount starts as the row count of y and becomes the number of observations.
            int rowCount = rangeDataY.RowCount;
            double[] y, yy;
            double[][] x, yx;
            bool flag = false;
            // Only numbers are accepted when reading ranges; rejected values and error values both
            // turn into #VALUE!.
            FormulaValueOptions options = new FormulaValueOptions();
            options.AcceptedType = FormulaValueAcceptedType.NUMERIC;
            options.ErrorOnReject = FormulaNodeError.ValueInstance;
            options.SetErrorOnError(true, FormulaNodeError.ValueInstance);
            if (rowCount > 1)
            {
                if (rangeDataX != null)
                {
                    // Known x must have as many rows as known y, otherwise #REF!.
                    if (rangeDataX.RowCount != rowCount)
                        return FormulaNodeError.RefInstance;
                    // A y grid with several rows and columns needs an x grid of the same shape.
                    // Both are flattened, so the fit has one variable over all cells: 3×2 ranges
                    // give 6 points.
                    if (rangeDataY.ColumnCount > 1)
                    {
                        if (rangeDataX.ColumnCount != rangeDataY.ColumnCount)
                        {
                            return FormulaNodeError.RefInstance;
                        }

                        rowCount *= rangeDataY.ColumnCount;
                        y = new double[rowCount];
                        rangeDataY.ResetIterator();
                        IFormulaCalcNode temp;
                        temp = rangeDataY.ToDoubleArray(y, relInfo, options);
                        if (temp.IsErrorNode)
                        {
                            return temp;
                        }
                        double[] m1 = new double[rowCount];
                        rangeDataX.ResetIterator();
                        temp = rangeDataX.ToDoubleArray(m1, relInfo, options);
                        if (temp.IsErrorNode)
                        {
                            return temp;
                        }
                        x = new double[][] { m1 };
                    }
                    else
                    {
                        // With y in one column, each x row is an observation and each x column a
                        // variable. flag tells LinestQR that x is laid out as
                        // x[observation][variable].
                        y = new double[rowCount];
                        rangeDataY.ResetIterator();
                        IFormulaCalcNode temp;
                        temp = rangeDataY.ToDoubleArray(y, relInfo, options);
                        if (temp.IsErrorNode)
                        {
                            return temp;
                        }
                        x = new double[rowCount][];
                        int column = rangeDataX.ColumnCount;
                        for (int i = 0; i < rowCount; i++)
                        {
                            x[i] = new double[column];
                        }
                        rangeDataX.ResetIterator();
                        temp = rangeDataX.ToDoubleArray(x, relInfo, options);
                        if (temp != null)
                        {
                            return temp;
                        }
                        flag = true;
                    }
                }
                else
                {
                    // Without known x, the x values are 1, 2, … n.
                    y = new double[rangeDataY.DataCount];
                    rangeDataY.ResetIterator();
                    IFormulaCalcNode temp;
                    temp = rangeDataY.ToDoubleArray(y, relInfo, options);
                    if (temp.IsErrorNode)
                    {
                        return temp;
                    }
                    double[] m1 = new double[y.Length];
                    for (int i = 0; i < m1.Length; i++)
                    {
                        m1[i] = i + 1;
                    }
                    x = new double[][] { m1 };
                }

            }
            else
            {
                // With y in one row, observations run across the columns. x needs the same column
                // count, and each x row becomes one variable, laid out as
                // x[variable][observation].
                rowCount = rangeDataY.ColumnCount;
                if (rangeDataX != null)
                {
                    if (rangeDataX.ColumnCount != rowCount)
                        return FormulaNodeError.RefInstance;
                    y = new double[rowCount];
                    rangeDataY.ResetIterator();
                    IFormulaCalcNode temp;
                    temp = rangeDataY.ToDoubleArray(y, relInfo, options);
                    if (temp.IsErrorNode)
                    {
                        return temp;
                    }
                    x = new double[rangeDataX.RowCount][];
                    for (int i = 0; i < x.Length; i++)
                    {
                        x[i] = new double[rowCount];
                    }
                    rangeDataX.ResetIterator();
                    temp = rangeDataX.ToDoubleArray(x, relInfo, options);
                    if (temp != null)
                    {
                        return temp;
                    }
                }
                else
                {
                    y = new double[rowCount];
                    rangeDataY.ResetIterator();
                    IFormulaCalcNode temp;
                    temp = rangeDataY.ToDoubleArray(y, relInfo, options);
                    if (temp.IsErrorNode)
                    {
                        return temp;
                    }
                    double[] m1 = new double[y.Length];
                    for (int i = 0; i < m1.Length; i++)
                    {
                        m1[i] = i + 1;
                    }
                    x = new double[][] { m1 };
                }
            }
            if (isLog)
            {
                //校验并计算指数模型参数
                for (int i = 0; i < y.Length; i++)
                {
                    // The exponential model fits ln y, so every y must be positive; any zero or
                    // negative value gives #NUM!.
                    if (y[i] <= 0) { return FormulaNodeError.NumInstance; }
                    y[i] = Math.Log(y[i]);
                }
            }
            // A single observation is handled without LinestQR. Without an intercept and with a
            // non-zero x the slope is y / x: y 6 at x 2 gives 3, and the exponential model gives
            // exp(ln y)^(1/x), so y 8 at x 3 gives 2. With an intercept or a zero x the result is
            // 0, or 1 for the exponential model.
            if (y.Length == 1)
            {
                if (!consts && x[0][0] != 0)
                {
                    return new FormulaCalcNodeDouble(isLog ? Math.Pow(Math.Exp(y[0]), 1 / x[0][0]) : y[0] / x[0][0]);
                }
                else
                {
                    return isLog ? FormulaCalcNodeDouble.VALUENODE_ONE : FormulaCalcNodeDouble.VALUENODE_ZERO;
                }
            }
            // flag is passed as the layout of x.
            IFormulaArray1DWrapper[] arr2 = LinestQR(y, x, flag, consts, stats);
            if (isLog)
            {
                // Only row 0, the coefficients, is exponentiated for the exponential model. The
                // intercept is included, so a forced intercept of 0 becomes 1.
                double[] arr3 = ((FormulaArray1DDouble)arr2[0]).InnerArray;
                for (int i = 0; i < arr3.Length; i++)
                {
                    arr3[i] = Math.Exp(arr3[i]);
                }
            }
            // Rows 2 to 4 of the statistics hold two values each, while the width is taken from
            // row 0; the #N/A node is passed alongside the rows.
            return new FormulaCalcNodeArray2D(new FormulaArray2DOf1Ds(arr2), 0, arr2.Length, 0, arr2[0].Length, FormulaNodeError.NAInstance, RefMode.Value, FormulaNodeType.Function, false);
        }

        /// <summary>
        /// Solves least squares for y by QR. colVector true means x is x[observation][variable];
        /// otherwise x is x[variable][observation]. With consts, a row of ones is added for the
        /// intercept. Variables that R's diagonal shows as dependent are dropped and reported with
        /// coefficient 0. Returns one row of k + 1 values, or five rows when stats is set.
        /// </summary>
        private static IFormulaArray1DWrapper[] LinestQR(double[] y, double[][] x, bool colVector, bool consts, bool stats)
        {
            int n = y.Length;
            int k, kInv;
            int[] varLinkOrNull;
            if (colVector)
            {
                // k counts the variables given, without the intercept row, and the coefficient row
                // has k + 1 cells.
                k = x[0].Length;
                if (consts)
                {
                    // Builds a variable-major matrix with the row of ones first, so the intercept
                    // is variable 0, and clears colVector.
                    double[][] dArr = new double[k + 1][];
                    //常数项
                    dArr[0] = new double[n];
                    Internal.Porting.PalArrayUtil.Fill(dArr[0], 0, n, 1);

                    for (int i = 0; i < k; i++)
                    {
                        double[] x0 = new double[n];
                        dArr[i + 1] = x0;
                        for (int h = 0; h < n; h++)
                        {
                            x0[h] = x[h][i];
                        }
                    }
                    x = dArr;
                    colVector = false;
                }
                else if (k > n)
                {
                    // With no intercept and more variables than observations, the matrix is turned
                    // variable-major so that the reduction below can choose rows.
                    x = Transpose(x);
                    colVector = false;
                }
            }
            else
            {
                k = x.Length;
                if (consts)
                {
                    double[][] dArr = new double[k + 1][];
                    dArr[0] = new double[n];
                    Internal.Porting.PalArrayUtil.Fill(dArr[0], 0, n, 1);
                    System.Array.Copy(x, 0, dArr, 1, k);
                    x = dArr;
                }
            }
            // With more variable rows than observations only n can be fitted. GetLinestVariable
            // returns the row indices to keep, and varLinkOrNull[i] remembers which original row
            // became row i.
            if (!colVector && x.Length > n)
            {
                varLinkOrNull = QRDecomposition.GetLinestVariable(x, consts);
                double[][] tempMatrix = new double[n][];
                for (int i = 0; i < n; i++)
                {
                    tempMatrix[i] = x[varLinkOrNull[i]];
                }
                x = tempMatrix;
            }
            else
            {
                varLinkOrNull = null;
            }
            //获取QR分解结果
            QRDecomposition r = new QRDecomposition(x, !colVector);
            // The QR above is built with the layout flag !colVector. An R diagonal entry below
            // 1E-12 is treated as zero, meaning that variable depends linearly on the ones before
            // it.
            double[] diagR = r.RDiag;
            IntArrayList varElimList = null;
            for (int i = 0; i < diagR.Length; i++)
            {
                // At the first such entry the variables are copied variable-major, factored again
                // and every zero diagonal position recorded, and then the loop stops.
                if (Math.Abs(diagR[i]) < 1E-12)
                {
                    double[][] varArr;
                    if (colVector)
                    {
                        varArr = new double[k][];
                        for (int i1 = 0; i1 < k; i1++)
                        {
                            double[] x0 = new double[n];
                            varArr[i1] = x0;
                            for (int j = 0; j < n; j++)
                            {
                                x0[j] = x[j][i1];
                            }
                        }
                    }
                    else if (consts)
                    {
                        //变量去除, 保证数据顺序(行代表数据，列代表变量)
                        varArr = new double[x.Length][];
                        // Reverses the variable order but keeps the row of ones first: rows [1s,
                        // x1, x2, x3] become [1s, x3, x2, x1].
                        varArr[0] = x[0];
                        for (int i1 = 1; i1 < x.Length; i1++)
                        {
                            varArr[i1] = x[x.Length - i1];
                        }
                    }
                    else
                    {
                        //变量去除, 保证数据顺序(行代表数据，列代表变量)
                        varArr = new double[x.Length][];
                        for (int i1 = 0; i1 < x.Length; i1++)
                        {
                            varArr[i1] = x[x.Length - 1 - i1];
                        }
                    }
                    r = new QRDecomposition(varArr, true);
                    diagR = r.RDiag;
                    // Positions are recorded counted from the end of the diagonal, as diagR.Length
                    // − i1 − 1.
                    for (int i1 = diagR.Length - 1; i1 > -1; i1--)
                    {
                        if (Math.Abs(diagR[i1]) < 1E-12)
                        {
                            if (varElimList == null)
                                varElimList = new IntArrayList(diagR.Length - 1);
                            //记录变量
                            varElimList.Add(diagR.Length - i1 - 1);
                        }
                    }
                    // The variable-major copy replaces x with its rows reversed in place, and
                    // colVector is cleared.
                    if (colVector)
                    {
                        x = varArr;
                        for (int i1 = x.Length / 2 - 1; i1 > -1; i1--)
                        {
                            double[] temp = x[i1];
                            x[i1] = x[x.Length - 1 - i1];
                            x[x.Length - 1 - i1] = temp;
                        }
                        colVector = false;
                    }
                    break;
                }
            }
            if (varElimList != null)
            {
                if (varLinkOrNull == null)
                {
                    //记录变量链接
                    varLinkOrNull = new int[diagR.Length - varElimList.Count];
                    // Lists the kept row indices from the top down, skipping each eliminated one;
                    // indices below the lowest eliminated position map to themselves. Four rows
                    // with position 1 eliminated give [0, 2, 3].
                    int index1 = varLinkOrNull.Length - 1;
                    int index2 = x.Length - 1;
                    for (int i = varElimList.Count - 1; i > -1; i--)
                    {
                        for (int j = varElimList[i]; j < index2; )
                        {
                            varLinkOrNull[index1--] = index2--;
                        }
                        index2--;
                    }
                    for (; index1 > -1; index1--)
                    {
                        varLinkOrNull[index1] = index1;
                    }
                }
                else
                {
                    // A reduction already happened above, so the same skipping is applied to the
                    // existing link, which keeps the indices pointing into the original rows.
                    int[] varLink = new int[diagR.Length - varElimList.Count];
                    int index1 = varLink.Length - 1;
                    int index2 = varLinkOrNull.Length - 1;
                    for (int i = varElimList.Count - 1; i > -1; i--)
                    {
                        for (int j = varElimList[i]; j < index2; )
                        {
                            varLink[index1--] = varLinkOrNull[index2--];
                        }
                        index2--;
                    }
                    for (; index1 > -1; index1--)
                    {
                        varLink[index1] = varLinkOrNull[index1];
                    }
                    varLinkOrNull = varLink;
                }
                double[][] varArray = new double[varLinkOrNull.Length][];
                if (colVector)
                {
                    for (int i = 0; i < varArray.Length; i++)
                    {
                        for (int j = 0; j < n; j++)
                        {
                            varArray[i][j] = x[j][varLinkOrNull[i]];
                        }
                    }
                    colVector = false;
                }
                else
                {
                    for (int i = 0; i < varArray.Length; i++)
                    {
                        varArray[i] = x[varLinkOrNull[i]];
                    }
                }
                // The kept rows form the new matrix, which is factored again.
                x = varArray;
                r = new QRDecomposition(x, !colVector);
            }

            //求线性系数, 求出的顺序和y的数据顺序相反
            double[][] dR = MMult(MInverse(r.GetR()), r.GetTransposeQ());
            // The coefficients are R⁻¹·Qᵀ·y, computed as a matrix times y. resultArr2[i] belongs
            // to row i of x, so with consts resultArr2[0] is the intercept.
            double[] resultArr2 = new double[dR.Length];
            for (int i = 0; i < dR.Length; i++)
            {
                double[] rRow = dR[i];

                double temp = 0;
                for (int j = 0; j < rRow.Length; j++)
                {
                    temp += rRow[j] * y[j];
                }
                resultArr2[i] = temp;
            }
            // The output row lists the last variable first and the intercept last. For k 2 with
            // consts, resultArr2 [b, m1, m2] gives [m2, m1, b]; without consts the intercept cell
            // is 0.
            double[] resultArr1 = new double[k + 1];
            if (varLinkOrNull != null)
            {
                // Eliminated variables keep coefficient 0. Each kept row's value goes to k − its
                // original index, one place lower when there is no intercept row.
                Internal.Porting.PalArrayUtil.Fill(resultArr1, 0, resultArr1.Length, 0);
                //消除变量的结果数组
                if (consts)
                {
                    for (int i = 0; i < varLinkOrNull.Length; i++)
                    {
                        resultArr1[k - varLinkOrNull[i]] = resultArr2[i];
                    }
                }
                else
                {
                    for (int i = 0; i < varLinkOrNull.Length; i++)
                    {
                        resultArr1[k - varLinkOrNull[i] - 1] = resultArr2[i];
                    }
                }
            }
            else
            {
                if (consts)
                {
                    for (int i = 0; i < resultArr2.Length; i++)
                    {
                        resultArr1[k - i] = resultArr2[i];
                    }
                }
                else
                {
                    resultArr1[k] = 0;
                    for (int i = 0; i < resultArr2.Length; i++)
                    {
                        resultArr1[k - i - 1] = resultArr2[i];
                    }
                }
            }

            if (stats)
            {
                IFormulaArray1DWrapper[] result = new IFormulaArray1DWrapper[5];
                // Rows: 0 coefficients, 1 standard errors, 2 [R², standard error of y], 3 [F,
                // residual degrees of freedom], 4 [regression and residual sums of squares].
                result[0] = new FormulaArray1DDouble(resultArr1);
                //预测y值数组
                double[] yt = new double[n];
                // Predicted y for each observation, from the kept rows of x.
                for (int i = 0; i < n; i++)
                {
                    double temp = 0;
                    if (colVector)
                    {
                        double[] xRow = x[i];
                        for (int j = 0; j < xRow.Length; j++)
                        {
                            temp += resultArr2[j] * xRow[j];
                        }
                    }
                    else
                    {
                        for (int j = 0; j < x.Length; j++)
                        {
                            temp += resultArr2[j] * x[j][i];
                        }
                    }
                    yt[i] = temp;
                }
                //计算总体离差平方和
                double xquared = 0;
                // With an intercept, the regression sum is measured around the mean of y; without
                // one it is the total Σy² minus the residual sum.
                double ssResid = 0;
                if (consts)
                {
                    double averY = SimpleStatisticsCalculator.Average(y, 0, y.Length);
                    for (int i = 0; i < n; i++)
                    {
                        double temp1 = y[i] - yt[i];
                        ssResid += temp1 * temp1;

                        temp1 = yt[i] - averY;
                        xquared += temp1 * temp1;
                    }
                }
                else
                {
                    for (int i = 0; i < n; i++)
                    {
                        double temp1 = y[i];
                        xquared += temp1 * temp1;

                        temp1 -= yt[i];
                        ssResid += temp1 * temp1;
                    }
                    xquared -= ssResid;
                }


                //求ss
                double[] res2 = new double[] { xquared / (xquared + ssResid), 0 };
                // R² = regression / (regression + residual), so 8 and 2 give 0.8. The second cell
                // is filled below, once the degrees of freedom are known.
                result[2] = new FormulaArray1DDouble(res2);
                result[4] = new FormulaArray1DDouble(new double[] { xquared, ssResid });
                // Residual degrees of freedom count the row of ones as a variable: 5 observations
                // with an intercept and one variable give 5 − 2 = 3.
                double df_e = n - x.Length;
                // With no residual degrees of freedom the standard errors are zero, F is #NUM! and
                // df is 0.
                if (df_e <= 0)
                {

                    result[1] = new FormulaArray1DDouble(new double[resultArr1.Length]);
                    result[3] = new FormulaArray1DCalcNode(new IFormulaCalcNode[] { FormulaNodeError.NumInstance, FormulaCalcNodeDouble.VALUENODE_ZERO });
                    return result;
                }
                // A residual of 2 over df 3 gives 0.667, a standard error of y of sqrt(0.667) ≈
                // 0.816, and with k 1 an F of 8 / 1 / 0.667 = 12.
                double ssResidXdf = ssResid / df_e;
                double df_eSqrt = Math.Sqrt(ssResidXdf);
                double f = xquared / k / ssResidXdf;
                res2[1] = df_eSqrt;
                result[3] = new FormulaArray1DDouble(new double[] { f, df_e });
                //计算线性系数的误差
                double[][] vR = MInverse(colVector ? MMult(Transpose(x), x) : MMult(x, Transpose(x)));
                // Standard errors are the square root of each diagonal entry of the inverted
                // cross-product matrix times the residual variance; a singular product gives
                // all-zero errors.
                if (vR == null)
                {
                    result[1] = new FormulaArray1DDouble(new double[resultArr1.Length]);
                    return result;
                }
                if (consts)
                {
                    resultArr1 = new double[resultArr1.Length];
                    result[1] = new FormulaArray1DDouble(resultArr1);
                    if (varLinkOrNull == null)
                    {
                        for (int i = 0; i < vR.Length; i++)
                        {
                            // Row i of vR goes to position vR.Length − 1 − i, so the intercept
                            // from row 0 lands last, matching the coefficient order.
                            resultArr1[vR.Length - i - 1] = Math.Sqrt(vR[i][i] * ssResidXdf);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < vR.Length; i++)
                        {
                            resultArr1[k - varLinkOrNull[i]] = Math.Sqrt(vR[i][i] * ssResidXdf);
                        }
                    }
                }
                else
                {
                    IFormulaCalcNode[] resultArr = new IFormulaCalcNode[resultArr1.Length];
                    result[1] = new FormulaArray1DCalcNode(resultArr);
                    // Without an intercept, its standard-error cell is #N/A.
                    resultArr[k] = FormulaNodeError.NAInstance;
                    if (varLinkOrNull == null)
                    {
                        for (int i = 0; i < vR.Length; i++)
                        {
                            resultArr[vR.Length - i - 1] = new FormulaCalcNodeDouble(Math.Sqrt(vR[i][i] * ssResidXdf));
                        }
                    }
                    else
                    {
                        for (int i = 0; i < vR.Length; i++)
                        {
                            resultArr[k - varLinkOrNull[i] - 1] = new FormulaCalcNodeDouble(Math.Sqrt(vR[i][i] * ssResidXdf));
                        }
                    }
                }
                return result;

            }
            else
            {
                return new IFormulaArray1DWrapper[] { new FormulaArray1DDouble(resultArr1) };
            }


        }
        /// <summary>
        /// Fits with an intercept by centered normal equations instead of QR, with x as
        /// x[observation][variable]. Each row has k + 1 cells, coefficients reversed and intercept
        /// last, and there are five rows when stats is set.
        /// </summary>
        private static IFormulaCalcNode[][] LinestTrue(double[] y, double[][] x, bool stats)
        {
            IFormulaCalcNode[][] returnArr = new IFormulaCalcNode[stats ? 5 : 1][];
            int n = y.Length;
            int k = x[0].Length;
            double averY = SimpleStatisticsCalculator.Average(y, 0, y.Length);
            for (int i = 0; i < returnArr.Length; i++)
            {
                returnArr[i] = new IFormulaCalcNode[k + 1];
            }
            double[] averX = new double[k];
            for (int i = 0; i < k; i++)
            {
                double temp = 0;
                for (int j = 0; j < n; j++)
                {
                    temp += x[j][i];
                }
                averX[i] = temp / n;
            }
            // Centered cross-products of x, and of x with y, form the normal equations that
            // Coefficient solves.
            double[][] vx = RegressionX(x, averX);
            double[] vy = RegressionY(x, averX, y, averY);
            //求得额线性方程参数集
            double[] r = Coefficient(vy, vx);
            //求方程参数①截距
            double b = averY;
            // Intercept = mean y − Σ coefficient × mean x, so mean y 5, mean x 2 and slope 2 give
            // 1.
            for (int i = 0; i < averX.Length; i++)
            {
                b -= r[i] * averX[i];
            }
            returnArr[0][k] = new FormulaCalcNodeDouble(b);
            for (int i = 0; i < k; i++)
            {
                returnArr[0][i] = new FormulaCalcNodeDouble(r[k - i - 1]);
            }
            if (!stats)
            {
                return returnArr;
            }

            //求测量的未知数y的数组
            double[] calY = new double[n];
            for (int i = 0; i < n; i++)
            {
                calY[i] = 0;
                for (int u = 0; u < k; u++)
                {
                    calY[i] += r[u] * x[i][u];
                }
                calY[i] += b;
            }
            //计算总体离差平方和
            double xquared = 0;
            // Residual sum and regression sum around the mean of y, both from the fitted values
            // calY.
            double ssresid = 0;
            for (int i = 0; i < n; i++)
            {
                ssresid += (y[i] - calY[i]) * (y[i] - calY[i]);
                xquared += (calY[i] - averY) * (calY[i] - averY);
            }
            //计算df
            double df = n - k - 1;
            //ssresid / df
            double ssresids = ssresid / df;
            // Degrees of freedom are n − k − 1; the standard error of y is the square root of
            // residual / df.
            double df2 = Math.Sqrt(ssresids);
            // Only cell 1 of row 2 is set here; cell 0 receives R² at the end.
            for (int i = 0; i < returnArr[2].Length; i++)
            {
                switch (i)
                {
                    case 1:
                        returnArr[2][i] = new FormulaCalcNodeDouble(df2);
                        break;
                }
            }
            // Design matrix with a leading column of ones, so row 0 of its inverted cross-product
            // belongs to the intercept and is written last by the reversed index.
            double[][] xxx = new double[x.Length][];
            for (int i = 0; i < x.Length; i++)
            {
                xxx[i] = new double[x[i].Length + 1];
                for (int j = 0; j < x[i].Length + 1; j++)
                {
                    if (j == 0)
                    {
                        xxx[i][j] = 1;
                    }
                    else
                    {
                        xxx[i][j] = x[i][j - 1];
                    }
                }
            }
            double[][] transform = Transpose(xxx);
            double[][] xxxxx = MMult(transform, xxx);
            double[][] inverse = MInverse(xxxxx);
            if (inverse != null)
            {
                for (int i = 0; i < inverse.Length; i++)
                {
                    for (int j = 0; j < inverse[i].Length; j++)
                    {
                        if (i == j)
                        {
                            double xx = inverse[i][j] * ssresids;
                            xx = Math.Sqrt(xx);
                            returnArr[1][inverse.Length - i - 1] = new FormulaCalcNodeDouble(xx);
                        }
                    }
                }
            }


            // F = regression / k / residual variance; rows 3 and 4 then get F with df, and the two
            // sums.
            double f = xquared / k / ssresids;

            returnArr[3][0] = new FormulaCalcNodeDouble(f);
            returnArr[3][1] = new FormulaCalcNodeDouble(df);
            returnArr[4][0] = new FormulaCalcNodeDouble(xquared);
            returnArr[4][1] = new FormulaCalcNodeDouble(ssresid);
            returnArr[2][0] = new FormulaCalcNodeDouble(xquared / (xquared + ssresid));
            return returnArr;

        }
        /// <summary>
        /// Fits through the origin by solving the normal equations (XᵀX)·z = Xᵀy, with x as
        /// x[observation][variable]; the intercept cell is 0.
        /// </summary>
        private static IFormulaCalcNode[][] LinestFalse(double[] y, double[][] x, bool stats)
        {
            IFormulaCalcNode[][] returnArr = new IFormulaCalcNode[stats ? 5 : 1][];
            int n = y.Length;
            int k = x[0].Length;
            for (int i = 0; i < returnArr.Length; i++)
            {
                returnArr[i] = new IFormulaCalcNode[k + 1];
            }
            // a is XᵀX and b is Xᵀy, each entry summed over all n observations.
            double[][] a = new double[k][];
            for (int i = 0; i < k; i++)
            {
                a[i] = new double[k];
                for (int j = 0; j < k; j++)
                {
                    double temp = 0;
                    for (int w = 0; w < n; w++)
                    {
                        temp += x[w][j] * x[w][i];
                    }
                    a[i][j] = temp;
                }
            }
            double[] b = new double[k];
            for (int i = 0; i < k; i++)
            {
                b[i] = 0;
                for (int w = 0; w < n; w++)
                {
                    b[i] += y[w] * x[w][i];
                }
            }
            //求得额线性方程参数集
            double[] z = Coefficient(b, a);
            // No intercept, so the last cell is 0 and the coefficients fill the rest in reverse
            // order.
            returnArr[0][k] = new FormulaCalcNodeDouble(0);
            for (int i = 0; i < k; i++)
            {
                returnArr[0][i] = new FormulaCalcNodeDouble(z[k - i - 1]);
            }
            if (!stats)
            {
                return returnArr;
            }
            //求测量的未知数y的数组
            double[] d = new double[n];
            for (int i = 0; i < n; i++)
            {
                d[i] = 0;
                for (int w = 0; w < k; w++)
                {
                    d[i] += z[w] * x[i][w];
                }
            }
            double[] l = new double[k];
            for (int i = 0; i < k; i++)
            {
                double temp = 0;
                for (int w = 0; w < n; w++)
                {
                    temp += x[w][i];
                }
                l[i] = temp / n;
            }

            // m accumulates the residual sum of squares and cn the total Σy².
            double m = 0, cn = 0;
            for (int i = 0; i < n; i++)
            {
                m += (y[i] - d[i]) * (y[i] - d[i]);
                cn += y[i] * y[i];
            }
            // Degrees of freedom are n − k, since no intercept is estimated.
            double df = n - k;
            double df2 = m / df;
            double df3 = Math.Sqrt(df2);
            for (int i = 0; i < returnArr[2].Length; i++)
            {
                switch (i)
                {
                    case 1:
                        returnArr[2][i] = new FormulaCalcNodeDouble(df3);
                        break;
                }
            }
            double[][] xx = new double[x.Length][];
            for (int i = 0; i < x.Length; i++)
            {
                xx[i] = new double[x[i].Length];
                for (int j = 0; j < x[i].Length; j++)
                {
                    xx[i][j] = x[i][j];
                }
            }
            double[][] xxT = Transpose(xx);
            double[][] xxX = MMult(xxT, xx);
            double[][] xxXXT = MInverse(xxX);
            if (xxXXT != null)
            {
                for (int i = 0; i < xxXXT.Length; i++)
                {
                    for (int j = 0; j < xxXXT[i].Length; j++)
                    {
                        if (i == j)
                        {
                            double n1 = xxXXT[i][j] * df2;
                            n1 = Math.Sqrt(n1);
                            returnArr[1][xxXXT.Length - i - 1] = new FormulaCalcNodeDouble(n1);
                        }
                    }
                }
            }
            // The regression sum is Σy² minus the residual, as in the no-intercept branch of
            // LinestQR.
            double ssRegress = cn - m;
            double f = ssRegress / k / df2;

            returnArr[3][0] = new FormulaCalcNodeDouble(f);
            returnArr[3][1] = new FormulaCalcNodeDouble(df);
            returnArr[4][0] = new FormulaCalcNodeDouble(ssRegress);
            returnArr[4][1] = new FormulaCalcNodeDouble(m);
            returnArr[2][0] = new FormulaCalcNodeDouble(ssRegress / (ssRegress + m));
            return returnArr;
        }

        /// <summary>
        /// Returns the k×k matrix whose entry (i, j) is Σ(x[u][i] − vx[i])·(x[u][j] − vx[j]) over
        /// all observations u, with vx holding the column means.
        /// </summary>
        private static double[][] RegressionX(double[][] x, double[] vx)
        {
            int n = x.Length;
            int k = x[0].Length;
            double[][] xTx = new double[k][];
            for (int i = 0; i < k; i++)
            {
                xTx[i] = new double[k];
                for (int j = 0; j < k; j++)
                {
                    double temp = 0;
                    for (int u = 0; u < n; u++)
                    {
                        temp += (x[u][i] - vx[i]) * (x[u][j] - vx[j]);
                    }
                    xTx[i][j] = temp;
                }
            }
            return xTx;
        }
        /// <summary>
        /// Entry i is Σ(x[j][i] − vx[i])·(y[j] − vy), the centered cross-product of variable i with
        /// y.
        /// </summary>
        private static double[] RegressionY(double[][] x, double[] vx, double[] y, double vy)
        {
            int n = x.Length;
            int k = x[0].Length;
            double[] xTy = new double[k];
            for (int i = 0; i < k; i++)
            {
                xTy[i] = 0;
                for (int j = 0; j < n; j++)
                {
                    xTy[i] += (x[j][i] - vx[i]) * (y[j] - vy);
                }
            }
            return xTy;
        }
        private static double[] Coefficient(double[] y, double[][] x)
        {
            // Appends y as the last column of the square part of x and solves with Gauss; only the
            // first x[0].Length rows of x are used.
            int n = x[0].Length;
            double[][] arr = new double[n][];
            for (int i = 0; i < n; i++)
            {
                arr[i] = new double[n + 1];
                for (int j = 0; j < n; j++)
                {
                    arr[i][j] = x[i][j];
                }
                arr[i][n] = y[i];
            }
            double[] resultArr = Gauss(arr);
            return resultArr;
        }
        /// <summary>
        /// Solves the augmented system a in place by forward elimination with partial pivoting,
        /// then back substitution. [[2, 1, 5], [1, 3, 5]] becomes [[2, 1, 5], [0, 2.5, 2.5]],
        /// giving s = [2, 1].
        /// </summary>
        private static double[] Gauss(double[][] a)
        {
            int n = a.Length;
            int n1 = a[0].Length;
            double[] s = new double[n];
            int i = 0, j;
            for (i = 0; i < n; i++)
            {
                int k = i;
                // Picks the row with the largest magnitude in column i at or below the diagonal,
                // then swaps it into row i.
                double m1 = a[i][i];
                for (j = i; j < n; j++)
                {
                    if (Math.Abs(m1) < Math.Abs(a[j][i]))
                    {
                        m1 = a[j][i];
                        k = j;
                    };
                };
                for (j = 0; j < n1; j++)
                {
                    double t = a[i][j];
                    a[i][j] = a[k][j];
                    a[k][j] = t;
                };
                for (j = i + 1; j < n; j++)
                {
                    // Rows already holding 0 in the pivot column are left as they are.
                    if (a[j][i] != 0)
                    {
                        double s1 = -(a[j][i] / m1);
                        for (k = 0; k < n1; k++)
                        {
                            a[j][k] = a[j][k] + a[i][k] * s1;
                        };
                    };
                }
            }
            for (i = n - 1; i >= 0; i--)
            {
                // A diagonal entry below 5E-14 in magnitude is treated as zero, and that unknown
                // is set to 1 instead of dividing.
                if (Math.Abs(a[i][i]) < 5E-14)
                    s[i] = 1;
                else
                {
                    // The last row has a single unknown, so it is the right-hand side over its
                    // diagonal.
                    if (i == n - 1) //处理单个
                        s[i] = a[i][n1 - 1] / a[i][i];
                    else
                    {
                        double s1 = 0;
                        for (j = i + 1; j < n1 - 1; j++)
                        {
                            s1 = s1 + a[i][j] * s[j];
                        }
                        s[i] = (a[i][n1 - 1] - s1) / a[i][i]; //方程的解
                    }

                }
            }
            return s;
        }
        /// <summary>
        /// 计算转置矩阵
        /// </summary>
        /// <param name="a">矩阵</param>
        /// <returns>转置矩阵</returns>
        public static double[][] Transpose(double[][] a)
        {
            // Returns null for null input. The column count is taken from the first row, and a 2×3
            // matrix becomes 3×2.
            if (a == null) return null;
            int rows = a.Length;
            int cols = a[0].Length;
            double[][] arr = new double[cols][];
            for (int i = 0; i < cols; i++)
            {
                arr[i] = new double[rows];
            }
            for (int i = 0; i < cols; i++)
            {
                for (int j = 0; j < rows; j++)
                {
                    arr[i][j] = a[j][i];
                }
            }
            return arr;
        }

        /// <summary>
        /// 计算矩阵乘积
        /// </summary>
        /// <param name="a">矩阵a</param>
        /// <param name="b">矩阵b</param>
        /// <returns>矩阵的乘积</returns>
        public static double[][] MMult(double[][] a, double[][] b)
        {
            // Returns null when either input is null or a has more columns than b has rows; when a
            // has fewer, only the first cal1 rows of b are used. [[1, 2]]·[[3], [4]] gives [[11]].
            if (a == null || b == null) return null;
            int rows1 = a.Length;
            int cal1 = a[0].Length;
            int cal2 = b[0].Length;
            if (cal1 > b.Length) return null;
            double[][] arr = new double[rows1][];
            for (int i = 0; i < rows1; i++)
            {
                arr[i] = new double[cal2];
            }
            for (int i = 0; i < rows1; i++)
            {
                for (int j = 0; j < cal2; j++)
                {
                    double temp = 0;
                    for (int k = 0; k < cal1; k++)
                    {
                        temp += a[i][k] * b[k][j];
                    }
                    arr[i][j] = temp;
                }
            }
            return arr;
        }
        /// <summary>
        /// 计算矩阵逆
        /// </summary>
        /// <param name="data">矩阵</param>
        /// <returns>矩阵的逆</returns>
        public static double[][] MInverse(double[][] data)
        {
            // Gauss–Jordan inversion on [A | I], twice the column count wide, returning the right
            // half. The row count comes from data.Length, so a square matrix is expected, and null
            // is returned when a zero pivot is met.
            double[][] result = new double[data.Length][];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = new double[data[0].Length + data[0].Length];
                for (int j = 0; j < result[i].Length; j++)
                {
                    if (j < data[0].Length)
                    {
                        result[i][j] = data[i][j];
                    }
                    else
                    {
                        if (j == i + data[0].Length)
                        {
                            result[i][j] = 1;
                        }
                    }
                }
            }
            int rows = result.Length;
            int cols = result[0].Length;
            int currentIndex = 1;
            //做行变换到阶梯形矩阵
            while (true)
            {
                //找最大值
                double max = Math.Abs(result[currentIndex - 1][currentIndex - 1]);
                // Partial pivoting: the row with the largest magnitude in the current column is
                // swapped up to the pivot row.
                int index = currentIndex - 1;
                for (int i = currentIndex - 1; i < rows; i++)
                {
                    if (Math.Abs(result[i][currentIndex - 1]) > max)
                    {
                        max = Math.Abs(result[i][currentIndex - 1]);
                        index = i;
                    }
                }
                //调整行数避免最大值在除数上
                if (index != currentIndex - 1)
                {
                    for (int i = 0; i < cols; i++)
                    {
                        double temp = result[currentIndex - 1][i];
                        result[currentIndex - 1][i] = result[index][i];
                        result[index][i] = temp;
                    }
                }
                //行变换
                for (int i = currentIndex; i < rows; i++)
                {
                    // Only an exact 0 pivot counts as singular and returns null.
                    if (result[currentIndex - 1][currentIndex - 1] == 0)
                    {
                        //行列式为0的单方阵的逆矩阵是不存在的
                        return null;
                    }
                    double temp = result[i][currentIndex - 1] / result[currentIndex - 1][currentIndex - 1];
                    for (int j = 0; j < cols; j++)
                    {
                        result[i][j] -= (temp * result[currentIndex - 1][j]);
                    }
                }
                if (++currentIndex > result.Length)
                {
                    break;
                }
            }
            //做逆向行变换，消去除对角线以外的元素
            currentIndex = result.Length - 2;
            while (true)
            {
                for (int i = currentIndex; i >= 0; i--)
                {
                    if (result[currentIndex + 1][currentIndex + 1] == 0)
                    {
                        //行列式为0的单方阵的逆矩阵是不存在的
                        return null;
                    }
                    double temp = result[i][currentIndex + 1] / result[currentIndex + 1][currentIndex + 1];
                    for (int j = 0; j < cols; j++)
                    {
                        result[i][j] -= (temp * result[currentIndex + 1][j]);
                    }
                }
                if (--currentIndex < 0)
                {
                    break;
                }
            }
            //变成对角矩阵
            for (int i = 0; i < rows; i++)
            {
                // Scales each row by its diagonal so the left half becomes the identity; a zero
                // diagonal returns null.
                double temp = result[i][i];
                if (temp == 0)
                {
                    //行列式为0的单方阵的逆矩阵是不存在的
                    return null;
                }
                for (int j = 0; j < cols; j++)
                {
                    result[i][j] /= temp;
                }
            }
            //获取逆矩阵
            double[][] resultArr = new double[data.Length][];
            for (int i = 0; i < rows; i++)
            {
                resultArr[i] = new double[rows];
                for (int j = 0; j < rows; j++)
                {
                    resultArr[i][j] = result[i][j + rows];
                }
            }
            return resultArr;
        }


        /// <summary>
        /// 计算矩阵行列式值
        /// </summary>
        /// <param name="a">矩阵</param>
        /// <returns>矩阵的行列式值</returns>
        public static double MDETERM(double[][] a)
        {
            //方阵
            int resultLength = System.Math.Min(a.Length, a[0].Length);
            // Reduces a to upper-triangular form in place, over the leading min(rows, columns)
            // square, and multiplies the diagonal. [[1, 2], [3, 4]] gives a[1][1] = 4 − 3·2 = −2
            // and a determinant of 1·(−2) = −2.
            for (int i = 0; i < resultLength - 1; i++)
            {
                double[] currentRow = a[i];
                double divLine = currentRow[i];
                if (System.Math.Abs(divLine) < double.Epsilon)
                {
                    int nextIndex = i + 1;
                    for (; nextIndex < resultLength; nextIndex++)
                    {
                        if (System.Math.Abs(a[nextIndex][i]) >= double.Epsilon)
                        {
                            break;
                        }
                    }
                    //除数为0，那么对角线下方的值为0，行列式为0
                    if (nextIndex == resultLength)
                    {
                        return 0;
                    }
                    // A pivot below double.Epsilon is replaced by subtracting a lower row with a
                    // non-zero entry in that column, which leaves the determinant unchanged; the
                    // pivot becomes 0 − a[next][i]. If no such row exists, the column is zero
                    // below the diagonal and the result is 0.
                    for (int j = i + 1; j < resultLength; j++)
                    {
                        currentRow[j] -= a[nextIndex][j];
                    }
                    divLine = -a[nextIndex][i];
                    currentRow[i] = divLine;
                }
                for (int j = i + 1; j < resultLength; j++)
                {
                    double[] searchRow = a[j];
                    double searcheDivLine = searchRow[i] / divLine;
                    a[j][i] = 0;

                    for (int k = i + 1; k < resultLength; k++)
                    {
                        searchRow[k] = searchRow[k] - searcheDivLine * currentRow[k];
                    }
                }
            }
            double result = a[0][0];
            for (int i = 1; i < resultLength; i++)
            {
                result *= a[i][i];
            }
            return result;

        }
        /// <summary>
        /// 计算矩阵行列式值，拉布拉斯展开计算方法
        /// </summary>
        /// <param name="a">矩阵</param>
        /// <returns>矩阵行列式的值</returns>
        public static double MDETERM1(double[][] a)
        {
            // For each i, temp multiplies the entries along one wrapped diagonal and temp1 along
            // another, and temp1 − temp is added to the result. For a 3×3 matrix these are the six
            // terms of the rule of Sarrus; i = 0 adds a20·a01·a12 − a00·a21·a12. A product whose
            // magnitude falls below double.Epsilon stops being multiplied further.
            double result = 0;
            for (int i = 0; i < a.Length; i++)
            {
                double temp = 1;
                double temp1 = 1;
                for (int j = 0; j <= i; j++)
                {
                    temp *= a[j][i - j];
                    if (System.Math.Abs(temp) < double.Epsilon) break;
                }
                if (System.Math.Abs(temp) >= double.Epsilon)
                {
                    for (int j = i + 1; j < a.Length; j++)
                    {
                        temp *= a[a.Length - j + i][j];
                        if (System.Math.Abs(temp) < double.Epsilon) break;
                    }
                }

                for (int j = 0; j <= i; j++)
                {
                    temp1 *= a[a.Length - 1 - j][i - j];
                    if (System.Math.Abs(temp1) < double.Epsilon) break;
                }
                if (System.Math.Abs(temp1) >= double.Epsilon)
                {
                    for (int j = i; j < a.Length - 1; j++)
                    {
                        temp1 *= a[j - i][j + 1];
                        if (System.Math.Abs(temp1) < double.Epsilon) break;
                    }
                }
                result += temp1 - temp;


            }
            return result;
        }
        public static IFormulaCalcNode ETS(double[] x, double[] y, double dx, int season, int completion, int aggregation, double conf, int stat)
        {
            return FormulaNodeError.NumInstance;
        }

        /// <summary>
        /// Applies simple exponential smoothing with factor a from the starting level v0,
        /// overwriting v with the smoothed levels and returning the sum of squared one-step errors.
        /// With v = [2, 4], v0 = 0 and a = 0.5, the level becomes 1, the error is 4 − 1 = 3 (sum
        /// 9), v becomes [1, 2.5], and 9 is returned.
        /// </summary>
        private static double ETS(double[] v, double v0, double a)
        {
            double d = 0;
            for (int i = 0; i < v.Length - 1; i++)
            {
                v0 = a * v[i] + (1 - a) * v0;
                double t = v[i + 1] - v0;
                d += t * t;
                v[i] = v0;
            }
            v[v.Length - 1] = a * v[v.Length - 1] + (1 - a) * v0;
            return d;
        }
    }

}
