/*
 * Evaluates a set of spreadsheet functions: sums of element-wise products, running accumulations,
 * a numbered subtotal, a numbered statistic with option flags, text concatenation and joining, two
 * switch-style selectors, and a call handed to a worksheet's function host. Each evaluator checks
 * and converts its arguments in order and returns the first error it meets, so argument order
 * decides which error wins. Range arguments become Cursor2 objects that are fed to an
 * IContentMutator through ArrayFormulaHelpers.Accumulate, and Take reads the result. Every cursor
 * obtained is released with Release(true), including on early returns, so the error paths release
 * whatever is still held. AccumulateFiltered is the shared path that walks a referenced area
 * through a visibility or value filter instead of a plain cursor.
 */
using System;
using System.Text;
using Aspose.Cells;

/// <summary>
/// Each evaluator takes the argument array and an evaluation context and returns a FormulaValue2.
/// Failures come back as error values rather than exceptions.
/// </summary>
internal abstract class FormulaFunctions {
    protected FormulaFunctions() {
    }

    /// <summary>
    /// Feeds args[start] up to but not including args[end] into one accumulator and returns its
    /// Take result. The first error produced by any argument stops the loop and is returned
    /// instead, so later arguments are never read. If start equals end, the result is whatever the
    /// untouched accumulator gives from Take.
    /// </summary>
    public static FormulaValue2 AccumulateArguments(IContentMutator accumulator, FormulaValue2[] args, EvalContext3 context, int start, int end) {
        for (; start < end; start++) {
            FormulaValue2 value = args[start];
            // A sheet-scoped argument is not expanded through a cursor. The accumulator is
            // switched to array mode for each such argument, and Replace receives the whole value.
            if (value.IsSheetScoped()) {
                accumulator.Apply(ValueKind6.Array, context);
                value = accumulator.Replace(value, context);
                if (value != null && value.IsError()) {
                    return value;
                }
                continue;
            }
            // The extra 2 bit is added to the array flags on every cursor request in this file
            // that feeds an aggregate. The AccumulateFiltered fallback and the statistic path use
            // the same bit.
            Cursor2 cursor = value.GetReference(context, ArrayFormulaHelpers.GetFlags(ValueKind6.Array) | 2);
            value = ArrayFormulaHelpers.Accumulate(cursor, accumulator, context, true);
            ((ArgumentBase)cursor).Release(true);
            if (value != null && value.IsError()) {
                return value;
            }
        }
        // Reached only when no argument produced an error.
        return accumulator.Take();
    }

