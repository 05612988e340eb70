/*
 * Evaluates spreadsheet functions whose argument count varies: generic statistical reductions,
 * products summed across arrays, net present value, subtotal and aggregate variants, text joining,
 * conditional choice and pivot-table lookup. Each method takes the argument nodes plus the relInfo
 * context and returns one result node, and it returns an error node as soon as an argument or a
 * scan yields one. Range-like arguments become range data wrappers, which
 * RangeDataWrapperUtil.Process feeds into an IStatisticsAlgorithm; the algorithm's Result is read
 * only after every argument has been fed. Wrappers are marked IsIdle once the code is done with
 * them, including on early returns. The reference-only paths of SUBTOTAL and AGGREGATE walk
 * worksheet cells through a cell visitor in CalcAlgorithm instead.
 */
using Aspose.Cells.Internal.Porting;
using System;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Holds only static methods; being abstract, it is never instantiated directly.
    /// </summary>
    internal abstract class CalcFuncWithVariableParams
    {
        /// <summary>
        /// Feeds every argument from index offset onward into algorithm and returns
        /// algorithm.Result, or the first error node produced along the way. The offset lets
        /// callers skip leading arguments that are not data; CalcNPV passes 1 so the rate is not
        /// summed. The offset parameter itself serves as the loop counter, so the caller's value is
        /// only the starting point.
        /// </summary>
        public static IFormulaCalcNode Calc(IStatisticsAlgorithm algorithm, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, int offset)
        {
            for (; offset < arrParam.Length; offset++)
            {
                IFormulaCalcNode fcn = arrParam[offset];
                // Simple values go straight to the algorithm with the copy flag false and need no
                // wrapper to release.
                if (fcn.SimpleValue)
                {
                    fcn = algorithm.Process(fcn, relInfo, false);
                    if (fcn != null && fcn.IsErrorNode)
                    {
                        return fcn;
                    }
                    continue;
                }

                // The wrap options are the value-mode defaults with bit 2 added, the same
                // combination used for the AGGREGATE and CalcAlgorithm wrappers.
                IRangeDataWrapperFormulaNode wrapper = fcn.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 2);
                // copy is true for a reference, or for an array whose base type is Null or whose
                // calculated return mode is Array; it is passed as the third argument to Process
                // in both branches below.
                bool copy = wrapper.RefMode == RefMode.Reference || (wrapper.RefMode == RefMode.Array && (wrapper.BaseType == FormulaNodeType.Null ||
                    fcn.GetCalculatedRetMode(relInfo) == RefMode.Array));
                // A single-cell wrapper is read only at (0,0) and handed to the algorithm as one
                // node rather than iterated.
                if (wrapper.Single)
                {
                    fcn = wrapper.GetValue(0, 0);
                    fcn = algorithm.Process(fcn, relInfo, copy);
                }
                else
                {
                    // For a multi-cell range the flag passed on is also forced true inside an
                    // array formula, even when copy itself is false.
                    fcn = RangeDataWrapperUtil.Process(wrapper, algorithm, relInfo, copy || relInfo.IsArrayFormula, true);
                }
                // The wrapper is released before the error test so that an early return does not
                // leave it busy.
                wrapper.IsIdle = true;
                // Process returns null or a non-error node to continue; an error node ends the
                // whole call and algorithm.Result is never read.
                if (fcn != null && fcn.IsErrorNode)
                {
                    return fcn;
                }
            }
            return algorithm.Result;
        }

        /// <summary>
        /// Computes SUMPRODUCT in three separate branches: one argument (a plain sum of its
        /// elements), two arguments (pairwise products via a two-way combined wrapper), and three
        /// or more (a pre-scan that narrows the cell window, then a multi-way combined wrapper). A
        /// null argument gives ValueInstance, and arguments of different sizes give ValueInstance
        /// unless a cell error is found inside them first.
        /// </summary>
        public static IFormulaCalcNode CalcSUMPRODUCT(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            // relInfo is replaced by its array-mode instance before any argument is wrapped, and
            // every later call in this method uses that instance.
            relInfo = relInfo.GetInstanceForArrayMode();
            IFormulaCalcNode fcn;
            if (arrParam.Length == 1)
            {
                fcn = arrParam[0];
                // In this branch a null argument is tested before an error argument; the
                // two-argument branch tests them in the opposite order.
                if (fcn.IsNullNode)
                {
                    return FormulaNodeError.ValueInstance;
                }
                if (fcn.IsErrorNode)
                {
                    return fcn;
                }
                IRangeDataWrapperFormulaNode wrapper = RangeDataWrapperUtil.GetWrapperOfArrayRoot(fcn, relInfo);
                // An Error base type means the argument as a whole resolved to an error, which is
                // stored at (0,0) and returned after the wrapper is released.
                if (wrapper.BaseType == FormulaNodeType.Error)
                {
                    wrapper.IsIdle = true;
                    return wrapper.GetValue(0, 0);
                }
                // One value: a number is returned unchanged, an error is passed on, any other
                // value counts as zero when the base type is Array and gives ValueInstance for any
                // other base type.
                if (wrapper.Single)
                {
                    fcn = wrapper.GetValue(0, 0).GetSingleValue(relInfo);
                    wrapper.IsIdle = true;
                    if (fcn.IsNumericNode)
                    {
                        return fcn;
                    }
                    if (fcn.IsErrorNode)
                    {
                        return fcn;
                    }
                    if (wrapper.BaseType == FormulaNodeType.Array)
                    {
                        return FormulaCalcNodeDouble.VALUENODE_ZERO;
                    }
                    return FormulaNodeError.ValueInstance;
                }
                // Several values: the result is the plain sum of the elements, processed with the
                // copy flag true.
                StatisticsAlgorithmSum algorithm = new StatisticsAlgorithmSum(false);
                fcn = RangeDataWrapperUtil.Process(wrapper, algorithm, relInfo, true, true);
                wrapper.IsIdle = true;
                if (fcn != null && fcn.IsErrorNode)
                {
                    return fcn;
                }
                return algorithm.Result;
            }

            // Two arguments: both are wrapped and checked for errors before their sizes are
            // compared, so an argument-level error wins over a size mismatch.
            if (arrParam.Length == 2)
            {
                fcn = arrParam[0];
                if (fcn.IsErrorNode)
                {
                    return fcn;
                }
                if (fcn.IsNullNode)
                {
                    return FormulaNodeError.ValueInstance;
                }
                IRangeDataWrapperFormulaNode wrapper0 = RangeDataWrapperUtil.GetWrapperOfArrayRoot(fcn, relInfo);
                if (wrapper0.BaseType == FormulaNodeType.Error)
                {
                    wrapper0.IsIdle = true;
                    return wrapper0.GetValue(0, 0);
                }
                // From here on wrapper0 already exists, so each early return also releases it.
                fcn = arrParam[1];
                if (fcn.IsErrorNode)
                {
                    wrapper0.IsIdle = true;
                    return fcn;
                }
                if (fcn.IsNullNode)
                {
                    wrapper0.IsIdle = true;
                    return FormulaNodeError.ValueInstance;
                }
                IRangeDataWrapperFormulaNode wrapper1 = RangeDataWrapperUtil.GetWrapperOfArrayRoot(fcn, relInfo);
                if (wrapper1.BaseType == FormulaNodeType.Error)
                {
                    wrapper0.IsIdle = true;
                    wrapper1.IsIdle = true;
                    return wrapper1.GetValue(0, 0);
                }
                // Sizes differ: both wrappers are scanned with one error checker, first wrapper
                // first, so an error cell in either is returned before the mismatch itself.
                // Example: a 2x1 and a 3x1 argument holding only numbers give ValueInstance.
                if (wrapper0.RowCount != wrapper1.RowCount || wrapper0.ColumnCount != wrapper1.ColumnCount)
                {
                    StatisticsAlgorithmCheckError checker = new StatisticsAlgorithmCheckError();
                    fcn = RangeDataWrapperUtil.Process(wrapper0, checker, relInfo, true, true);
                    wrapper0.IsIdle = true;
                    if (fcn != null && fcn.IsErrorNode)
                    {
                        wrapper1.IsIdle = true;
                        return fcn;
                    }
                    fcn = RangeDataWrapperUtil.Process(wrapper1, checker, relInfo, true, true);
                    wrapper1.IsIdle = true;
                    if (fcn != null && fcn.IsErrorNode)
                    {
                        return fcn;
                    }
                    return FormulaNodeError.ValueInstance;
                }

                // Sizes match here, so the pairing below reads only cell (0,0) of each wrapper.
                if (wrapper0.Single)
                {
                    wrapper0.IsIdle = true;
                    wrapper1.IsIdle = true;
                    fcn = wrapper0.GetValue(0, 0).GetSingleValue(relInfo);
                    if (fcn.IsNumericNode)
                    {
                        double d0 = ((FormulaCalcNodeDouble)fcn).DoubleValue;
                        fcn = wrapper1.GetValue(0, 0).GetSingleValue(relInfo);
                        if (fcn.IsNumericNode)
                        {
                            // A zero factor returns the shared zero node without multiplying.
                            // Example: 3 and 4 give a new node holding 12; 3 and 0 give
                            // VALUENODE_ZERO.
                            if (d0 == 0d || ((FormulaCalcNodeDouble)fcn).IsZero)
                            {
                                return FormulaCalcNodeDouble.VALUENODE_ZERO;
                            }
                            return new FormulaCalcNodeDouble(d0 * ((FormulaCalcNodeDouble)fcn).DoubleValue);
                        }
                        if (fcn.IsErrorNode)
                        {
                            return fcn;
                        }
                        // A non-numeric, non-error second value counts as zero only when the first
                        // wrapper's base type is Array; otherwise the result is ValueInstance.
                        if (wrapper0.BaseType == FormulaNodeType.Array)
                        {
                            return FormulaCalcNodeDouble.VALUENODE_ZERO;
                        }
                        return FormulaNodeError.ValueInstance;
                    }
                    else
                    {
                        // First value is not a number: an error is passed on, and for any other
                        // value the first argument's RetMode decides whether the second is
                        // examined at all.
                        if (fcn.IsErrorNode)
                        {
                            return fcn;
                        }
                        // When the first argument does not return in Array mode the result is
                        // ValueInstance without reading the second value; otherwise the second is
                        // read only to surface its error or choose between zero and ValueInstance.
                        if (arrParam[0].RetMode != RefMode.Array)
                        {
                            return FormulaNodeError.ValueInstance;
                        }
                        fcn = wrapper1.GetValue(0, 0).GetSingleValue(relInfo);
                        if (fcn.IsErrorNode)
                        {
                            return fcn;
                        }
                        if (fcn.IsNumericNode || wrapper1.BaseType == FormulaNodeType.Array)
                        {
                            return FormulaCalcNodeDouble.VALUENODE_ZERO;
                        }
                        return FormulaNodeError.ValueInstance;
                    }
                }
                else
                {
                    // Multi-cell pairs: the combined wrapper presents the element-wise results of
                    // CombinedAlgorithmSUMPRODUCTTwo over wrapper0 and wrapper1, and
                    // StatisticsAlgorithmSum totals them.
                    CombinedAlgorithmSUMPRODUCTTwo combinerTwo = new CombinedAlgorithmSUMPRODUCTTwo(relInfo);
                    RangeDataWrapperCombinedTwoSameDim wrapper = new RangeDataWrapperCombinedTwoSameDim(RefMode.Value,
                        FormulaNodeType.Function, wrapper0, wrapper1, combinerTwo, relInfo);
                    StatisticsAlgorithmSum algorithm = new StatisticsAlgorithmSum(false);
                    fcn = RangeDataWrapperUtil.Process(wrapper, algorithm, relInfo, true, true);
                    if (fcn != null && fcn.IsErrorNode)
                    {
                        // When the combiner reports an ErrorIndex above zero, wrapper0 is
                        // rescanned for its own error, and any error found there replaces the one
                        // from the combined pass.
                        if (combinerTwo.ErrorIndex > 0)
                        {
                            StatisticsAlgorithmCheckError checker = new StatisticsAlgorithmCheckError();
                            IFormulaCalcNode e = RangeDataWrapperUtil.Process(wrapper0, checker, relInfo, true, false);
                            if (e != null && e.IsErrorNode)
                            {
                                fcn = e;
                            }
                        }
                        wrapper0.IsIdle = true;
                        wrapper1.IsIdle = true;
                        return fcn;
                    }
                    wrapper0.IsIdle = true;
                    wrapper1.IsIdle = true;
                    return algorithm.Result;
                }
            }

            // more than 2 params

            IRangeDataWrapperFormulaNode[] wrappers = new IRangeDataWrapperFormulaNode[arrParam.Length];
            // Three or more arguments. rowc and colc come from the first argument;
            // firstRow..lastRow and firstCol..lastCol track the window of cells that can still be
            // nonzero in every argument seen so far, with -1 meaning not yet set. hasZeroValue
            // means every product is zero; hasError means a size mismatch or an error default was
            // seen.
            int rowc = 0;
            int colc = 0;
            int firstRow = -1;
            int firstCol = -1;
            int lastRow = -1;
            int lastCol = -1;
            bool hasZeroValue = false;
            bool hasError = false;
            // Each argument is wrapped in order; a null, error or error-based argument releases
            // only the wrappers created before it and returns at once.
            for (int i = 0; i < arrParam.Length; i++)
            {
                fcn = arrParam[i];
                if (fcn.IsNullNode)
                {
                    // Only indexes below i hold wrappers yet, so release stops at j < i.
                    for (int j = 0; j < i; j++)
                    {
                        wrappers[j].IsIdle = true;
                    }
                    return FormulaNodeError.ValueInstance;
                }
                if (fcn.IsErrorNode)
                {
                    for (int j = 0; j < i; j++)
                    {
                        wrappers[j].IsIdle = true;
                    }
                    return fcn;
                }
                IRangeDataWrapperFormulaNode wrapper = RangeDataWrapperUtil.GetWrapperOfArrayRoot(fcn, relInfo);
                if (wrapper.BaseType == FormulaNodeType.Error)
                {
                    for (int j = 0; j < i; j++)
                    {
                        wrappers[j].IsIdle = true;
                    }
                    return wrapper.GetValue(0, 0);
                }
                // The wrapper is stored before any flag test, so even arguments skipped below are
                // kept for the error scan and the final release.
                wrappers[i] = wrapper;
                if (i == 0)
                {
                    rowc = wrapper.RowCount;
                    colc = wrapper.ColumnCount;

                    // A negative minimum row index is treated as an argument with no enumerable
                    // cells, so its DefaultValue stands for every cell.
                    firstRow = wrapper.MinEnumerableRowIndex;
                    if (firstRow < 0)
                    {
                        fcn = wrapper.DefaultValue;
                        // A null, non-numeric or zero default makes every product zero; an error
                        // default sets hasError; a nonzero numeric default opens the window to the
                        // full rowc by colc area.
                        switch (fcn.NodeType)
                        {
                            case FormulaNodeType.Null:
                                hasZeroValue = true;
                                break;
                            case FormulaNodeType.Error:
                                hasError = true;
                                break;
                            case FormulaNodeType.Double:
                                if (((FormulaCalcNodeDouble)fcn).IsZero)
                                {
                                    hasZeroValue = true;
                                }
                                else
                                {
                                    firstRow = 0;
                                    lastRow = rowc - 1;
                                    firstCol = 0;
                                    lastCol = colc - 1;
                                }
                                break;
                            default:
                                hasZeroValue = true;
                                break;
                        }
                    }
                    else
                    {
                        lastRow = wrapper.MaxEnumerableRowIndex;
                        firstCol = wrapper.MinEnumerableColumnIndex;
                        lastCol = wrapper.MaxEnumerableColumnIndex;
                        // The enumerable block is smaller than the full area, so cells outside it
                        // take DefaultValue. A nonzero numeric default widens the window to the
                        // full area. Example: a 3x3 argument enumerating only row 1 with default 5
                        // gets the window rows 0..2, columns 0..2; with default 0 the window stays
                        // at row 1.
                        if (firstRow > 0 || firstCol > 0 || lastRow < rowc - 1 || lastCol < colc - 1)
                        {
                            fcn = wrapper.DefaultValue;
                            if (fcn.IsNumericNode && !((FormulaCalcNodeDouble)fcn).IsZero)
                            {
                                firstRow = firstCol = 0;
                                lastRow = rowc - 1;
                                lastCol = colc - 1;
                            }
                        }
                    }
                    continue;
                }
                // Once an error is flagged, later arguments are only wrapped and stored for the
                // error scan below.
                if (hasError)
                {
                    continue;
                }
                // A size mismatch is flagged instead of returned so the scan below can still
                // prefer a cell error; it is checked before hasZeroValue, so a mismatch is caught
                // even after a zero was found.
                if (rowc != wrapper.RowCount || colc != wrapper.ColumnCount)
                {
                    hasError = true;
                    continue;
                }
                if (hasZeroValue)
                {
                    continue;
                }
                // Later arguments can only narrow the window or mark everything zero.
                int rf = wrapper.MinEnumerableRowIndex;
                if (rf < 0)
                {
                    fcn = wrapper.DefaultValue;
                    // An argument with no enumerable cells and a null, zero or non-numeric default
                    // makes every product zero.
                    if (fcn.IsNullNode || fcn == FormulaCalcNodeDouble.VALUENODE_ZERO || !fcn.IsNumericNode ||
                        ((FormulaCalcNodeDouble)fcn).DoubleValue == 0d)
                    {
                        hasZeroValue = true;
                        continue;
                    }
                    if (fcn.IsErrorNode)
                    {
                        hasError = true;
                        continue;
                    }
                    continue;
                }
                int rl = wrapper.MaxEnumerableRowIndex;
                int cf = wrapper.MinEnumerableColumnIndex;
                int cl = wrapper.MaxEnumerableColumnIndex;
                // A partial block matters only when the cells outside it take a zero or
                // non-numeric default; a full block or a nonzero numeric default leaves the window
                // unchanged.
                if (rf > 0 || cf > 0 || rl < rowc - 1 || cl < colc - 1)
                {
                    fcn = wrapper.DefaultValue;
                    if (fcn.IsErrorNode)
                    {
                        hasError = true;
                        continue;
                    }
                    // Cells outside the block count as zero, so the window is intersected with the
                    // block, and no overlap means every product is zero. Example: window rows 0..4
                    // and block rows 2..6 give rows 2..4; a block on rows 6..8 sets hasZeroValue.
                    if (!fcn.IsNumericNode || ((FormulaCalcNodeDouble)fcn).IsZero)
                    {
                        if (rl < firstRow || rf > lastRow || cl < firstCol || cf > lastCol)
                        {
                            hasZeroValue = true;
                        }
                        else
                        {
                            if (rl < lastRow)
                            {
                                lastRow = rl;
                            }
                            if (rf > firstRow)
                            {
                                firstRow = rf;
                            }
                            if (cl < lastCol)
                            {
                                lastCol = cl;
                            }
                            if (cf > firstCol)
                            {
                                firstCol = cf;
                            }
                        }
                        continue;
                    }
                    continue;
                }
            }

            // No sum is needed: the result is an error, ValueInstance or zero.
            if (hasError || hasZeroValue)
            {
                // For 1x1 arguments with only zeros, any non-numeric value whose wrapper base type
                // is not Null gives ValueInstance; otherwise the result is zero. The inner release
                // loop reuses i, which is safe only because it returns right after.
                if (!hasError && rowc == 1 && colc == 1)
                {
                    for (int i = 0; i < wrappers.Length; i++)
                    {
                        if (!wrappers[i].GetValue(0, 0).GetSingleValue(relInfo).IsNumericNode &&
                            wrappers[i].BaseType != FormulaNodeType.Null)
                        {
                            for (i = 0; i < wrappers.Length; i++)
                            {
                                wrappers[i].IsIdle = true;
                            }
                            return FormulaNodeError.ValueInstance;
                        }
                    }
                    foreach (IRangeDataWrapperFormulaNode w in wrappers)
                    {
                        w.IsIdle = true;
                    }
                    return FormulaCalcNodeDouble.VALUENODE_ZERO;
                }

                // Otherwise every wrapper is scanned for errors in argument order; the first error
                // is returned and the wrappers not yet scanned are released. With no cell error, a
                // mismatch gives ValueInstance and an all-zero case gives zero.
                StatisticsAlgorithmCheckError checker = new StatisticsAlgorithmCheckError();
                for (int i = 0; i < wrappers.Length; i++)
                {
                    IRangeDataWrapperFormulaNode wrapper = wrappers[i];
                    fcn = RangeDataWrapperUtil.Process(wrapper, checker, relInfo, true, true);
                    wrapper.IsIdle = true;
                    if (fcn != null && fcn.IsErrorNode)
                    {
                        for (i++; i < wrappers.Length; i++)
                        {
                            wrappers[i].IsIdle = true;
                        }
                        return fcn;
                    }
                }
                if (hasError)
                {
                    return FormulaNodeError.ValueInstance;
                }
                return FormulaCalcNodeDouble.VALUENODE_ZERO;
            }

            // combiner stays null on every path that returns early and is set on every path that
            // reaches the summation below.
            CombinedAlgorithmSUMPRODUCTMultiple combiner = null;
            IRangeDataWrapperFormulaNode retWrapper;

            if (rowc == 1)
            {
                // All arguments are 1x1: the single values are multiplied directly. Example: 2, 3
                // and 4 give 24. After a zero, later numbers are not multiplied, but later values
                // are still read for errors and type checks.
                if (colc == 1)
                {
                    double r = 1d;
                    bool hasZero = false;
                    for (int i = 0; i < wrappers.Length; i++)
                    {
                        fcn = wrappers[i].GetValue(0, 0).GetSingleValue(relInfo);
                        switch (fcn.NodeType)
                        {
                            case FormulaNodeType.Null:
                                hasError = true;
                                break;
                            case FormulaNodeType.Error:
                                // Wrappers before i were already released at the end of their own
                                // iterations, so release starts at i.
                                for (; i < wrappers.Length; i++)
                                {
                                    wrappers[i].IsIdle = true;
                                }
                                return fcn;
                            case FormulaNodeType.Double:
                                if (!hasZero)
                                {
                                    FormulaCalcNodeDouble n = (FormulaCalcNodeDouble)fcn;
                                    if (n.IsZero)
                                    {
                                        hasZero = true;
                                    }
                                    else
                                    {
                                        r *= n.DoubleValue;
                                    }
                                }
                                break;
                            default:
                                // A non-numeric value counts as zero when its wrapper's base type
                                // is Array and otherwise leads to ValueInstance once the loop
                                // ends.
                                if (wrappers[i].BaseType == FormulaNodeType.Array)
                                {
                                    hasZero = true;
                                }
                                else
                                {
                                    hasError = true;
                                }
                                break;
                        }
                        wrappers[i].IsIdle = true;
                    }
                    if (hasError)
                    {
                        return FormulaNodeError.ValueInstance;
                    }
                    if (hasZero)
                    {
                        return FormulaCalcNodeDouble.VALUENODE_ZERO;
                    }
                    return new FormulaCalcNodeDouble(r);
                }
                // A single row whose window has shrunk to one column can have only one nonzero
                // product. Example: a 1x5 window on column 3 multiplies the values at (0, 3) only.
                if (firstCol == lastCol)
                {
                    return CalcSingleForSUMPRODUCT(wrappers, relInfo, 0, firstCol);
                }
                // A wider single-row window is summed through the one-dimensional combined
                // wrapper.
                combiner = new CombinedAlgorithmSUMPRODUCTMultiple(relInfo);
                retWrapper = new RangeDataWrapperCombinedMultiSame1D(RefMode.Value, FormulaNodeType.Function, wrappers, combiner, relInfo);
            }
            else if (colc == 1)
            {
                // The single-column case mirrors the single-row case with rows and columns
                // swapped.
                if (firstRow == lastRow)
                {
                    return CalcSingleForSUMPRODUCT(wrappers, relInfo, firstRow, 0);
                }
                combiner = new CombinedAlgorithmSUMPRODUCTMultiple(relInfo);
                retWrapper = new RangeDataWrapperCombinedMultiSame1D(RefMode.Value, FormulaNodeType.Function, wrappers, combiner, relInfo);
            }
            else
            {
                // For a two-dimensional area the single-cell shortcut applies only when the window
                // has shrunk to one row and one column; every other window uses the
                // two-dimensional combined wrapper.
                if (firstRow == lastRow)
                {
                    if (firstCol == lastCol)
                    {
                        return CalcSingleForSUMPRODUCT(wrappers, relInfo, firstRow, firstCol);
                    }
                    combiner = new CombinedAlgorithmSUMPRODUCTMultiple(relInfo);
                    retWrapper = new RangeDataWrapperCombinedMultiSame2D(RefMode.Value, FormulaNodeType.Function, wrappers, combiner, relInfo);
                }
                else
                {
                    combiner = new CombinedAlgorithmSUMPRODUCTMultiple(relInfo);
                    retWrapper = new RangeDataWrapperCombinedMultiSame2D(RefMode.Value, FormulaNodeType.Function, wrappers, combiner, relInfo);
                }
            }

            // The combined wrapper yields each element-wise product and StatisticsAlgorithmSum
            // totals them.
            StatisticsAlgorithmSum algorithm0 = new StatisticsAlgorithmSum(false);
            fcn = RangeDataWrapperUtil.Process(retWrapper, algorithm0, relInfo, true, true);
            if (fcn != null && fcn.IsErrorNode)
            {
                // On an error with an ErrorIndex above zero, wrappers 0 to ErrorIndex-1 are
                // rescanned in order and the first error found there replaces the combined error.
                // Example: ErrorIndex 2 rescans arguments 0 and 1.
                if (combiner.ErrorIndex > 0)
                {
                    StatisticsAlgorithmCheckError checker = new StatisticsAlgorithmCheckError();
                    for (int i = combiner.ErrorIndex, j = 0; j < i; j++)
                    {
                        IFormulaCalcNode e = RangeDataWrapperUtil.Process(wrappers[j], checker, relInfo, true, false);
                        if (e != null && e.IsErrorNode)
                        {
                            fcn = e;
                            break;
                        }
                    }
                }
            }
            else
            {
                fcn = algorithm0.Result;
            }
            // Every argument wrapper is released whether the result is an error or a sum.
            foreach (IRangeDataWrapperFormulaNode w in wrappers)
            {
                w.IsIdle = true;
            }
            return fcn;
        }

        /// <summary>
        /// Multiplies the values at (row, col) across all wrappers, the only cell the window left
        /// that can be nonzero. A zero or non-numeric term makes the result zero, but the wrapper
        /// that produced it and every later wrapper are still scanned in full for errors, so an
        /// error elsewhere in those arguments is returned instead. Example: values 2, 0 and 5 give
        /// zero after wrappers 1 and 2 pass the error scan.
        /// </summary>
        private static IFormulaCalcNode CalcSingleForSUMPRODUCT(IRangeDataWrapperFormulaNode[] wrappers, FormulaCalcRelInfo relInfo, int row, int col)
        {
            StatisticsAlgorithmCheckError checker = null;
            IFormulaCalcNode fcn;
            double r = 1d;
            bool hasZero = false;
            for (int i = 0; i < wrappers.Length; i++)
            {
                // checker is always created below, in the iteration that first sets hasZero,
                // before this branch can run.
                if (hasZero)
                {
                    fcn = RangeDataWrapperUtil.Process(wrappers[i], checker, relInfo, true, true);
                    if (fcn != null && fcn.IsErrorNode)
                    {
                        for (i = 0; i < wrappers.Length; i++)
                        {
                            wrappers[i].IsIdle = true;
                        }
                        return fcn;
                    }
                    continue;
                }
                // An error value at the cell releases every wrapper and is returned immediately.
                fcn = wrappers[i].GetValue(row, col).GetSingleValue(relInfo);
                switch (fcn.NodeType)
                {
                    case FormulaNodeType.Error:
                        for (i = 0; i < wrappers.Length; i++)
                        {
                            wrappers[i].IsIdle = true;
                        }
                        return fcn;
                    case FormulaNodeType.Double:
                        FormulaCalcNodeDouble n = (FormulaCalcNodeDouble)fcn;
                        if (n.IsZero)
                        {
                            hasZero = true;
                        }
                        else
                        {
                            r *= n.DoubleValue;
                        }
                        break;
                    default:
                        // Any value that is neither a number nor an error counts as zero here; the
                        // two-argument path can give ValueInstance for the same case.
                        hasZero = true;
                        break;
                }
                if (hasZero)
                {
                    // One checker is created at the first zero and reused for every later wrapper.
                    checker = new StatisticsAlgorithmCheckError();
                    fcn = RangeDataWrapperUtil.Process(wrappers[i], checker, relInfo, true, true);
                    if (fcn != null && fcn.IsErrorNode)
                    {
                        for (i = 0; i < wrappers.Length; i++)
                        {
                            wrappers[i].IsIdle = true;
                        }
                        return fcn;
                    }
                }
            }
            foreach (IRangeDataWrapperFormulaNode w in wrappers)
            {
                w.IsIdle = true;
            }
            if (hasZero)
            {
                return FormulaCalcNodeDouble.VALUENODE_ZERO;
            }
            return new FormulaCalcNodeDouble(r);
        }

        /// <summary>
        /// The first argument is the rate; it is calculated, converted to a number and must not be
        /// an error or unconvertible. A zero rate swaps in a plain sum, since every discount factor
        /// is then 1. Example: rate 0 with values 10 and 20 gives 30. The cash-flow arguments then
        /// go through Calc from index 1.
        /// </summary>
        public static IFormulaCalcNode CalcNPV(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            IStatisticsAlgorithm algorithm = null;
            IFormulaCalcNode fcn = arrParam[0].Calculate(relInfo);
            if (fcn.IsErrorNode)
            {
                return fcn;
            }
            FormulaCalcNodeDouble r = fcn.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
            if (r == null)
            {
                return FormulaNodeError.ValueInstance;
            }
            if (r.DoubleValue != 0.0)
            {
                // The algorithm also receives the sheet's CalculatedConsistentWithLotus setting
                // along with the rate.
                algorithm = new StatisticsAlgorithmNPV(relInfo.Sheet.CalculatedConsistentWithLotus, r.DoubleValue);
            }
            if (algorithm == null)
            {
                algorithm = new StatisticsAlgorithmSum(false);
            }
            return Calc(algorithm, arrParam, relInfo, 1);
        }

        /// <summary>
        /// The first argument selects the algorithm; each later argument must calculate to a
        /// reference whose cells are visited through CellVisitorSubtotal. Any non-reference
        /// argument gives ValueInstance.
        /// </summary>
        public static IFormulaCalcNode CalcSUBTOTAL(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            double[] temp = new double[1];
            IFormulaCalcNode fcn = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, temp, FormulaValueAcceptedType.SBN);
            // A non-null return from GetParamValues is the error to report for the first argument.
            if (fcn != null)
            {
                return fcn;
            }
            IStatisticsAlgorithm algorithm = null;
            // The cast truncates the function number, so 9.7 selects the sum. Codes 1 to 11 and
            // 101 to 111 pick the same algorithms; anything else, including negatives, gives
            // ValueInstance.
            switch ((int)temp[0])
            {
                case 1:
                case 101:
                    algorithm = new StatisticsAlgorithmAverage(false, false);
                    break;
                case 2:
                case 102:
                    algorithm = new StatisticsAlgorithmCount(false, false);
                    break;
                case 3:
                case 103:
                    algorithm = new StatisticsAlgorithmCount(true, false);
                    break;
                case 4:
                case 104:
                    algorithm = new StatisticsAlgorithmMax(false, false);
                    break;
                case 5:
                case 105:
                    algorithm = new StatisticsAlgorithmMin(false, false);
                    break;
                case 6:
                case 106:
                    algorithm = new StatisticsAlgorithmProduct(false);
                    break;
                case 7:
                case 107:
                    algorithm = new StatisticsAlgorithmDev(FunctionIndex.STDEV, false);
                    break;
                case 8:
                case 108:
                    algorithm = new StatisticsAlgorithmDev(FunctionIndex.STDEVP, false);
                    break;
                case 9:
                case 109:
                    algorithm = new StatisticsAlgorithmSum(false);
                    break;
                case 10:
                case 110:
                    algorithm = new StatisticsAlgorithmVar(false, false, false);
                    break;
                case 11:
                case 111:
                    algorithm = new StatisticsAlgorithmVar(true, false, false);
                    break;
                default:
                    return FormulaNodeError.ValueInstance;
            }
            // Only the 101 to 111 codes pass true to the visitor. Example: 109 sums with
            // excludeHidden true, 9 with it false.
            bool excludeHidden = (int)temp[0] > 100;
            CellVisitorSubtotal visitor = new CellVisitorSubtotal(relInfo, algorithm, excludeHidden);
            for (int i = 1; i < arrParam.Length; i++)
            {
                fcn = arrParam[i].Calculate(relInfo);
                if (fcn.IsErrorNode)
                {
                    return fcn;
                }
                if (fcn.IsReferenceNode)
                {
                    // CalcAlgorithm returns null on success, so any non-null node is an error that
                    // ends the evaluation.
                    fcn = CalcAlgorithm(algorithm, visitor, relInfo, (FormulaCalcNodeReference)fcn);
                    if (fcn != null)
                    {
                        return fcn;
                    }
                    continue;
                }
                // The debug message is written only when debugging is enabled; the result is
                // ValueInstance either way.
                if (PalDebugUtil.DebugEnabled())
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.Append("Unexpected parameter for SUBTOTAL: expected Reference but was ");
                    fcn.ToString(sb, relInfo.FormulaBuildRelInfo);
                    PalDebugUtil.Debug(sb.ToString());
                }
                return FormulaNodeError.ValueInstance;
            }
            return algorithm.Result;
        }

        /// <summary>
        /// Reduces each argument to one value, converts it to text and appends it in order. Errors
        /// pass through, values that will not convert give ValueInstance, and no arguments give an
        /// empty string node.
        /// </summary>
        public static IFormulaCalcNode CalcCONCATENATE(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < arrParam.Length; i++)
            {
                IFormulaCalcNode r = arrParam[i].GetSingleValue(relInfo);
                if (r.IsErrorNode)
                {
                    return r;
                }
                FormulaCalcNodeString s = r.ToStringValue(relInfo);
                if (s == null)
                {
                    return FormulaNodeError.ValueInstance;
                }
                sb.Append(s.StringValue);
            }
            return new FormulaCalcNodeString(sb.ToString());
        }

        /// <summary>
        /// Unlike CalcCONCATENATE, each argument is wrapped as a range, so every cell of a range
        /// contributes. It uses the same concatenation algorithm as CalcTEXTJOIN, with its first
        /// flag fixed to true and a fixed second argument where CalcTEXTJOIN passes its first
        /// argument's text.
        /// </summary>
        internal static IFormulaCalcNode CalcCONCAT(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            StatisticsAlgorithmConcat algorithm = new StatisticsAlgorithmConcat(true, "", false, new System.Text.StringBuilder());
            for (int i = 0; i < arrParam.Length; i++)
            {
                IRangeDataWrapperFormulaNode wrapper = arrParam[i].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
                IFormulaCalcNode fcn = RangeDataWrapperUtil.Process(wrapper, algorithm, relInfo, true, true);
                wrapper.IsIdle = true;
                if (fcn != null && fcn.IsErrorNode)
                {
                    return fcn;
                }
            }
            return algorithm.Result;
        }

        /// <summary>
        /// Argument 0 gives the text and argument 1 the boolean passed as the first two settings of
        /// the concatenation algorithm; every argument from index 2 is wrapped and fed into it. An
        /// error in either setting is returned and an unconvertible setting gives ValueInstance.
        /// </summary>
        internal static IFormulaCalcNode CalcTEXTJOIN(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            IFormulaCalcNode r = arrParam[0].GetSingleValue(relInfo);
            if (r.IsErrorNode)
            {
                return r;
            }
            FormulaCalcNodeString s0 = r.ToStringValue(relInfo);
            if (s0 == null)
            {
                return FormulaNodeError.ValueInstance;
            }
            r = arrParam[1].GetSingleValue(relInfo);
            if (r.IsErrorNode)
            {
                return r;
            }
            FormulaNodeBoolean ignoreEmpty = r.ToBooleanValue(relInfo);
            if (ignoreEmpty == null)
            {
                return FormulaNodeError.ValueInstance;
            }
            StatisticsAlgorithmConcat algorithm = new StatisticsAlgorithmConcat(ignoreEmpty.BooleanValue, s0.StringValue, false, new System.Text.StringBuilder());
            for (int i = 2; i < arrParam.Length; i++)
            {
                IRangeDataWrapperFormulaNode wrapper = arrParam[i].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
                r = RangeDataWrapperUtil.Process(wrapper, algorithm, relInfo, true, true);
                wrapper.IsIdle = true;
                if (r != null && r.IsErrorNode)
                {
                    return r;
                }
            }
            return algorithm.Result;
        }

        /// <summary>
        /// Reads arguments as condition and value pairs and returns the value node after the first
        /// condition that converts to true, without evaluating it here. A condition that will not
        /// convert to a boolean gives ValueInstance; none true gives NAInstance. The loop bound
        /// Length-1 ignores an unpaired last argument: with three arguments only index 0 is tested.
        /// </summary>
        internal static IFormulaCalcNode CalcIFS(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            for (int i = 0; i < arrParam.Length - 1; i += 2)
            {
                IFormulaCalcNode fcn = arrParam[i].GetSingleValue(relInfo);
                if (fcn.IsErrorNode)
                {
                    return fcn;
                }
                bool b = false;
                FormulaNodeBoolean b0 = fcn.ToBooleanValue(relInfo);
                if (b0 == null)
                {
                    return FormulaNodeError.ValueInstance;
                }
                b = b0.BooleanValue;
                if (b)
                {
                    return arrParam[i + 1];
                }
            }

            return FormulaNodeError.NAInstance;
        }

        /// <summary>
        /// Argument 0 is the expression, matched by a criteria object built from it; the pairs that
        /// follow are candidate and result. The first matching candidate returns its result node
        /// unevaluated. Errors in the expression or in a candidate reached before a match are
        /// returned.
        /// </summary>
        internal static IFormulaCalcNode CalcSWITCH(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            IFormulaCalcNode fcn = arrParam[0].GetSingleValue(relInfo);
            if (fcn.IsErrorNode)
            {
                return fcn;
            }

            Criteria criteria0 = new CriteriaFactoryLookup(0).GetCriteria(11, fcn, relInfo);
            for (int i = 1; i < arrParam.Length - 1; i += 2)
            {
                fcn = arrParam[i].GetSingleValue(relInfo);
                if (fcn.IsErrorNode)
                {
                    return fcn;
                }
                if (criteria0.Match(fcn))
                {
                    return arrParam[i + 1];
                }
            }
            // An even argument count leaves one trailing argument, which is returned as the
            // default. Example: four arguments test only index 1, then return arrParam[3]; five
            // arguments test indexes 1 and 3 and, with no match, return the null node.
            if (arrParam.Length % 2 == 0)
            {
                return arrParam[arrParam.Length - 1];
            }

            return FormulaCalcNodeNull.Instance;
        }

        /// <summary>
        /// Argument 0 must be text and argument 1 must calculate to a reference; the reference's
        /// sheet must hold a pivot table. The lookup itself is delegated to that sheet's pivot
        /// tables with the reference's top-left cell, the text and all arguments.
        /// </summary>
        public static IFormulaCalcNode CalcGETPIVOTDATA(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            string[] temp = new string[1];
            IFormulaCalcNode fcn = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, temp);
            if (fcn != null)
            {
                return fcn;
            }
            if (temp[0] == null)
            {
                return FormulaNodeError.ValueInstance;
            }
            fcn = arrParam[1].Calculate(relInfo);
            if (fcn.IsErrorNode)
            {
                return fcn;
            }
            if (fcn.NodeType != FormulaNodeType.Reference)
            {
                return FormulaNodeError.ValueInstance;
            }
            RangeReference r = ((FormulaCalcNodeReference)fcn).RangeReference;
            Worksheet sheet = relInfo.Sheet;
            // A reference naming another sheet is accepted only for one sheet of this workbook
            // whose index is in range; anything else gives RefInstance.
            if (r.ExternalSheet != null)
            {
                ExternalSheet es = r.ExternalSheet;
                WorksheetCollection wss = relInfo.Cache.Worksheets;
                if (es.SupbookIndex != wss.InternalSupbook || es.FirstSheet != es.LastSheet || es.FirstSheet >= wss.Count)
                {
                    return FormulaNodeError.RefInstance;
                }
                sheet = ((Worksheet)wss[es.FirstSheet]);
            }
            if (!sheet.HasPivotTable)
            {
                return FormulaNodeError.RefInstance;
            }
            return sheet.m_PivotTables.CalcGETPIVOTDATA(r.StartRow, r.StartColumn, temp[0], arrParam, relInfo);
        }

        /// <summary>
        /// Argument 0 picks the function (1 to 19) and argument 1 the options (0 to 7), both
        /// truncated to int. Functions 1 to 13 accept reference arguments only; 14 to 19 take one
        /// array plus a number k and work on the sorted numeric values. At least three arguments
        /// are required.
        /// </summary>
        internal static IFormulaCalcNode CalcAGGREGATE(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            if (arrParam.Length < 3)
            {
                return FormulaNodeError.ValueInstance;
            }
            double[] temp = new double[2];
            IFormulaCalcNode fcn = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, temp, FormulaValueAcceptedType.SBN);
            if (fcn != null)
            {
                return fcn;
            }
            bool ignoreNestedSubtotal = false;
            bool ignoreError = false;
            bool ignoreHidden = false;
            bool ignoreManualFilter = false;
            // Options 0 to 3 set ignoreHidden and ignoreError; 1 and 3 add ignoreManualFilter, 2
            // and 3 add ignoreNestedSubtotal; 4 to 7 repeat that pattern without the hidden and
            // error flags. Other values give ValueInstance.
            switch ((int)temp[1])
            {
                case 0:
                    ignoreHidden = true;
                    ignoreError = true;
                    break;
                case 1:
                    ignoreManualFilter = true;
                    ignoreHidden = true;
                    ignoreError = true;
                    break;
                case 2:
                    ignoreNestedSubtotal = true;
                    ignoreHidden = true;
                    ignoreError = true;
                    break;
                case 3:
                    ignoreNestedSubtotal = true;
                    ignoreManualFilter = true;
                    ignoreHidden = true;
                    ignoreError = true;
                    break;
                case 4:
                    break;
                case 5:
                    ignoreManualFilter = true;
                    break;
                case 6:
                    ignoreNestedSubtotal = true;
                    break;
                case 7:
                    ignoreNestedSubtotal = true;
                    ignoreManualFilter = true;
                    break;
                default:
                    return FormulaNodeError.ValueInstance;
            }
            int num = (int)temp[0];
            temp = null;
            if (num < 1 || num > 19)
            {
                return FormulaNodeError.ValueInstance;
            }
            if (num < 14)
            {
                // Every argument from index 2 must calculate, recursively, to a reference; an
                // error is returned and any other result gives ValueInstance.
                FormulaCalcNodeReference[] refs = new FormulaCalcNodeReference[arrParam.Length - 2];
                for (int i = 0; i < refs.Length; i++)
                {
                    IFormulaCalcNode fcn2 = FormulaNodeValueUtil.CalculateRecursively(arrParam[2 + i], relInfo);
                    if (fcn2.IsErrorNode)
                    {
                        return fcn2;
                    }
                    if (fcn2.NodeType != FormulaNodeType.Reference)
                    {
                        return FormulaNodeError.ValueInstance;
                    }
                    refs[i] = (FormulaCalcNodeReference)fcn2;
                }
                IStatisticsAlgorithm algorithm = null;
                // ignoreNestedSubtotal is handed to each algorithm; the hidden, error and filter
                // flags are applied by the visitor instead.
                switch (num)
                {
                    case 1:
                        algorithm = new StatisticsAlgorithmAverage(false, ignoreNestedSubtotal);
                        break;
                    case 2:
                        algorithm = new StatisticsAlgorithmCount(false, ignoreNestedSubtotal);
                        break;
                    case 3:
                        algorithm = new StatisticsAlgorithmCount(true, ignoreNestedSubtotal);
                        break;
                    case 4:
                        algorithm = new StatisticsAlgorithmMax(false, ignoreNestedSubtotal);
                        break;
                    case 5:
                        algorithm = new StatisticsAlgorithmMin(false, ignoreNestedSubtotal);
                        break;
                    case 6:
                        algorithm = new StatisticsAlgorithmProduct(ignoreNestedSubtotal);
                        break;
                    case 7:
                        algorithm = new StatisticsAlgorithmDev(FunctionIndex.STDEV, ignoreNestedSubtotal);
                        break;
                    case 8:
                        algorithm = new StatisticsAlgorithmDev(FunctionIndex.STDEVP, ignoreNestedSubtotal);
                        break;
                    case 9:
                        algorithm = new StatisticsAlgorithmSum(ignoreNestedSubtotal);
                        break;
                    case 10:
                        algorithm = new StatisticsAlgorithmVar(false, false, ignoreNestedSubtotal);
                        break;
                    case 11:
                        algorithm = new StatisticsAlgorithmVar(true, false, ignoreNestedSubtotal);
                        break;
                    case 12:
                        algorithm = new StatisticsAlgorithmDev(FunctionIndex.MEDIAN, ignoreNestedSubtotal);
                        break;
                    case 13:
                        algorithm = new StatisticsAlgorithmMODE(ignoreNestedSubtotal, 1);
                        break;
                    default:
                        return FormulaNodeError.ValueInstance;
                }
                // Options 4 and 6 set none of these three flags, so the references are processed
                // through plain wrappers; all other options walk cells with CellVisitorAggregate.
                if (!ignoreManualFilter && !ignoreHidden && !ignoreError)
                {
                    for (int i = 0; i < refs.Length; i++)
                    {
                        IRangeDataWrapperFormulaNode wrapper = refs[i].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 2);
                        fcn = RangeDataWrapperUtil.Process(wrapper, algorithm, relInfo, true, true);
                        wrapper.IsIdle = true;
                        if (fcn != null && fcn.IsErrorNode)
                        {
                            return fcn;
                        }
                    }
                }
                else
                {
                    CellVisitorAggregate visitor = new CellVisitorAggregate(relInfo, algorithm, ignoreManualFilter, ignoreError, ignoreHidden);
                    for (int i = 0; i < refs.Length; i++)
                    {
                        fcn = CalcAlgorithm(algorithm, visitor, relInfo, refs[i]);
                        if (fcn != null)
                        {
                            return fcn;
                        }
                    }
                }
                return algorithm.Result;
            }

            // Functions 14 to 19 require exactly four arguments: function, options, array and k.
            if (arrParam.Length != 4)
            {
                return FormulaNodeError.ValueInstance;
            }
            IRangeDataWrapperFormulaNode arrayWrapper;
            fcn = arrParam[2];
            // In an array formula, or when the argument is array-equivalent, it is wrapped
            // directly, and a single wrapper is released and replaced by a wrapper of its (0,0)
            // value. A value-mode argument is wrapped under the array-mode context; anything else
            // is calculated first.
            if (relInfo.IsArrayFormula || fcn.ArrayEquivalent(relInfo))
            {
                arrayWrapper = fcn.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 2);
                if (arrayWrapper.Single)
                {
                    arrayWrapper.IsIdle = true;
                    arrayWrapper = arrayWrapper.GetValue(0, 0).GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 2);
                }
            }
            else if (fcn.RetMode == RefMode.Value)
            {
                arrayWrapper = fcn.GetRangeDataWrapper(relInfo.GetInstanceForArrayMode(), RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 2);
            }
            else
            {
                fcn = fcn.Calculate(relInfo);
                arrayWrapper = fcn.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 2);
            }
            if (arrayWrapper.BaseType == FormulaNodeType.Error)
            {
                arrayWrapper.IsIdle = true;
                return arrayWrapper.GetValue(0, 0);
            }
            double d = 0.0;
            temp = new double[1];
            // k is read from argument 3; a failure releases the array wrapper before returning.
            fcn = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 3, temp, FormulaValueAcceptedType.SBN);
            if (fcn != null)
            {
                arrayWrapper.IsIdle = true;
                return fcn;
            }
            d = temp[0];
            int len = -1;
            // A reference array with any of the hidden, error or filter flags set is collected
            // cell by cell through the aggregate visitor. An empty collection gives NumInstance.
            if (arrayWrapper.BaseType == FormulaNodeType.Reference && (ignoreManualFilter || ignoreHidden || ignoreError))
            {
                fcn = FormulaNodeValueUtil.CalculateRecursively(arrParam[2], relInfo);
                if (fcn.IsReferenceNode)
                {
                    arrayWrapper.IsIdle = true;
                    StatisticsAlgorithmNumericArray algorithm2 = new StatisticsAlgorithmNumericArray(64, false, false, ignoreNestedSubtotal);
                    CellVisitorAggregate visitor2 = new CellVisitorAggregate(relInfo, algorithm2, ignoreManualFilter, ignoreError, ignoreHidden);
                    fcn = CalcAlgorithm(algorithm2, visitor2, relInfo, (FormulaCalcNodeReference)fcn);
                    if (fcn != null)
                    {
                        return fcn;
                    }
                    temp = algorithm2.DataBuffer;
                    len = algorithm2.DataSize;
                    if (len < 1)
                    {
                        return FormulaNodeError.NumInstance;
                    }
                }
            }

            // len stays -1 until some path has collected the numbers.
            if (len < 0)
            {
                // A single argument that calculates to neither null nor a reference supplies
                // exactly one number, and a non-numeric value gives ValueInstance.
                if (arrayWrapper.Single)
                {
                    fcn = FormulaNodeValueUtil.CalculateRecursively(arrParam[2], relInfo);
                    if (fcn.NodeType != FormulaNodeType.Null && fcn.NodeType != FormulaNodeType.Reference)
                    {
                        arrayWrapper.IsIdle = true;
                        fcn = fcn.GetSingleValue(relInfo);
                        if (!fcn.IsNumericNode)
                        {
                            return FormulaNodeError.ValueInstance;
                        }
                        temp = new double[1]
                        {
                            ((FormulaCalcNodeDouble)fcn).DoubleValue
                        };
                        len = 1;
                    }
                }
                if (len < 0)
                {
                    // Otherwise every numeric value is gathered from the array wrapper; no numbers
                    // gives NumInstance.
                    StatisticsAlgorithmNumericArray algorithm3 = new StatisticsAlgorithmNumericArray(64, false, false, ignoreNestedSubtotal);
                    fcn = RangeDataWrapperUtil.Process(arrayWrapper, algorithm3, relInfo, true, true);
                    arrayWrapper.IsIdle = true;
                    if (fcn != null && fcn.IsErrorNode)
                    {
                        return fcn;
                    }
                    temp = algorithm3.DataBuffer;
                    len = algorithm3.DataSize;
                    if (len < 1)
                    {
                        return FormulaNodeError.NumInstance;
                    }
                }
            }

            switch (num)
            {
                // Returns the k-th largest value, with k rounded up. Example: values 3, 1, 2 and k
                // 1.2 give k 2, sorted 1, 2, 3, and temp[1], which is 2.
                case 14:
                    {
                        int num2 = (int)Math.Ceiling(d);
                        if (num2 < 1 || num2 > len)
                        {
                            return FormulaNodeError.NumInstance;
                        }
                        Array.Sort(temp, 0, len);
                        return new FormulaCalcNodeDouble(temp[len - num2]);
                    }
                // Returns the k-th smallest value, with k truncated. Example: k 2.9 becomes 2 and
                // returns temp[1] of the sorted data.
                case 15:
                    {
                        int num2 = (int)d;
                        if (num2 < 1 || num2 > len)
                        {
                            return FormulaNodeError.NumInstance;
                        }
                        Array.Sort(temp, 0, len);
                        return new FormulaCalcNodeDouble(temp[num2 - 1]);
                    }
                // k must lie in 0..1; the zero-based position (len-1)*k goes to
                // CalcStat.PERCENTILE. Example: five values and k 0.3 give position 1.2.
                case 16:
                    if (len < 1 || d < 0.0 || d > 1.0)
                    {
                        return FormulaNodeError.NumInstance;
                    }
                    Array.Sort(temp, 0, len);
                    return new FormulaCalcNodeDouble(CalcStat.PERCENTILE(temp, (double)(len - 1) * d));
                // The truncated k selects 0 for the minimum, 4 for the maximum, or positions
                // (len-1) times 0.25, 0.5 or 0.75. Example: nine values and k 1 give position 2.
                case 17:
                    {
                        if (len <= 0)
                        {
                            return FormulaNodeError.NumInstance;
                        }
                        Array.Sort(temp, 0, len);
                        switch ((int)d)
                        {
                            case 0:
                                return new FormulaCalcNodeDouble(temp[0]);
                            case 1:
                                return new FormulaCalcNodeDouble(CalcStat.PERCENTILE(temp, ((double)(len - 1) * 0.25)));
                            case 2:
                                return new FormulaCalcNodeDouble(CalcStat.PERCENTILE(temp, ((double)(len - 1) * 0.5)));
                            case 3:
                                return new FormulaCalcNodeDouble(CalcStat.PERCENTILE(temp, ((double)(len - 1) * 0.75)));
                            case 4:
                                return new FormulaCalcNodeDouble(temp[len - 1]);
                            default:
                                return FormulaNodeError.NumInstance;
                        }
                    }
                // The position is (len+1)*k-1 and must fall within 0..len-1. Example: four values
                // and k 0.1 give -0.5 and NumInstance; k 0.5 gives 1.5.
                case 18:
                    {
                        if (len < 1)
                        {
                            return FormulaNodeError.NumInstance;
                        }
                        double num2 = (double)(len + 1) * d - 1.0;
                        if (num2 < 0.0 || num2 > (double)(len - 1))
                        {
                            return FormulaNodeError.NumInstance;
                        }
                        Array.Sort(temp, 0, len);
                        return new FormulaCalcNodeDouble(CalcStat.PERCENTILE(temp, num2));
                    }
                // The truncated k must be 1, 2 or 3, giving position (len+1)*k/4-1; k 1 and 3 need
                // at least three values. Example: seven values and k 3 give position 5.
                case 19:
                    {
                        if (len <= 0)
                        {
                            return FormulaNodeError.NumInstance;
                        }
                        Array.Sort(temp, 0, len);
                        switch ((int)d)
                        {
                            case 1:
                                if (len < 3)
                                {
                                    return FormulaNodeError.NumInstance;
                                }
                                return new FormulaCalcNodeDouble(CalcStat.PERCENTILE(temp, (double)(len + 1) * 0.25 - 1.0));
                            case 2:
                                return new FormulaCalcNodeDouble(CalcStat.PERCENTILE(temp, (double)(len + 1) * 0.5 - 1.0));
                            case 3:
                                if (len < 3)
                                {
                                    return FormulaNodeError.NumInstance;
                                }
                                return new FormulaCalcNodeDouble(CalcStat.PERCENTILE(temp, (double)(len + 1) * 0.75 - 1.0));
                            default:
                                return FormulaNodeError.NumInstance;
                        }
                    }
                default:
                    return FormulaNodeError.ValueInstance;
            }
        }

        /// <summary>
        /// Applies algorithm to the cells of one reference and returns null on success or the error
        /// node to report; callers read the algorithm's result themselves. A reference spanning
        /// several sheets gives ValueInstance, and one failing IsRefError gives RefInstance.
        /// </summary>
        private static IFormulaCalcNode CalcAlgorithm(IStatisticsAlgorithm algorithm, CellVisitorAlgorithm visitor, FormulaCalcRelInfo relInfo, FormulaCalcNodeReference pr)
        {
            ExternalSheet es = pr.RangeReference.GetExternalSheetForCalc(relInfo);
            Cells cells = null;
            if (es != null)
            {
                if (pr.IsRefError(es, relInfo))
                {
                    return FormulaNodeError.RefInstance;
                }
                if (es.FirstSheet != es.LastSheet)
                {
                    return FormulaNodeError.ValueInstance;
                }
                // Only a sheet of this workbook supplies a Cells collection; otherwise cells stays
                // null and the reference falls back to wrapper processing below.
                if (relInfo.Cache.IsInternalSupbook(es.SupbookIndex))
                {
                    cells = ((Worksheet)relInfo.Cache.Worksheets[es.FirstSheet]).Cells;
                }
            }
            else
            {
                cells = relInfo.Cells;
            }
            if (cells != null)
            {
                RangeReference r = pr.RangeReference;
                // The visitor is pointed at the target sheet before the row-by-row walk over the
                // reference's cell area, starting from its top-left cell.
                visitor.SetWorksheet(cells.sheet);
                cells.VisitCellByRow(r.ToCellArea(), r.StartRow, r.StartColumn, visitor, false, true);
                if (visitor.IsError)
                {
                    return visitor.GetResult();
                }
            }
            else
            {
                // Without a Cells collection the algorithm is fed directly, so the visitor and any
                // hidden, error or filter flags it carries are not used on this path.
                IRangeDataWrapperFormulaNode wrapper = pr.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 2);
                IFormulaCalcNode fcn = RangeDataWrapperUtil.Process(wrapper, algorithm, relInfo, true, true);
                wrapper.IsIdle = true;
                if (fcn != null && fcn.IsErrorNode)
                {
                    return fcn;
                }
            }

            return null;
        }
    }
}
