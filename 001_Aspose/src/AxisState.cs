/*
 * Groups the rows of a bound source range by their key columns and computes one or more aggregate
 * results per group. The aggregates can be built-in functions, a percent-of aggregate, or LAMBDA
 * functions. A caller first binds the data with TryBindSource, then the functions with
 * TryInitialize, and optionally the mode with TryResolveMode and AdvanceSource. It then uses
 * ExpandSources to get one cursor per function and passes them to BuildAllCombinations,
 * FillTotalValues or FillDerivedTotals. Failures are reported by a false return and an error value
 * left in ErrorResult. The per-function argument arrays in Arguments are rewritten on every
 * aggregation call, so one instance serves one evaluation at a time.
 */
using System;
using System.Collections;
internal sealed class AxisState {
    /// <summary>
    /// Data range bound by TryBindSource; AdvanceSource later replaces it with a view that has the
    /// first row removed.
    /// </summary>
    internal Cursor2 Source = null;
    /// <summary>
    /// Set only by AdvanceSource in mode 3, from Source.mob(0) taken before the first row is
    /// dropped.
    /// </summary>
    internal Cursor2 Leading = null;
    /// <summary>
    /// Holds one entry per aggregate; its length is 1 when a single function expression was given,
    /// and the code often tests this to choose the shared-function path.
    /// </summary>
    internal FormulaFunction[] Functions;
    /// <summary>
    /// For each function, the argument array whose slot 0 receives the rows being aggregated and
    /// whose slot 1, when present, receives the comparison range.
    /// </summary>
    internal FormulaValue2[][] Arguments;
    /// <summary>
    /// Set when the function list satisfies functions.mog() in TryInitialize; GetOrientedStatus and
    /// GetReverseStatus branch on it.
    /// </summary>
    internal bool IsReversed = false;
    internal bool HasPercentOf = false;
    internal bool HasLambda = false;
    internal bool HasExtendedLambda;
    /// <summary>
    /// Allocated only in the multi-function branch of TryInitialize; each slot holds a caption such
    /// as "% of", "LAMBDA" or the aggregate's own text.
    /// </summary>
    internal FormulaValue2[] Captions = null;
    /// <summary>
    /// Left null on success; every Try method that returns false stores the error to surface here
    /// first.
    /// </summary>
    internal FormulaValue2 ErrorResult = null;
    /// <summary>
    /// Stays in the range 0 to 3 once TryResolveMode succeeds; modes 1 and 3 are the ones that need
    /// at least two source rows.
    /// </summary>
    internal int Mode = 0;
    internal bool HasSubtotals = false;
    /// <summary>
    /// Calls moa(true) on the bound source; does nothing before TryBindSource has succeeded.
    /// </summary>
    internal void Reset() {
        if (Source != null) ((ArgumentBase) Source).moa(true);
    }
    /// <summary>
    /// True for modes 1 and 3, the two modes TryResolveMode refuses when the source has fewer than
    /// two rows.
    /// </summary>
    internal bool UsesExtendedMode() {
        return Mode == 1 || Mode == 3;
    }
    /// <summary>
    /// Returns -1 when there is a single function and 0 when IsReversed is false. When IsReversed
    /// is true it returns 1 or 2, choosing 2 when Source.mog() is false. GetReverseStatus mirrors
    /// this with the IsReversed test inverted.
    /// </summary>
    internal int GetOrientedStatus() {
        if (Functions.Length == 1)
            return -1;
        if (IsReversed) {
            if (!Source.mog()) return 2;
            return 1;
        }
        return 0;
    }
    internal int GetReverseStatus() {
        if (Functions.Length == 1)
            return -1;
        if (!IsReversed) {
            if (!Source.mog()) return 2;
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// Evaluates the expression into a cursor and stores it as Source. An expression for which
    /// uzr() holds fails with agsc before it is evaluated. A cursor that the helper flags fails,
    /// and its top-left cell becomes the error. A rowCount of 0 skips the size check; otherwise it
    /// must equal source.mob(), so rowCount 5 against a 4-row source fails with agsc.
    /// </summary>
    internal bool TryBindSource(FormulaValue2 expression, EvalContext3 context, int rowCount) {
        if (expression.uzr()) {
            ErrorResult = ErrorValue.agsc;
            return false;
        }
        Cursor2 source = ((ArrayRangeView2) expression.nql(context, ArrayFormulaHelpers.bqoc(ValueKind6.Value) | 1)).pcu(context);
        if (ArrayFormulaHelpers.bqoc(source)) {
            ErrorResult = source.loz(0, 0);
            return false;
        }
        if (rowCount != 0 && rowCount != source.mob()) {
            ErrorResult = ErrorValue.agsc;
            return false;
        }
        Source = source;
        return true;
    }
    /// <summary>
    /// Must run after TryBindSource, because both branches read Source. When functions.moe() holds,
    /// the expression is treated as a single function. Otherwise each element of the evaluated list
    /// is bound in turn, and the first binding failure aborts the whole call with ErrorResult
    /// already set.
    /// </summary>
    internal bool TryInitialize(FormulaValue2 expression, EvalContext3 context, bool checkSubtotals) {
        Cursor2 functions = expression.nql(context, ArrayFormulaHelpers.bqoc(ValueKind6.Reference));
        if (functions.moe()) {
            Functions = new FormulaFunction[1];
            Arguments = new FormulaValue2[1][];
            if (!TryBindFunction(expression, context, 0))
                return false;
            bool checkDistinct = true;
            if (checkSubtotals && !Source.mog()) {
                if (HasDistinctValues(context)) {
                    ErrorResult = ErrorValue.agsc;
                    return false;
                }
                checkDistinct = false;
            }
            // Parsed as HasLambda || (checkDistinct && HasDistinctValues), so any lambda forces
            // subtotals without scanning the source.
            if (HasLambda || checkDistinct && HasDistinctValues(context))
                HasSubtotals = true;
            return true;
        }
        // The list must satisfy mof() or mog(). Unless Source.mog() holds, the number of functions
        // must also equal Source.moc(). For example, two functions against a three-column source
        // fail with agsc.
        if (!functions.mof() && !functions.mog() || !Source.mog() && functions.mod() != Source.moc()) {
            ErrorResult = ErrorValue.agsc;
            return false;
        }
        int count = functions.mod();
        Functions = new FormulaFunction[count];
        Arguments = new FormulaValue2[count][];
        Captions = new FormulaValue2[count];
        if (functions.mog()) {
            IsReversed = true;
        }
        for (int index = 0; index < count; index++) {
            if (!TryBindFunction(functions.loz(index), context, index)) {
                return false;
            }
        }
        if (HasLambda || HasDistinctValues(context))
            HasSubtotals = true;
        return true;
    }
    /// <summary>
    /// Positions the cursor at the index returned by Source.loz(context, true) and evaluates the
    /// value there. It then walks the rest of the cursor. It returns true as soon as a later value
    /// passes nqn() and is a different object from the first one; comparison is by reference, not
    /// by value. A negative index or a failed lpg returns false, as does a first value that fails
    /// nqn(). The last two cases also log "SUMMARIZED".
    /// </summary>
    private bool HasDistinctValues(EvalContext3 context) {
        int index = Source.loz(context, true);
        if (index < 0) {
            return false;
        }
        Cursor2 cursor = Source;
        if (!cursor.lpg(index)) {
            ExceptionFormatter.LogMessage("SUMMARIZED");
            return false;
        }
        FormulaValue2 first = cursor.pcp().nql(context);
        if (!first.nqn()) {
            ExceptionFormatter.LogMessage("SUMMARIZED");
            return false;
        }
        while (cursor.lpe()) {
            FormulaValue2 current = cursor.pcp().nql(context);
            if (current.nqn() && (object) current != (object) first)
                return true;
        }
        return false;
    }
    internal bool TryResolveMode(FormulaValue2 mode, EvalContext3 context) {
        // With no explicit mode, the source needs at least two rows. Mode becomes 1 only when cell
        // (0,0) satisfies nql() and cell (1,0) satisfies nqm(); every other combination leaves
        // mode 0.
        if (mode == null) {
            if (Source.mob() < 2) {
                ErrorResult = ErrorValue.agsc;
                return false;
            }
            Mode = 0;
            mode = Source.loz(0, 0).nql(context);
            if (mode.nql()) {
                mode = Source.loz(1, 0).nql(context);
                if (mode.nqm()) {
                    Mode = 1;
                }
            }
            return true;
        }
        mode = mode.nql(context);
        // An error produced by evaluating the mode argument is passed through unchanged as the
        // result.
        if (mode.nqn()) {
            ErrorResult = mode;
            return false;
        }
        NumberValue number = mode.nqj(context, ConversionMode.Number);
        if (number == null) {
            ErrorResult = ErrorValue.agsc;
            return false;
        }
        int value = number.aiuk();
        // Accepts only values 0 to 3, and rejects 1 and 3 for a one-row source. So 3 with one row
        // fails with agsc, while 2 with one row succeeds.
        if (value < 0 || value > 3 || (value == 1 || value == 3) && Source.mob() < 2) {
            ErrorResult = ErrorValue.agsc;
            return false;
        }
        Mode = value;
        return true;
    }
    /// <summary>
    /// Produces the cursor array that the aggregation methods index by function position. When
    /// Source.mog() holds, every slot shares the same Source, one slot per function. Otherwise
    /// there is one slot per Source.moc() index, filled from Source.moc(index), so three columns
    /// give three cursors.
    /// </summary>
    internal Cursor2[] ExpandSources() {
        Cursor2 source = Source;
        Cursor2[] result;
        if (source.mog()) {
            result = new Cursor2[Functions.Length];
            for (int index = result.Length - 1; index > -1; index--) {
                result[index] = source;
            }
        } else {
            result = new Cursor2[source.moc()];
            for (int index = result.Length - 1; index > -1; index--) {
                result[index] = source.moc(index);
            }
        }
        return result;
    }
    /// <summary>
    /// Replaces Source with the view that starts at row 1 and keeps every column. For example, a
    /// 5-row source becomes 4 rows. In mode 3 the old first row is kept in Leading before it is
    /// dropped. This should be called at most once per binding, since each call removes another
    /// row.
    /// </summary>
    internal void AdvanceSource(EvalContext3 context) {
        Cursor2 source = Source;
        if (Mode == 3) {
            Leading = source.mob(0);
        }
        Source = source.loz(1, 0, source.mob() - 1, source.moc());
    }
    /// <summary>
    /// Writes "SUMMARIZED TOTAL 1" through "SUMMARIZED TOTAL n", where n is Source.moc(), into
    /// consecutive slots starting at offset. With offset 2 and n 3, values[2] to values[4] are
    /// filled, so the caller must size the array to hold offset + n entries.
    /// </summary>
    internal void FillPlaceholderNames(FormulaValue2[] values, int offset) {
        string prefix = "SUMMARIZED TOTAL ";
        for (int index = Source.moc(); index > 0; index--) {
            values[offset + index - 1] = new StringValue2(prefix + index.ToString());
        }
    }
    /// <summary>
    /// Each result row holds the key values in its first keyCount slots, followed by one aggregate
    /// per source cursor. A row that has not yet been claimed starts a new group. Every later
    /// unclaimed row whose keys all match it joins that group and is marked processed, so each row
    /// falls in exactly one group, and groups appear in the order their first row occurs.
    /// </summary>
    internal ArrayList BuildAllCombinations(Cursor2 source, Cursor2[] sources, int level, EvalContext3 context) {
        int column;
        int keyCount = source.moc();
        int row;
        FormulaValue2[] values;
        int width = keyCount + sources.Length;
        FormulaValue2[] totals = null;
        int rowCount = source.mob();
        FlagSet2 processed = FlagSet2.Create2(rowCount);
        IndexList rows = new IndexList(4);
        ArrayList result = new ArrayList();
        FormulaValue2 blank = null;
        bool blankPending = true;
        // When source.mok() holds, rows after source.mom() are not scanned as group leaders.
        int rowLimit = source.mok() ? source.mom() + 1 : rowCount;
        for (row = 0; row < rowLimit; row++) {
            if (processed[row]) {
                continue;
            }
            values = new FormulaValue2[width];
            // Copies the keyCount key cells of this row into the front of the new result row.
            ArrayFormulaHelpers.bqoc(source, row * keyCount, values, 0, keyCount, context, true);
            rows.Clear();
            rows.Add(row);
            for (int other = row + 1; other < rowLimit; other++) {
                if (processed[other])
                    continue;
                int skipTo = -1;
                // When the cursor cannot be placed at the row, the rows from here to rowCount are
                // not visited by the cursor. They all join the group as a single run if every key
                // equals the blank value, and the scan limit shrinks so the outer loop stops here.
                if (!source.lpg(other, 0)) {
                    rowLimit = other;
                    skipTo = rowCount;
                } else if (source.lpb() > other) {
                    skipTo = source.lpb();
                }
                if (skipTo > -1) {
                    if (blankPending) {
                        // The blank value is evaluated lazily and at most once per call, then
                        // reused for every skipped run.
                        blank = source.pcs().nql(context);
                        blankPending = false;
                    }
                    bool matches = true;
                    for (int k = keyCount - 1; k > -1; k--) {
                        if (!values[k].nqj(blank)) {
                            matches = false;
                            break;
                        }
                    }
                    if (matches)
                        rows.AddSequence(other, skipTo - other, 1);
                    // The scan resumes at skipTo, where the cursor actually stands; the loop
                    // increment then moves past it.
                    other = skipTo;
                    if (skipTo >= rowLimit)
                        break;
                }
                column = 0;
                // Compares this row's key cells left to right and stops at the first mismatch, so
                // column reaches keyCount only when every key matched.
                do {
                    // Once the cursor has moved past this row, the remaining key cells of the row
                    // are compared with the blank value instead of being read.
                    if (source.lpb() > other) {
                        if (blankPending) {
                            blank = source.pcs().nql(context);
                            blankPending = false;
                        }
                        while (column < keyCount) {
                            if (!values[column].nqj(blank))
                                break;
                            column++;
                        }
                        break;
                    }
                    // Columns below source.lpc() are compared with the blank value rather than
                    // with cursor cells.
                    int fixedCount = source.lpc();
                    if (column < fixedCount) {
                        if (blankPending) {
                            blank = source.pcs().nql(context);
                            blankPending = false;
                        }
                        while (column < fixedCount) {
                            if (!values[column].nqj(blank)) {
                                break;
                            }
                            column++;
                        }
                        if (column < fixedCount)
                            break;
                    }
                    if (!source.pcp().nql(context).nqj(values[column]))
                        break;
                    column++;
                } while (column < keyCount && source.lpe());
                if (column >= keyCount) {
                    rows.Add(other);
                    processed[other] = true;
                }
            }
            // Aggregates the collected group rows into the slots after the keys. With totals null,
            // divide false and rangeCount -1, no percent division takes place here.
            // rows.GetBuffer() may be longer than rows.Length(), which is why the count is passed
            // separately.
            FillDerivedTotals(0, rows.Length(), keyCount, values, sources, rows.GetBuffer(), false,
            totals, -1, -1, null, false, context);
            result.Add(values);
        }
        return result;
    }
    /// <summary>
    /// Fills a total row. Slot 0 gets the pivot settings' total text when level is 1 and the
    /// grand-total text otherwise. Further slots are filled with a fixed string value, and each
    /// aggregate lands at values[offset + index]. The aggregated rows are one row (count 1), a
    /// contiguous run from start, or the rows listed in rowIndices from start.
    /// </summary>
    internal void FillTotalValues(int start, int count, int level, int fillCount, int offset, FormulaValue2[] values, Cursor2[] sources, int[] rowIndices,
    bool sortIndices, bool sameRange, bool applyPercent, int rangeStart, int rangeCount, int[] rangeIndices, EvalContext3 context) {
        values[0] = new StringValue2(level == 1 ? context.alwv.aayk.PivotSettings.GetTextOfTotal() : context.alwv.aayk.PivotSettings.GetTextOfGrandTotal());
        ArrayUtil.FillObjects(values, 1, fillCount, StringValue2.bzhp);
        FormulaFunction[] functions = Functions;
        FormulaValue2[][] arguments = Arguments;
        FormulaFunction function = functions[0];
        FormulaValue2[] args = arguments[0];
        FormulaValue2 lastArg = null;
        FormulaValue2[] lambdaArgs = null;
        bool single = functions.Length == 1;
        bool hasLambda = HasLambda;
        bool sharedLambda = single && HasLambda;
        if (sharedLambda) {
            lambdaArgs = function.GetArguments();
            lastArg = lambdaArgs[lambdaArgs.Length - 1];
        }
        bool singleRow = count == 1;
        int[] indices = null;
        bool useIndices;
        // A single row is addressed directly, so a row index list is only used to translate start
        // into the real row.
        if (singleRow) {
            useIndices = false;
            if (rowIndices != null) {
                start = rowIndices[start];
            }
        } else if (rowIndices != null) {
            useIndices = true;
            if (!singleRow) {
                // Copies the slice when it must be sorted or covers only part of the buffer, so
                // the caller's rowIndices is never reordered.
                if (sortIndices || count < rowIndices.Length) {
                    indices = new int[count];
                    Array.Copy(rowIndices, start, indices, 0, count);
                    if (sortIndices)
                        Array.Sort<int>(indices);
                } else {
                    indices = rowIndices;
                }
            }
        } else {
            useIndices = false;
        }
        for (int index = sources.Length - 1; index > -1; --index) {
            if (!single) {
                args = arguments[index];
            }
            if (singleRow) {
                // The single row is wrapped as a 1x1 range of the chosen cursor.
                args[0] = new ArrayRange(sources[index].loz(start), 1, 1, ValueKind6.Array, ValueKind4.Function, true);
            } else if (useIndices) {
                args[0] = new ArrayWrapper(ChartSeriesLayout.ApplyRangeFunction(sources[index], indices, false));
            } else {
                args[0] = new ArrayWrapper(sources[index].lpg(0, start, count));
            }
            // LAMBDA aggregates are invoked through FormulaParser.tqz with the prepared arguments,
            // and built-in ones through Calculate. In the single-function case, function stays
            // functions[0] throughout the loop.
            if (sharedLambda || hasLambda && functions[index].GetToken().uvr() == WorksheetFunctionCode.LAMBDA) {
                if (!sharedLambda) {
                    function = functions[index];
                    lambdaArgs = functions[index].GetArguments();
                    lastArg = lambdaArgs[lambdaArgs.Length - 1];
                }
                if (args.Length > 1) {
                    // The second lambda argument is the same as the first when sameRange is set.
                    // Otherwise it is the whole cursor when rangeStart is negative, a contiguous
                    // slice, or the rows in rangeIndices.
                    args[1] = !sameRange ? new ArrayWrapper(rangeStart < 0 ? sources[index] : rangeIndices == null ? sources[index].lpg(0, rangeStart, rangeCount) : ChartSeriesLayout.ApplyRangeFunction(sources[index], rangeIndices, false)) : args[0];
                }
                // The lambda's last argument is temporarily replaced by lastArg.nqh(0) for the
                // call and restored afterwards. In the shared case the restore happens once, after
                // the loop.
                lambdaArgs[lambdaArgs.Length - 1] = lastArg.nqh(0);
                values[offset + index] = FormulaParser.tqz(context, function, args).nql(context);
                if (!sharedLambda) {
                    lambdaArgs[lambdaArgs.Length - 1] = lastArg;
                }
            } else {
                if (!single) {
                    function = functions[index];
                }
                values[offset + index] = function.Calculate(context).nql(context);
            }
        }
        if (sharedLambda) {
            lambdaArgs[lambdaArgs.Length - 1] = lastArg;
        }
        // Percent conversion only applies when applyPercent is set and the rows differ from the
        // comparison range.
        if (sameRange || !applyPercent) {
            return;
        }
        for (int k = sources.Length - 1; k > -1; --k) {
            // With one function every result is converted, otherwise only PERCENTOF results. A
            // numeric result that satisfies aiuo() becomes agrw, any other number is kept, and
            // errors and non-numbers become agsa.
            if (single || functions[k].GetToken().uvr() == WorksheetFunctionCode.PERCENTOF) {
                if (!values[offset + k].nqn()) {
                    NumberValue number = values[offset + k].nqj(context, ConversionMode.Number);
                    if (number != null) {
                        if (number.aiuo()) {
                            values[offset + k] = ErrorValue.agrw;
                        } else {
                            values[offset + k] = number;
                        }
                        continue;
                    }
                }
                values[offset + k] = ErrorValue.agsa;
            }
        }
    }
    /// <summary>
    /// Works like the aggregation loop of FillTotalValues but adds a division mode. With divide
    /// set, only two-argument built-in aggregates are recomputed: each becomes its existing value
    /// divided by the matching entry of totals, for example 30 over 120 giving 0.25. One-argument
    /// aggregates keep their values.
    /// </summary>
    internal void FillDerivedTotals(int start, int count, int offset, FormulaValue2[] values, Cursor2[] sources, int[] rowIndices, bool sortIndices,
    FormulaValue2[] totals, int rangeStart, int rangeCount, int[] rangeIndices, bool divide, EvalContext3 context) {
        int index;
        FormulaFunction[] functions;
        FormulaFunction function;
        bool sharedLambda;
        bool hasLambda;
        FormulaValue2[][] arguments;
        FormulaValue2[] args;
        FormulaValue2[] lambdaArgs = null;
        FormulaValue2 lastArg = null;
        int[] indices = null;
        functions = Functions;
        arguments = Arguments;
        function = functions[0];
        args = arguments[0];
        bool single = functions.Length == 1;
        hasLambda = HasLambda;
        sharedLambda = single && hasLambda;
        if (sharedLambda) {
            lambdaArgs = function.GetArguments();
            lastArg = lambdaArgs[lambdaArgs.Length - 1];
        }
        bool singleRow = count == 1;
        bool useIndices;
        if (singleRow) {
            useIndices = false;
            if (rowIndices != null) {
                start = rowIndices[start];
            }
        } else {
            useIndices = rowIndices != null;
        }
        for (index = sources.Length - 1; index > -1; --index) {
            if (!single) {
                function = functions[index];
                args = arguments[index];
            }
            if (args.Length > 1) {
                if (sharedLambda || hasLambda && function.GetToken().uvr() == WorksheetFunctionCode.LAMBDA) {
                    // A two-argument lambda is skipped when there is no comparison range, for
                    // example rangeCount -1 as passed from BuildAllCombinations.
                    if (rangeCount < 1) {
                        continue;
                    }
                } else if (divide) {
                    FormulaValue2 value = values[offset + index];
                    if (value.nqn()) {
                        continue;
                    }
                    FormulaValue2 total = totals[offset + index];
                    if (total.nqn()) {
                        values[offset + index] = total;
                        continue;
                    }
                    // An error in the value or in the total is kept as the result. When count
                    // equals rangeCount, the constant NumberValue.aiuh is stored instead of
                    // dividing.
                    values[offset + index] = count == rangeCount ? NumberValue.aiuh : new NumberValue(((NumberValue) value).aiuj() / ((NumberValue) total).aiuj());
                    continue;
                }
            } else if (divide) {
                continue;
            }
            if (singleRow) {
                args[0] = new ArrayRange(sources[index].loz(start), 1, 1, ValueKind6.Array, ValueKind4.Function, true);
            } else if (useIndices) {
                if (indices == null) {
                    // The row index array is resolved once and shared by all functions.
                    // rangeIndices is reused when it covers the same number of rows, and otherwise
                    // a copy is taken as in FillTotalValues.
                    if (sortIndices || count < rowIndices.Length) {
                        if (rangeCount == count && rangeIndices != null) {
                            indices = rangeIndices;
                        } else {
                            indices = new int[count];
                            Array.Copy(rowIndices, start, indices, 0, indices.Length);
                            if (sortIndices)
                                Array.Sort<int>(indices);
                        }
                    } else {
                        indices = rowIndices;
                    }
                }
                args[0] = new ArrayWrapper(ChartSeriesLayout.ApplyRangeFunction(sources[index], indices, false));
            } else {
                args[0] = new ArrayWrapper(sources[index].lpg(0, start, count));
            }
            if (!sharedLambda) {
                if (!hasLambda || function.GetToken().uvr() != WorksheetFunctionCode.LAMBDA) {
                    // A two-argument built-in with a comparison range is calculated on the group
                    // rows, then divided by the matching total. The same error and equal-count
                    // rules as the divide path apply.
                    if (rangeCount > 0 && args.Length > 1) {
                        FormulaValue2 value = function.Calculate(context).nql(context);
                        if (value.nqn()) {
                            values[offset + index] = value;
                            continue;
                        }
                        FormulaValue2 total = totals[offset + index];
                        if (total.nqn()) {
                            values[offset + index] = total;
                            continue;
                        }
                        values[offset + index] = count == rangeCount ? NumberValue.aiuh : new NumberValue(((NumberValue) value).aiuj() / ((NumberValue) total).aiuj());
                    } else {
                        values[offset + index] = function.Calculate(context).nql(context);
                    }
                    continue;
                }
                lambdaArgs = functions[index].GetArguments();
                lastArg = lambdaArgs[lambdaArgs.Length - 1];
            }
            if (args.Length > 1) {
                // Here the second lambda argument repeats the first only when rangeCount is 1.
                args[1] = rangeCount != 1 ? new ArrayWrapper(rangeStart < 0 ? sources[index] : rangeIndices == null ? sources[index].lpg(0, rangeStart, rangeCount) : ChartSeriesLayout.ApplyRangeFunction(sources[index], rangeIndices, false)) : args[0];
            }
            lambdaArgs[lambdaArgs.Length - 1] = lastArg.nqh(0);
            values[offset + index] = FormulaParser.tqz(context, function, args).nql(context);
            if (!sharedLambda) {
                lambdaArgs[lambdaArgs.Length - 1] = lastArg;
            }
        }
        if (sharedLambda) {
            lambdaArgs[lambdaArgs.Length - 1] = lastArg;
        }
    }
    /// <summary>
    /// Fills Functions[index] and Arguments[index] for one expression. A name is read as a built-in
    /// aggregate when IsPrefixBKind holds, using the code parsed from its text after the first
    /// seven characters. A name that resolves externally or a function expression is accepted only
    /// when it is a LAMBDA. Anything else, including an unlisted code, fails with agsc.
    /// </summary>
    private bool TryBindFunction(FormulaValue2 expression, EvalContext3 context, int index) {
        if (expression.nqj() == ValueKind4.Name) {
            NameRecord2 name = ((NameReferenceExpression) expression).GetNameInfo();
            if (name.IsPrefixBKind()) {
                WorksheetFunctionCode code = FormulaValue.uvr(name.text.Substring(7));
                switch (code) {
                    case WorksheetFunctionCode.PERCENTOF: {
                            HasPercentOf = true;
                            // PERCENTOF gets a two-slot argument array whose second slot is preset
                            // to NumberValue.aiuh. That array is the one handed to the constructor
                            // and stored in Arguments, which the aggregation methods later
                            // overwrite.
                            FormulaValue2[] args = new FormulaValue2[2];
                            args[1] = NumberValue.aiuh;
                            Functions[index] = new FormulaFunction(ValueKind6.Value, FormulaValue.uvv(602), args);
                            Arguments[index] = args;
                            if (Functions.Length > 1) {
                                Captions[index] = new StringValue2("% of");
                            }
                            return true;
                        }
                    case WorksheetFunctionCode.COUNT:
                    case WorksheetFunctionCode.SUM:
                    case WorksheetFunctionCode.AVERAGE:
                    case WorksheetFunctionCode.MIN:
                    case WorksheetFunctionCode.MAX:
                    case WorksheetFunctionCode.COUNTA:
                    case WorksheetFunctionCode.PRODUCT:
                    case WorksheetFunctionCode.MEDIAN:
                    case WorksheetFunctionCode.MODE_SNGL:
                    case WorksheetFunctionCode.VAR_P:
                    case WorksheetFunctionCode.VAR_S:
                    case WorksheetFunctionCode.CONCAT:
                    case WorksheetFunctionCode.STDEV_P:
                    case WorksheetFunctionCode.STDEV_S:
                    case WorksheetFunctionCode.ARRAYTOTEXT: {
                            // Each listed aggregate is rebuilt from its own code with a single
                            // argument slot.
                            FormulaValue aggregate = FormulaValue.uvv((int) code);
                            FormulaValue2[] args = new FormulaValue2[1];
                            Functions[index] = new FormulaFunction(ValueKind6.Value, aggregate, args);
                            Arguments[index] = args;
                            if (Functions.Length > 1) {
                                Captions[index] = new StringValue2(aggregate.uvq());
                            }
                            return true;
                        }
                }
            }
            else if (name.NeedsRecalc(context)) {
                // A name that needs recalculation fails with agry instead of the generic agsc.
                ErrorResult = ErrorValue.agry;
                return false;
            }
            else if (name.TryResolveExternal(context)) {
                FormulaValue2 resolved = expression.ziu(context);
                if (resolved.nqj() == ValueKind4.Function) {
                    FormulaFunction lambda = (FormulaFunction) resolved;
                    if (lambda.GetToken().uvr() == WorksheetFunctionCode.LAMBDA) {
                        SetLambda(lambda, index);
                        return true;
                    }
                }
            }
        } else if (expression.nqj() == ValueKind4.Function) {
            FormulaFunction lambda = (FormulaFunction) expression;
            if (lambda.GetToken().uvr() == WorksheetFunctionCode.LAMBDA) {
                SetLambda(lambda, index);
                return true;
            }
        }
        ErrorResult = ErrorValue.agsc;
        return false;
    }
    /// <summary>
    /// Marks the state as using lambdas. A lambda with more than two parameters gets a two-slot
    /// argument array, so the aggregation methods also pass it a comparison range; others get one
    /// slot.
    /// </summary>
    private void SetLambda(FormulaFunction lambda, int index) {
        HasLambda = true;
        Functions[index] = lambda;
        if (Functions.Length > 1) {
            Captions[index] = new StringValue2("LAMBDA");
        }
        if (lambda.ArgumentCount() > 2) {
            HasExtendedLambda = true;
            Arguments[index] = new FormulaValue2[2];
        } else {
            Arguments[index] = new FormulaValue2[1];
        }
    }
}