    /// <summary>
    /// Sums the element-wise products of its arguments, using array evaluation. It has separate
    /// paths for one, two and three or more arguments. A single cell holding a number is returned
    /// or multiplied directly. A single cell holding text or a boolean gives #VALUE!, unless the
    /// cursor's source kind is None, in which case it counts as zero. Arrays whose shapes differ
    /// give the first error found while scanning them, otherwise #VALUE!.
    /// </summary>
    public static FormulaValue2 EvaluateSumProduct(FormulaValue2[] args, EvalContext3 context) {
        // Forces array evaluation, so references and expressions produce full arrays rather than
        // an implicit single value.
        context = context.AsArrayContext();
        FormulaValue2 value;
        Cursor2 cursor;
        // With one argument, the result is the plain sum of all its cells.
        if (args.Length == 1) {
            value = args[0];
            // Here a null argument is tested before an error. The two-argument branch tests in the
            // opposite order.
            if (value.IsNull()) {
                return ErrorValue.ValueError;
            }
            if (value.IsError()) {
                return value;
            }
            cursor = ArrayFormulaHelpers.ToCursor(value, context);
            if (ArrayFormulaHelpers.IsErrorCursor(cursor)) {
                ((ArgumentBase)cursor).Release(true);
                return cursor.GetCell(0, 0);
            }
            // A one-cell cursor skips the aggregator. A number or an error is returned as is. A
            // non-number yields zero only when the source kind is None, otherwise #VALUE!.
            if (cursor.IsSingleCell()) {
                value = cursor.GetCell(0, 0).GetTarget(context);
                if (value.IsNumber()) {
                    return value;
                }
                if (value.IsError()) {
                    return value;
                }
                if (cursor.GetSourceKind() == ValueKind4.None) {
                    return NumberValue.Zero;
                }
                return ErrorValue.ValueError;
            }
            // The false flag is the same one passed to SumAggregator everywhere in this file
            // except the statistic path, where it carries the ignore-errors option.
            SumAggregator sum = new SumAggregator(false);
            value = ArrayFormulaHelpers.Accumulate(cursor, (IContentMutator)sum, context, true);
            ((ArgumentBase)cursor).Release(true);
            if (value != null && value.IsError()) {
                return value;
            }
            return sum.Take();
        } else if (args.Length == 2) {
            value = args[0];
            if (value.IsError()) {
                return value;
            }
            if (value.IsNull()) {
                return ErrorValue.ValueError;
            }
            Cursor2 first = ArrayFormulaHelpers.ToCursor(value, context);
            if (ArrayFormulaHelpers.IsErrorCursor(first)) {
                ((ArgumentBase)first).Release(true);
                return first.GetCell(0, 0);
            }
            value = args[1];
            if (value.IsError()) {
                return value;
            }
            if (value.IsNull()) {
                return ErrorValue.ValueError;
            }
            Cursor2 second = ArrayFormulaHelpers.ToCursor(value, context);
            if (ArrayFormulaHelpers.IsErrorCursor(second)) {
                ((ArgumentBase)first).Release(true);
                ((ArgumentBase)second).Release(true);
                return second.GetCell(0, 0);
            }
            // When the shapes differ, no products are formed. Both arrays are scanned in order for
            // an embedded error: an error in the first wins over one in the second, and #VALUE! is
            // returned only if neither holds an error.
            if (first.GetRows() != second.GetRows() || first.GetColumns() != second.GetColumns()) {
                ErrorScanner scanner = new ErrorScanner();
                value = ArrayFormulaHelpers.Accumulate(first, (IContentMutator)scanner, context, true);
                ((ArgumentBase)first).Release(true);
                if (value != null && value.IsError()) {
                    ((ArgumentBase)second).Release(true);
                    return value;
                }
                value = ArrayFormulaHelpers.Accumulate(second, (IContentMutator)scanner, context, true);
                ((ArgumentBase)second).Release(true);
                if (value != null && value.IsError()) {
                    return value;
                }
                return ErrorValue.ValueError;
            }
            // Same shape and one cell each, so the result is a plain product of the two cells.
            if (first.IsSingleCell()) {
                ((ArgumentBase)first).Release(true);
                ((ArgumentBase)second).Release(true);
                value = first.GetCell(0, 0).GetTarget(context);
                if (value.IsNumber()) {
                    double factor = ((NumberValue)value).GetValue();
                    value = second.GetCell(0, 0).GetTarget(context);
                    if (value.IsNumber()) {
                        // A zero on either side returns the shared zero value without multiplying,
                        // even if the other factor is large.
                        if (factor == 0.0 || ((NumberValue)value).IsZero()) {
                            return NumberValue.Zero;
                        }
                        return new NumberValue(factor * ((NumberValue)value).GetValue());
                    }
                    if (value.IsError()) {
                        return value;
                    }
                    if (second.GetSourceKind() == ValueKind4.None) {
                        return NumberValue.Zero;
                    }
                    return ErrorValue.ValueError;
                } else {
                    if (value.IsError()) {
                        return value;
                    }
                    // When the first argument is not an array literal, a non-number first cell
                    // gives #VALUE!.
                    if (args[0].GetKind() != ValueKind6.ArrayValue) {
                        return ErrorValue.ValueError;
                    }
                    value = second.GetCell(0, 0).GetTarget(context);
                    if (value.IsError()) {
                        return value;
                    }
                    // The result is zero only if the second cell is a number or its source is
                    // None. Its error still takes priority.
                    if (!value.IsNumber() && second.GetSourceKind() != ValueKind4.None) {
                        return ErrorValue.ValueError;
                    }
                    return NumberValue.Zero;
                }
            } else {
                // Larger arrays are paired cell by cell. ArrayResultNode combines first and second
                // through the PairedCursorSet, and the SumAggregator adds up the pairwise results.
                PairedCursorSet pairs = new PairedCursorSet(context);
                Cursor2 products = new ArrayResultNode(ValueKind6.Array, ValueKind4.Function, first, second, (ICursorSet)pairs, context);
                SumAggregator sum = new SumAggregator(false);
                value = ArrayFormulaHelpers.Accumulate(products, (IContentMutator)sum, context, true);
                // If pairing raised an error and the pair set recorded entries, the first array is
                // scanned and its own error replaces the one from pairing. This keeps the first
                // argument's error ahead of the second's.
                if (value != null && value.IsError()) {
                    if (pairs.GetCount() > 0) {
                        ErrorScanner scanner = new ErrorScanner();
                        FormulaValue2 firstError = ArrayFormulaHelpers.Accumulate(first, (IContentMutator)scanner, context, false);
                        if (firstError != null && firstError.IsError()) {
                            value = firstError;
                        }
                    }
                    ((ArgumentBase)first).Release(true);
                    ((ArgumentBase)second).Release(true);
                    return value;
                }
                ((ArgumentBase)first).Release(true);
                ((ArgumentBase)second).Release(true);
                return sum.Take();
            }
        } else {
            // With three or more arguments, every cursor is built first. The first cursor fixes
            // the shape and a candidate rectangle (minRow..maxRow, minColumn..maxColumn) where
            // nonzero products can occur. Each later cursor must match that shape and can only
            // narrow the rectangle.
            Cursor2[] cursors = new Cursor2[args.Length];
            int rows = 0;
            int columns = 0;
            // -1 marks bounds not yet known. They stay -1 when the first cursor reports no bounded
            // area and its default value routes to fallback or error.
            int minRow = -1;
            int minColumn = -1;
            int maxRow = -1;
            int maxColumn = -1;
            // fallback means every product is known to be zero, though the arrays must still be
            // scanned for errors. hasError means the result is #VALUE! unless a scan finds a
            // concrete error first.
            bool fallback = false;
            bool hasError = false;
            for (int index = 0; index < args.Length; index++) {
                value = args[index];
                if (value.IsNull()) {
                    for (int k = 0; k < index; k++) {
                        ((ArgumentBase)cursors[k]).Release(true);
                    }
                    return ErrorValue.ValueError;
                }
                if (value.IsError()) {
                    for (int k = 0; k < index; k++) {
                        ((ArgumentBase)cursors[k]).Release(true);
                    }
                    return value;
                }
                cursor = ArrayFormulaHelpers.ToCursor(value, context);
                if (ArrayFormulaHelpers.IsErrorCursor(cursor)) {
                    for (int k = 0; k < index; k++) {
                        ((ArgumentBase)cursors[k]).Release(true);
                    }
                    ((ArgumentBase)cursor).Release(true);
                    return cursor.GetCell(0, 0);
                }
                cursors[index] = cursor;
                // The first cursor's bounds are taken as the starting rectangle. When they do not
                // cover the whole array, its default value decides whether cells outside them
                // matter.
                if (index == 0) {
                    rows = cursor.GetRows();
                    columns = cursor.GetColumns();
                    minRow = cursor.GetMinRow();
                    // A negative minimum row means only the cursor's default value is consulted.
                    // An error default flags an error, a zero or non-number default makes every
                    // product zero, and a nonzero number default makes the whole array the
                    // rectangle.
                    if (minRow < 0) {
                        value = cursor.GetDefaultValue().GetTarget(context);
                        switch (value.GetValueKind()) {
                            case ValueKind4.Error:
                                hasError = true;
                                break;
                            case ValueKind4.Double:
                                if (((NumberValue)value).IsZero()) {
                                    fallback = true;
                                } else {
                                    // A nonzero default reaches every cell. For a 3 by 4 array
                                    // this gives rows 0..2 and columns 0..3.
                                    minRow = 0;
                                    maxRow = rows - 1;
                                    minColumn = 0;
                                    maxColumn = columns - 1;
                                }
                                break;
                            default:
                                fallback = true;
                                break;
                        }
                        continue;
                    }
                    maxRow = cursor.GetMaxRow();
                    minColumn = cursor.GetMinColumn();
                    maxColumn = cursor.GetMaxColumn();
                    // Cells outside the populated area carry the default value. A nonzero numeric
                    // default therefore widens the rectangle to the full array. A zero or
                    // non-number default keeps it tight, since those cells add nothing to the sum.
                    if (minRow > 0 || minColumn > 0 || maxRow < rows - 1 || maxColumn < columns - 1) {
                        value = cursor.GetDefaultValue().GetTarget(context);
                        if (value.IsNumber() && !((NumberValue)value).IsZero()) {
                            minRow = 0;
                            minColumn = 0;
                            maxRow = rows - 1;
                            maxColumn = columns - 1;
                        }
                    }
                    continue;
                }
                // Once an error or a zero result is certain, later cursors are still built and
                // stored so they can be released and scanned for errors below. Only their shape
                // and bounds checks are skipped.
                if (hasError) {
                    continue;
                }
                // A shape mismatch with the first array is recorded as an error rather than
                // returned at once. The remaining arguments are still turned into cursors.
                if (rows != cursor.GetRows() || columns != cursor.GetColumns()) {
                    hasError = true;
                    continue;
                }
                if (fallback) {
                    continue;
                }
                // The other cursor's bounds either leave the rectangle alone, narrow it, or prove
                // that all products are zero.
                int otherMinRow = cursor.GetMinRow();
                if (otherMinRow < 0) {
                    value = cursor.GetDefaultValue().GetTarget(context);
                    if (value.IsError()) {
                        hasError = true;
                    } else if (value.IsNull() || (object)value == (object)NumberValue.Zero || !value.IsNumber() || ((NumberValue)value).GetValue() == 0.0) {
                        fallback = true;
                    }
                    continue;
                }
                int otherMaxRow = cursor.GetMaxRow();
                int otherMinColumn = cursor.GetMinColumn();
                int otherMaxColumn = cursor.GetMaxColumn();
                // Bounds that cover the full shape, whether reported as exact or as past the
                // edges, cannot narrow anything.
                if (otherMinRow <= 0 && otherMinColumn <= 0 && otherMaxRow >= rows - 1 && otherMaxColumn >= columns - 1) {
                    continue;
                }
                value = cursor.GetDefaultValue().GetTarget(context);
                if (value.IsError()) {
                    hasError = true;
                } else if (!value.IsNumber() || ((NumberValue)value).IsZero()) {
                    // With a zero or non-number default, only this cursor's populated area can
                    // give nonzero products. If it does not overlap the rectangle, every product
                    // is zero. For example, rows 5..6 against a rectangle of rows 0..3 are
                    // disjoint.
                    if (otherMaxRow < minRow || otherMinRow > maxRow || otherMaxColumn < minColumn || otherMinColumn > maxColumn) {
                        fallback = true;
                    } else {
                        // The rectangle shrinks to the overlap. For example, rows 0..5 intersected
                        // with rows 2..8 become rows 2..5. A nonzero numeric default skips this
                        // narrowing.
                        if (otherMaxRow < maxRow) {
                            maxRow = otherMaxRow;
                        }
                        if (otherMinRow > minRow) {
                            minRow = otherMinRow;
                        }
                        if (otherMaxColumn < maxColumn) {
                            maxColumn = otherMaxColumn;
                        }
                        if (otherMinColumn > minColumn) {
                            minColumn = otherMinColumn;
                        }
                    }
                }
            }
            // Error or all-zero: the result is either an embedded error, #VALUE! or zero. No
            // products are computed.
            if (hasError || fallback) {
                // For one-cell arrays with no shape error, each cell must be a number or come from
                // a source of kind None. Otherwise the result is #VALUE!, and the remaining
                // cursors are released first.
                if (!hasError && rows == 1 && columns == 1) {
                    for (int index = 0; index < cursors.Length; index++) {
                        if (!cursors[index].GetCell(0, 0).GetTarget(context).IsNumber() && cursors[index].GetSourceKind() != ValueKind4.None) {
                            // The current cursor is released first, then the index moves past it
                            // to release the rest.
                            ((ArgumentBase)cursors[index]).Release(true);
                            index++;
                            for (; index < cursors.Length; index++) {
                                ((ArgumentBase)cursors[index]).Release(true);
                            }
                            return ErrorValue.ValueError;
                        }
                        ((ArgumentBase)cursors[index]).Release(true);
                    }
                    return NumberValue.Zero;
                }
                // Otherwise each array is scanned in argument order, and the first concrete error
                // found is returned. Every cursor is released whether or not an error is found.
                ErrorScanner scanner = new ErrorScanner();
                for (int index = 0; index < cursors.Length; index++) {
                    cursor = cursors[index];
                    value = ArrayFormulaHelpers.Accumulate(cursor, (IContentMutator)scanner, context, true);
                    ((ArgumentBase)cursor).Release(true);
                    if (value != null && value.IsError()) {
                        for (index++; index < cursors.Length; index++) {
                            ((ArgumentBase)cursors[index]).Release(true);
                        }
                        return value;
                    }
                }
                // No embedded error was found, so a shape mismatch gives #VALUE! and an all-zero
                // case gives zero.
                if (hasError) {
                    return ErrorValue.ValueError;
                }
                return NumberValue.Zero;
            } else {
                // tracker is assigned on every path below that reaches the aggregation. The
                // one-cell paths return before it is used.
                ZoomFactorCalculator tracker = null;
                if (rows == 1) {
                    if (columns == 1) {
                        // One-cell arrays are multiplied directly. A zero factor stops
                        // multiplication but not the checks, so a later non-number cell can still
                        // turn the result into #VALUE!.
                        double product = 1.0;
                        bool isZero = false;
                        for (int index = 0; index < cursors.Length; index++) {
                            value = cursors[index].GetCell(0, 0).GetTarget(context);
                            switch (value.GetValueKind()) {
                                // A null cell is recorded as an error, but the loop goes on so
                                // each cursor is released and later errors can still be returned.
                                case ValueKind4.Null:
                                    hasError = true;
                                    break;
                                case ValueKind4.Error:
                                    // An error cell releases the current cursor and all later
                                    // ones. It is returned immediately, ahead of any earlier
                                    // #VALUE! condition.
                                    for (; index < cursors.Length; index++) {
                                        ((ArgumentBase)cursors[index]).Release(true);
                                    }
                                    return value;
                                case ValueKind4.Double:
                                    if (!isZero) {
                                        NumberValue number = (NumberValue)value;
                                        if (number.IsZero()) {
                                            isZero = true;
                                        } else {
                                            product *= number.GetValue();
                                        }
                                    }
                                    break;
                                // A non-number counts as zero only when its source is None. For
                                // example, a blank cell does not poison the product.
                                default:
                                    if (cursors[index].GetSourceKind() == ValueKind4.None) {
                                        isZero = true;
                                    } else {
                                        hasError = true;
                                    }
                                    break;
                            }
                            ((ArgumentBase)cursors[index]).Release(true);
                        }
                        if (hasError) {
                            return ErrorValue.ValueError;
                        }
                        if (isZero) {
                            return NumberValue.Zero;
                        }
                        return new NumberValue(product);
                    } else {
                        // A row vector whose rectangle is one column wide has only one place where
                        // a product can be nonzero. For example, with columns 2..2 only column 2
                        // is evaluated, through ProductAt.
                        if (minColumn == maxColumn) {
                            return ProductAt(cursors, context, 0, minColumn);
                        }
                        tracker = new ZoomFactorCalculator(context);
                        cursor = new BoundedSequence(ValueKind6.Array, ValueKind4.Function, cursors, (IScalable2)tracker, context);
                    }
                } else if (columns == 1) {
                    if (minRow == maxRow) {
                        return ProductAt(cursors, context, minRow, 0);
                    }
                    tracker = new ZoomFactorCalculator(context);
                    cursor = new BoundedSequence(ValueKind6.Array, ValueKind4.Function, cursors, (IScalable2)tracker, context);
                } else if (minRow == maxRow) {
                    if (minColumn == maxColumn) {
                        return ProductAt(cursors, context, minRow, minColumn);
                    }
                    tracker = new ZoomFactorCalculator(context);
                    cursor = new MultiAreaReference(ValueKind6.Array, ValueKind4.Function, cursors, (IScalable2)tracker, context);
                } else {
                    tracker = new ZoomFactorCalculator(context);
                    cursor = new MultiAreaReference(ValueKind6.Array, ValueKind4.Function, cursors, (IScalable2)tracker, context);
                }
                // Sums the element-wise products produced by the combining cursor.
                SumAggregator sum = new SumAggregator(false);
                value = ArrayFormulaHelpers.Accumulate(cursor, (IContentMutator)sum, context, true);
                if (value != null && value.IsError()) {
                    // On an error, the first tracker.GetCount() arguments are scanned in order.
                    // The first concrete error found replaces the one from aggregation, so the
                    // earliest argument's error is reported.
                    if (tracker.GetCount() > 0) {
                        ErrorScanner scanner = new ErrorScanner();
                        int count = tracker.GetCount();
                        for (int index = 0; index < count; index++) {
                            FormulaValue2 error = ArrayFormulaHelpers.Accumulate(cursors[index], (IContentMutator)scanner, context, false);
                            if (error != null && error.IsError()) {
                                value = error;
                                break;
                            }
                        }
                    }
                } else {
                    value = sum.Take();
                }
                // Every argument cursor is released here, on both the error and success paths.
                foreach (Cursor2 item in cursors) {
                    ((ArgumentBase)item).Release(true);
                }
                return value;
            }
        }
    }

    /// <summary>
    /// Multiplies the cells at (row, column) across all cursors, releasing each cursor as it goes.
    /// Once a factor is zero or not a number, the product is known to be zero. From that cursor on,
    /// each array is only scanned for errors, and the first error found is returned instead of
    /// zero. For example, factors 2, 0 and 3 give zero unless the third array contains an error.
    /// </summary>
    private static FormulaValue2 ProductAt(Cursor2[] cursors, EvalContext3 context, int row, int column) {
        ErrorScanner scanner = null;
        double product = 1.0;
        bool fallback = false;
        for (int index = 0; index < cursors.Length; index++) {
            FormulaValue2 value;
            // In fallback mode the cell value is ignored. The scanner created when fallback began
            // is reused for every later cursor.
            if (fallback) {
                value = ArrayFormulaHelpers.Accumulate(cursors[index], (IContentMutator)scanner, context, true);
                if (value != null && value.IsError()) {
                    for (; index < cursors.Length; index++) {
                        ((ArgumentBase)cursors[index]).Release(true);
                    }
                    return value;
                }
            } else {
                // An error at the cell itself is returned before fallback begins, and all cursors
                // from this one on are released.
                value = cursors[index].GetCell(row, column).GetTarget(context);
                switch (value.GetValueKind()) {
                    case ValueKind4.Error:
                        for (; index < cursors.Length; index++) {
                            ((ArgumentBase)cursors[index]).Release(true);
                        }
                        return value;
                    case ValueKind4.Double:
                        NumberValue number = (NumberValue)value;
                        if (number.IsZero()) {
                            fallback = true;
                        } else {
                            product *= number.GetValue();
                        }
                        break;
                    default:
                        fallback = true;
                        break;
                }
                // The cursor that triggered fallback is scanned as a whole too, so an error
                // elsewhere in its array still wins over the zero.
                if (fallback) {
                    scanner = new ErrorScanner();
                    value = ArrayFormulaHelpers.Accumulate(cursors[index], (IContentMutator)scanner, context, true);
                    if (value != null && value.IsError()) {
                        for (; index < cursors.Length; index++) {
                            ((ArgumentBase)cursors[index]).Release(true);
                        }
                        return value;
                    }
                }
            }
            ((ArgumentBase)cursors[index]).Release(true);
        }
        // Fallback means at least one factor was zero or non-numeric.
        if (fallback) {
            return NumberValue.Zero;
        }
        return new NumberValue(product);
    }

    /// <summary>
    /// Converts args[0] to a number. Anything that cannot be converted gives #VALUE!, and an error
    /// is returned as is. A nonzero seed builds a DecayingSeries from the worksheet settings and
    /// the seed. A zero seed uses a plain SumAggregator. The remaining arguments are then fed
    /// through AccumulateArguments.
    /// </summary>
    public static FormulaValue2 EvaluateWithSeed(FormulaValue2[] args, EvalContext3 context) {
        IContentMutator accumulator = null;
        FormulaValue2 value = args[0].ToErrorIfInvalid(context);
        if (value.IsError()) {
            return value;
        }
        NumberValue number = value.ResolveWith(context, ConversionMode.All);
        if (number == null) {
            return ErrorValue.ValueError;
        }
        if (number.GetValue() != 0.0) {
            accumulator = new DecayingSeries(context.Worksheet.GetSettings(), number.GetValue());
        }
        if (accumulator == null) {
            accumulator = new SumAggregator(false);
        }
        return AccumulateArguments(accumulator, args, context, 1, args.Length);
    }

    /// <summary>
    /// Picks an aggregator from the function number in args[0], then feeds each later argument
    /// through a ValueCheckFilter. Every later argument must be a cell reference: any other value
    /// is logged when logging is on and gives #VALUE!. The first error from a filtered area is
    /// returned.
    /// </summary>
    public static FormulaValue2 EvaluateSubtotal(FormulaValue2[] args, EvalContext3 context) {
        double[] numbers = new double[1];
        FormulaValue2 value = ValueConverter2.CollectNumbers(args, context, 0, numbers, ConversionMode.All);
        if (value != null) {
            return value;
        }
        IContentMutator accumulator = null;
        // The number is truncated, so 9.7 selects code 9. Codes 1 to 11 and 101 to 111 choose the
        // same aggregators in pairs. Any other code, such as 0 or 12, gives #VALUE!.
        switch ((int)numbers[0]) {
            case 1:
            case 101:
                accumulator = new MeanAccumulator(false, false);
                break;
            case 2:
            case 102:
                accumulator = new RangeFilter(false, false);
                break;
            case 3:
            case 103:
                accumulator = new RangeFilter(true, false);
                break;
            case 4:
            case 104:
                accumulator = new MaxAggregator(false, false);
                break;
            case 5:
            case 105:
                accumulator = new MinimumValueTracker(false, false);
                break;
            case 6:
            case 106:
                accumulator = new ScalarAccumulator(false);
                break;
            case 7:
            case 107:
                accumulator = new StatisticAggregator(WorksheetFunctionCode.STDEV, false);
                break;
            case 8:
            case 108:
                accumulator = new StatisticAggregator(WorksheetFunctionCode.STDEVP, false);
                break;
            case 9:
            case 109:
                accumulator = new SumAggregator(false);
                break;
            case 10:
            case 110:
                accumulator = new VarianceAggregator(false, false, false);
                break;
            case 11:
            case 111:
                accumulator = new VarianceAggregator(true, false, false);
                break;
            default:
                return ErrorValue.ValueError;
        }
        // Value mode is set once, before any area is visited. AccumulateArguments instead sets
        // array mode per sheet-scoped argument.
        accumulator.Apply(ValueKind6.Value, context);
        // Only the 101 to 111 codes pass true to the filter. For example, 109 sums like 9 but with
        // this flag set.
        bool excludeHidden = (int)numbers[0] > 100;
        ValueCheckFilter filter = new ValueCheckFilter(context, accumulator, excludeHidden);
        for (int i = 1; i < args.Length; i++) {
            value = args[i].ToErrorIfInvalid(context);
            if (value.IsError()) {
                return value;
            }
            // AccumulateFiltered returns null on success. Any value it returns is taken as the
            // result, so filtering stops at the first area that yields one.
            if (value.IsCellReference()) {
                value = AccumulateFiltered(accumulator, (CellSearchBase)filter, context, (ReferenceExpression)value);
                if (value != null) {
                    return value;
                }
            } else {
                if (ExceptionFormatter.ShouldLog()) {
                    StringBuilder message = new StringBuilder(StringTable.GetString(-301452871));
                    value.AppendTo(message, context.GetFormatContext());
                    ExceptionFormatter.LogMessage(message.ToString());
                }
                return ErrorValue.ValueError;
            }
        }
        return accumulator.Take();
    }

    /// <summary>
    /// Appends the text form of each argument's target value, in order. An error argument is
    /// returned as is, and an argument with no text form gives #VALUE!. Arguments are not expanded
    /// into arrays: each one contributes the single text its target converts to.
    /// </summary>
    public static FormulaValue2 ConcatenateText(FormulaValue2[] args, EvalContext3 context) {
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < args.Length; i++) {
            FormulaValue2 value = args[i].GetTarget(context);
            if (value.IsError()) {
                return value;
            }
            StringValue2 text = value.GetText(context);
            if (text == null) {
                return ErrorValue.ValueError;
            }
            stringBuilder.Append(text.GetString());
        }
        return new StringValue2(stringBuilder.ToString());
    }

    /// <summary>
    /// Expands every argument into array cells and feeds them all to one StringJoiner with an empty
    /// delimiter. The joiner's first flag is fixed to true, in the position where TextJoin passes
    /// its second-argument flag. The first error met while accumulating is returned.
    /// </summary>
    internal static FormulaValue2 ConcatenateAll(FormulaValue2[] args, EvalContext3 context) {
        StringJoiner joiner = new StringJoiner(true, string.Empty, false, new StringBuilder());
        for (int i = 0; i < args.Length; i++) {
            Cursor2 cursor = args[i].GetReference(context, ArrayFormulaHelpers.GetFlags(ValueKind6.Array));
            FormulaValue2 value = ArrayFormulaHelpers.Accumulate(cursor, (IContentMutator)joiner, context, true);
            ((ArgumentBase)cursor).Release(true);
            if (value != null && value.IsError()) {
                return value;
            }
        }
        return joiner.Take();
    }

    /// <summary>
    /// args[0] supplies the delimiter text and args[1] a boolean flag. From args[2] onward every
    /// cell is fed to one StringJoiner, so array and range arguments contribute all their cells. An
    /// error in either of the first two arguments is returned as is, and a value with no text or
    /// boolean form gives #VALUE!.
    /// </summary>
    internal static FormulaValue2 TextJoin(FormulaValue2[] args, EvalContext3 context) {
        FormulaValue2 value = args[0].GetTarget(context);
        if (value.IsError()) {
            return value;
        }
        StringValue2 delimiter = value.GetText(context);
        if (delimiter == null) {
            return ErrorValue.ValueError;
        }
        value = args[1].GetTarget(context);
        if (value.IsError()) {
            return value;
        }
        // GetDisplayValue is the boolean conversion used here and in EvaluateSwitch. Null means
        // the value cannot act as a flag.
        BoolValue ignoreEmpty = value.GetDisplayValue(context);
        if (ignoreEmpty == null) {
            return ErrorValue.ValueError;
        }
        StringJoiner joiner = new StringJoiner(ignoreEmpty.IsTrue(), delimiter.GetString(), false, new StringBuilder());
        for (int i = 2; i < args.Length; i++) {
            Cursor2 cursor = args[i].GetReference(context, ArrayFormulaHelpers.GetFlags(ValueKind6.Array));
            value = ArrayFormulaHelpers.Accumulate(cursor, (IContentMutator)joiner, context, true);
            ((ArgumentBase)cursor).Release(true);
            if (value != null && value.IsError()) {
                return value;
            }
        }
        return joiner.Take();
    }

    /// <summary>
    /// Reads arguments as condition/result pairs, (0,1), (2,3) and so on, and returns the result
    /// paired with the first true condition. An odd trailing argument is never read: with 5
    /// arguments only indexes 0 to 3 are used. If no condition is true, the result is #N/A.
    /// Conditions after the first true one are not evaluated.
    /// </summary>
    internal static FormulaValue2 EvaluateSwitch(FormulaValue2[] args, EvalContext3 context) {
        for (int i = 0; i < args.Length - 1; i += 2) {
            FormulaValue2 value = args[i].GetTarget(context);
            if (value.IsError()) {
                return value;
            }
            BoolValue condition = value.GetDisplayValue(context);
            if (condition == null) {
                return ErrorValue.ValueError;
            }
            if (condition.IsTrue()) {
                // The paired argument is returned as is, without GetTarget, so any further
                // evaluation is left to the caller.
                return args[i + 1];
            }
        }
        return ErrorValue.NotAvailable;
    }

    /// <summary>
    /// Compares args[0] against the value of each pair's first element, starting at index 1, and
    /// returns the paired second element on the first match. An error in the value being compared,
    /// or in any candidate reached before a match, is returned as is.
    /// </summary>
    internal static FormulaValue2 EvaluateSwitchDefault(FormulaValue2[] args, EvalContext3 context) {
        FormulaValue2 value = args[0].GetTarget(context);
        if (value.IsError()) {
            return value;
        }
        CellAccumulator matcher = ((CellValueFactory)new StreamCipherFactory2(0)).CreateFromValue((byte)11, value, context);
        for (int i = 1; i < args.Length - 1; i += 2) {
            value = args[i].GetTarget(context);
            if (value.IsError()) {
                return value;
            }
            if (matcher.Matches(value)) {
                return args[i + 1];
            }
        }
        // An even argument count leaves one trailing argument, which is returned when no pair
        // matched. With 4 arguments the pair is (1,2) and args[3] is the default. With 3 arguments
        // there is no default and NullRef is returned.
        if (args.Length % 2 == 0) {
            return args[args.Length - 1];
        }
        return NullTypeMarker.NullRef;
    }

    /// <summary>
    /// Reads a name string from args[0] and a reference from args[1], chooses the sheet that the
    /// reference points at, and passes the area bounds, the name and the full argument array to
    /// that sheet's FunctionHost.
    /// </summary>
    public static FormulaValue2 EvaluateSheetFunction(FormulaValue2[] args, EvalContext3 context) {
        string[] names = new string[1];
        FormulaValue2 value = ValueConverter2.CollectStrings(args, context, 0, names);
        if (value != null) {
            return value;
        }
        if (names[0] == null) {
            return ErrorValue.ValueError;
        }
        value = args[1].ToErrorIfInvalid(context);
        if (value.IsError()) {
            return value;
        }
        if (value.GetValueKind() != ValueKind4.Reference) {
            return ErrorValue.ValueError;
        }
        CellRange range = ((ReferenceExpression)value).GetArea();
        Worksheet sheet = context.Worksheet;
        // A reference carrying sheet information must point into this workbook, name exactly one
        // sheet, and use an index below the sheet count. Otherwise the result is #REF!. A
        // reference with no sheet information uses the current worksheet.
        if (range.GetSheetInfo() != null) {
            ArrayCellInfo info = range.GetSheetInfo();
            WorksheetCollection worksheets = context.Book.Worksheets;
            if (info.BookIndex != worksheets.GetBookIndex() || info.FirstSheet != info.LastSheet || info.FirstSheet >= worksheets.Count) {
                return ErrorValue.RefError;
            }
            sheet = worksheets[(int)info.FirstSheet];
        }
        // A sheet without a function host cannot evaluate the name, which gives #REF!.
        if (!sheet.HasFunctionHost()) {
            return ErrorValue.RefError;
        }
        return sheet.FunctionHost.Evaluate(range.GetStart(), range.GetEnd(), names[0], args, context);
    }

    /// <summary>
    /// Evaluates a numbered statistic with an option code. args[0] is the function number and
    /// args[1] the option code, and at least three arguments are required. Functions 1 to 13
    /// aggregate every reference from args[2] onward. Functions 14 to 19 need exactly one data
    /// argument, args[2], plus a numeric parameter in args[3].
    /// </summary>
    internal static FormulaValue2 EvaluateStatisticFunction(FormulaValue2[] args, EvalContext3 context) {
        if (args.Length < 3) {
            return ErrorValue.ValueError;
        }
        double[] options = new double[2];
        FormulaValue2 value = ValueConverter2.CollectNumbers(args, context, 0, options, ConversionMode.All);
        if (value != null) {
            return value;
        }
        bool ignoreErrors = false;
        bool skipNestedSubtotals = false;
        bool skipNestedAggregates = false;
        bool ignoreHidden = false;
        // The option code sets the flags. Codes 0 to 3 skip nested subtotals and aggregates,
        // adding hidden rows (1), errors (2) or both (3). Codes 5, 6 and 7 set only hidden (5),
        // errors (6) or both (7). Code 4 sets nothing. Any other code gives #VALUE!.
        switch ((int)options[1]) {
            case 0:
                skipNestedSubtotals = true;
                skipNestedAggregates = true;
                break;
            case 1:
                ignoreHidden = true;
                skipNestedSubtotals = true;
                skipNestedAggregates = true;
                break;
            case 2:
                ignoreErrors = true;
                skipNestedSubtotals = true;
                skipNestedAggregates = true;
                break;
            case 3:
                ignoreErrors = true;
                ignoreHidden = true;
                skipNestedSubtotals = true;
                skipNestedAggregates = true;
                break;
            case 5:
                ignoreHidden = true;
                break;
            case 6:
                ignoreErrors = true;
                break;
            case 7:
                ignoreErrors = true;
                ignoreHidden = true;
                break;
            case 4:
                break;
            default:
                return ErrorValue.ValueError;
        }
        // The function number is truncated toward zero, so 9.9 selects 9. Values outside 1 to 19
        // give #VALUE!.
        int functionNumber = (int)options[0];
        options = null;
        if (functionNumber < 1 || functionNumber > 19) {
            return ErrorValue.ValueError;
        }
        // Every data argument for functions 1 to 13 must resolve to a reference. An error is
        // returned as is, and any other value kind gives #VALUE!. The references are all collected
        // before aggregation starts.
        if (functionNumber < 14) {
            ReferenceExpression[] references = new ReferenceExpression[args.Length - 2];
            for (int i = 0; i < references.Length; i++) {
                value = ValueConverter2.ResolveChainBrent(args[2 + i], context);
                if (value.IsError()) {
                    return value;
                }
                if (value.GetValueKind() != ValueKind4.Reference) {
                    return ErrorValue.ValueError;
                }
                references[i] = (ReferenceExpression)value;
            }
            IContentMutator accumulator = null;
            switch (functionNumber) {
                case 1:
                    accumulator = new MeanAccumulator(false, ignoreErrors);
                    break;
                case 2:
                    accumulator = new RangeFilter(false, ignoreErrors);
                    break;
                case 3:
                    accumulator = new RangeFilter(true, ignoreErrors);
                    break;
                case 4:
                    accumulator = new MaxAggregator(false, ignoreErrors);
                    break;
                case 5:
                    accumulator = new MinimumValueTracker(false, ignoreErrors);
                    break;
                case 6:
                    accumulator = new ScalarAccumulator(ignoreErrors);
                    break;
                case 7:
                    accumulator = new StatisticAggregator(WorksheetFunctionCode.STDEV, ignoreErrors);
                    break;
                case 8:
                    accumulator = new StatisticAggregator(WorksheetFunctionCode.STDEVP, ignoreErrors);
                    break;
                case 9:
                    accumulator = new SumAggregator(ignoreErrors);
                    break;
                case 10:
                    accumulator = new VarianceAggregator(false, false, ignoreErrors);
                    break;
                case 11:
                    accumulator = new VarianceAggregator(true, false, ignoreErrors);
                    break;
                case 12:
                    accumulator = new StatisticAggregator(WorksheetFunctionCode.MEDIAN, ignoreErrors);
                    break;
                case 13:
                    accumulator = new ModeAggregator(ignoreErrors, 1);
                    break;
                default:
                    return ErrorValue.ValueError;
            }
            // With no flag set, each reference is read through a plain cursor. With any flag set,
            // each one goes through a RecordVisibilityFilter that applies those flags.
            if (!ignoreHidden && !skipNestedSubtotals && !skipNestedAggregates) {
                foreach (ReferenceExpression reference in references) {
                    Cursor2 cursor = reference.GetReference(context, ArrayFormulaHelpers.GetFlags(ValueKind6.Array) | 2);
                    value = ArrayFormulaHelpers.Accumulate(cursor, accumulator, context, true);
                    ((ArgumentBase)cursor).Release(true);
                    if (value != null && value.IsError()) {
                        return value;
                    }
                }
            } else {
                RecordVisibilityFilter filter = new RecordVisibilityFilter(context, accumulator, ignoreHidden, skipNestedAggregates, skipNestedSubtotals);
                foreach (ReferenceExpression reference in references) {
                    value = AccumulateFiltered(accumulator, (CellSearchBase)filter, context, reference);
                    if (value != null) {
                        return value;
                    }
                }
            }
            return accumulator.Take();
        }
        // Functions 14 to 19 accept exactly four arguments. With three, they give #VALUE! here
        // even though the earlier length check passed.
        if (args.Length != 4) {
            return ErrorValue.ValueError;
        }
        value = args[2];
        Cursor2 source;
        // In an array formula, or when args[2] is an array argument, a one-cell result is replaced
        // by a cursor over the reference of that one cell. Array-kind values are read in array
        // context. Anything else is first turned into an error if invalid.
        if (context.IsArrayFormula || value.IsArrayArgument(context)) {
            source = value.GetReference(context, ArrayFormulaHelpers.GetFlags(ValueKind6.Array) | 2);
            if (source.IsSingleCell()) {
                ((ArgumentBase)source).Release(true);
                source = source.GetCell(0, 0).GetReference(context, ArrayFormulaHelpers.GetFlags(ValueKind6.Array) | 2);
            }
        } else if (value.GetKind() == ValueKind6.Array) {
            source = value.GetReference(context.AsArrayContext(), ArrayFormulaHelpers.GetFlags(ValueKind6.Array) | 2);
        } else {
            value = value.ToErrorIfInvalid(context);
            source = value.GetReference(context, ArrayFormulaHelpers.GetFlags(ValueKind6.Array) | 2);
        }
        // An error cursor carries its error in cell (0,0), which is returned after releasing the
        // cursor.
        if (ArrayFormulaHelpers.IsErrorCursor(source)) {
            ((ArgumentBase)source).Release(true);
            return source.GetCell(0, 0);
        }
        double parameter = 0.0;
        double[] values = new double[1];
        // The parameter comes from args[3]. A conversion failure releases the source cursor and
        // returns the failure.
        value = ValueConverter2.CollectNumbers(args, context, 3, values, ConversionMode.All);
        if (value != null) {
            ((ArgumentBase)source).Release(true);
            return value;
        }
        parameter = values[0];
        // -1 means no values have been collected yet. The filtered, literal and cursor paths below
        // each set count when they succeed.
        int count = -1;
        // The filters apply only to reference sources, and only when some flag is set. Values are
        // gathered through AccumulateFiltered, and an empty result gives #NUM!.
        if (source.GetSourceKind() == ValueKind4.Reference && (ignoreHidden || skipNestedSubtotals || skipNestedAggregates)) {
            value = ValueConverter2.ResolveChainBrent(args[2], context);
            if (value.IsCellReference()) {
                ((ArgumentBase)source).Release(true);
                RangeCollector collector = new RangeCollector(64, false, false, ignoreErrors);
                collector.Apply(ValueKind6.Value, context);
                RecordVisibilityFilter filter = new RecordVisibilityFilter(context, collector, ignoreHidden, skipNestedAggregates, skipNestedSubtotals);
                value = AccumulateFiltered((IContentMutator)collector, (CellSearchBase)filter, context, (ReferenceExpression)value);
                if (value != null) {
                    return value;
                }
                values = collector.GetValues();
                count = collector.GetCount();
                if (count < 1) {
                    return ErrorValue.NumError;
                }
            }
        }
        // A single-cell source whose argument resolves to something other than None or a reference
        // is read as one literal number. A non-number gives #VALUE!.
        if (count < 0) {
            if (source.IsSingleCell()) {
                value = ValueConverter2.ResolveChainBrent(args[2], context);
                if (value.GetValueKind() != ValueKind4.None && value.GetValueKind() != ValueKind4.Reference) {
                    ((ArgumentBase)source).Release(true);
                    value = value.GetTarget(context);
                    if (value.IsNumber()) {
                        values = new double[1] { ((NumberValue)value).GetValue() };
                        count = 1;
                    } else {
                        return ErrorValue.ValueError;
                    }
                }
            }
            // The general path collects the numbers from the cursor. An error stops collection and
            // is returned, and no numbers at all gives #NUM!.
            if (count < 0) {
                RangeCollector collector = new RangeCollector(64, false, false, ignoreErrors);
                value = ArrayFormulaHelpers.Accumulate(source, (IContentMutator)collector, context, true);
                ((ArgumentBase)source).Release(true);
                if (value != null && value.IsError()) {
                    return value;
                }
                values = collector.GetValues();
                count = collector.GetCount();
                if (count < 1) {
                    return ErrorValue.NumError;
                }
            }
        }
        // The collected values are sorted in ascending order within [0, count) before being
        // indexed or interpolated.
        switch (functionNumber) {
            case 14: {
                    // The parameter is rounded up, and the result is the rank-th largest value.
                    // For values {3,1,2} and a parameter of 1.2, rank is 2, the sorted array is
                    // {1,2,3}, and values[3-2] is 2.
                    int rank = (int)Math.Ceiling(parameter);
                    if (rank < 1 || rank > count) {
                        return ErrorValue.NumError;
                    }
                    Array.Sort<double>(values, 0, count);
                    return new NumberValue(values[count - rank]);
                }
            case 15: {
                    // The parameter is truncated, and the result is the rank-th smallest value.
                    // For {3,1,2} and 2.9, rank is 2 and the result is values[1], which is 2.
                    int rank = (int)parameter;
                    if (rank < 1 || rank > count) {
                        return ErrorValue.NumError;
                    }
                    Array.Sort<double>(values, 0, count);
                    return new NumberValue(values[rank - 1]);
                }
            case 16:
                // The parameter must lie in [0,1], and it becomes the zero-based position
                // (count-1)*p. For example, 5 values with p 0.5 give position 2.
                if (count < 1 || parameter < 0.0 || parameter > 1.0) {
                    return ErrorValue.NumError;
                }
                Array.Sort<double>(values, 0, count);
                return new NumberValue(DistributionFunctions.InterpolateSorted(values, (count - 1) * parameter));
            case 17:
                if (count > 0) {
                    Array.Sort<double>(values, 0, count);
                    // Quartile codes 0 to 4 map to the minimum, positions (count-1) times 0.25,
                    // 0.5 and 0.75, and the maximum. Any other truncated code gives #NUM!.
                    switch ((int)parameter) {
                        case 0:
                            return new NumberValue(values[0]);
                        case 1:
                            return new NumberValue(DistributionFunctions.InterpolateSorted(values, (count - 1) * 0.25));
                        case 2:
                            return new NumberValue(DistributionFunctions.InterpolateSorted(values, (count - 1) * 0.5));
                        case 3:
                            return new NumberValue(DistributionFunctions.InterpolateSorted(values, (count - 1) * 0.75));
                        case 4:
                            return new NumberValue(values[count - 1]);
                    }
                }
                return ErrorValue.NumError;
            case 18:
                if (count < 1) {
                    return ErrorValue.NumError;
                }
                // The position is (count+1)*p-1 and must fall within [0, count-1]. For example, 4
                // values with p 0.5 give 1.5, while p 0.1 gives -0.5, which is #NUM!.
                parameter = (double)(count + 1) * parameter - 1.0;
                if (parameter < 0.0 || parameter > (double)(count - 1)) {
                    return ErrorValue.NumError;
                }
                Array.Sort<double>(values, 0, count);
                return new NumberValue(DistributionFunctions.InterpolateSorted(values, parameter));
            case 19:
                if (count > 0) {
                    Array.Sort<double>(values, 0, count);
                    switch ((int)parameter) {
                        case 1:
                            // Codes 1 and 3 use positions (count+1)*0.25-1 and (count+1)*0.75-1
                            // and need at least 3 values. With 7 values these are 1 and 5. Code 2
                            // has no minimum, and any other code gives #NUM!.
                            if (count < 3) {
                                return ErrorValue.NumError;
                            }
                            return new NumberValue(DistributionFunctions.InterpolateSorted(values, (double)(count + 1) * 0.25 - 1.0));
                        case 2:
                            return new NumberValue(DistributionFunctions.InterpolateSorted(values, (double)(count + 1) * 0.5 - 1.0));
                        case 3:
                            if (count < 3) {
                                return ErrorValue.NumError;
                            }
                            return new NumberValue(DistributionFunctions.InterpolateSorted(values, (double)(count + 1) * 0.75 - 1.0));
                    }
                }
                return ErrorValue.NumError;
            default:
                return ErrorValue.ValueError;
        }
    }

    /// <summary>
    /// Walks one referenced area through a filter and returns null on success. On failure it
    /// returns an error value: #REF! for an invalid area, #VALUE! for a multi-sheet area, or the
    /// error produced while reading the area. Areas in this workbook are searched cell by cell
    /// through the filter. Areas whose cells cannot be reached here are read through a plain
    /// cursor, so the filter's rules do not apply to them.
    /// </summary>
    private static FormulaValue2 AccumulateFiltered(IContentMutator accumulator, CellSearchBase filter, EvalContext3 context, ReferenceExpression reference) {
        ArrayCellInfo info = reference.GetArea().ResolveSheetInfo(context);
        Aspose.Cells.Cells cells = null;
        if (info != null) {
            if (reference.IsAreaInvalid(info, context)) {
                return ErrorValue.RefError;
            }
            // Validity is checked before the sheet span, so an invalid multi-sheet area reports
            // #REF! rather than #VALUE!.
            if (info.FirstSheet != info.LastSheet) {
                return ErrorValue.ValueError;
            }
            // Only a sheet in this workbook supplies Cells. For any other book, cells stays null
            // and the cursor path below is used.
            if (context.Book.IsSelfBook((int)info.BookIndex)) {
                cells = context.Book.Worksheets[(int)info.FirstSheet].Cells;
            }
        } else {
            cells = context.Cells;
        }
        if (cells != null) {
            CellRange range = reference.GetArea();
            filter.SetWorksheet(cells.OwnerSheet);
            // The filter is bound to the owning sheet before the search, so its checks read the
            // right worksheet. A match it records is returned as the result.
            cells.Search(range.GetMode(), range.GetStart(), range.GetEnd(), (IMatcher)filter, false, true);
            if (filter.HasMatch()) {
                return filter.GetMatch();
            }
        } else {
            // Here the accumulator receives the cells directly, with the same flag bits as the
            // unfiltered path in EvaluateStatisticFunction.
            Cursor2 cursor = reference.GetReference(context, ArrayFormulaHelpers.GetFlags(ValueKind6.Array) | 2);
            FormulaValue2 value = ArrayFormulaHelpers.Accumulate(cursor, accumulator, context, true);
            ((ArgumentBase)cursor).Release(true);
            if (value != null && value.IsError()) {
                return value;
            }
        }
        // Null tells the caller to keep going and, once every area is done, to read the
        // accumulator.
        return null;
    }
}
