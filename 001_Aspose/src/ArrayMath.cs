/*
 * Evaluates array arithmetic for formula values. ElementwiseBinary walks two sparse cursors in
 * step and feeds their numeric pairs to an accumulator, and ComputeFitResult derives degrees of
 * freedom from a shape and hands the work to it. FitRegression and SolveCoefficients run
 * least-squares fits, either linear or exponential through logarithms, over known y and x cursors.
 * SolveCoefficients gathers the cells into dense arrays and calls LeastSquares, which solves
 * through a QR decomposition, drops nearly dependent columns and can add fit statistics;
 * FitRegression then applies the coefficients to new x values. Transpose, Multiply and
 * InvertMatrix serve that solve, while Determinant and SumDiagonalProducts are standalone
 * dense-matrix helpers. Errors found in input cells are returned as values.
 */
using System;

internal sealed class ArrayMath
{
    public ArrayMath()
    {
    }

    /// <summary>
    /// Combines two cursors position by position and returns the accumulator's outcome. Each cursor
    /// yields only its stored elements through MoveNext and LinearIndex, and every other position
    /// takes that cursor's ZeroElement value. Runs of such positions therefore go to
    /// AccumulateWeighted with their length rather than one at a time. The first error met in
    /// either input, or returned by the accumulator, ends the walk and is returned. A pair with a
    /// non-numeric side is skipped unless the accumulator supplies a numeric MissingValue to stand
    /// in for it.
    /// </summary>
    public static FormulaValue2 ElementwiseBinary(EvalContext3 context, Cursor2 first, Cursor2 second, AccumulatorBase accumulator)
    {
        FormulaValue2 firstValue, secondValue, result;
        // MissingValue decides how non-numeric elements are handled. An error value makes any such
        // element return that error (fillIsError). A number replaces the element (hasFill and
        // fillValue). Null or any other value leaves such pairs out.
        double fillValue = 0d;
        bool fillIsError = false;
        bool hasFill = false;
        if (accumulator.MissingValue() != null)
        {
            FormulaValue2 missing = accumulator.MissingValue();
            if (missing.IsError())
            {
                fillIsError = true;
            }
            else if (missing.IsNumeric())
            {
                hasFill = true;
                fillValue = ((NumberValue)missing).ToDouble();
            }
        }
        // A scalar first input is paired only with element (0,0) of the second. Both must be
        // numeric for the single Accumulate call, after which PValue gives the result.
        if (first.IsScalar())
        {
            firstValue = first.GetElement(0, 0).Evaluate(context);
            if (firstValue.IsNumeric())
            {
                secondValue = second.GetElement(0, 0).Evaluate(context);
                if (secondValue.IsNumeric())
                {
                    result = accumulator.Accumulate(((NumberValue)firstValue).ToDouble(), ((NumberValue)secondValue).ToDouble());
                    if (result != null && result.IsError())
                        return result;
                    return accumulator.PValue();
                }
                if (secondValue.IsError())
                    return secondValue;
                // Second is neither numeric nor an error here. An ordered scalar turns this into
                // #VALUE!; otherwise the error fill or DefaultResult is returned, since no pair
                // was accumulated.
                if (IsOrderedScalar(second))
                    return ErrorValue.ValueError;
                if (fillIsError)
                    return accumulator.MissingValue();
                return accumulator.DefaultResult();
            }
            if (firstValue.IsError())
                return firstValue;
            secondValue = second.GetElement(0, 0).Evaluate(context);
            if (secondValue.IsError())
                return secondValue;
            // First is neither numeric nor an error. The result is #VALUE! if first is an ordered
            // scalar, or if second is an ordered scalar whose value is not a double.
            if (IsOrderedScalar(first) || (secondValue.GetDataType() != ValueKind4.Double && IsOrderedScalar(second)))
                return ErrorValue.ValueError;
            if (fillIsError)
                return accumulator.MissingValue();
            return accumulator.DefaultResult();
        }
        // Merge state for the sparse walk. position is the first linear index not yet accounted
        // for. firstIndex and secondIndex hold the position of each cursor's current stored
        // element, or Count() once that cursor has run out. The DefaultPending flags make each
        // ZeroElement be evaluated at most once, the first time a gap in that cursor is met, and
        // the HasDefault flags record whether that value was numeric. The Empty flags stay true
        // until a numeric value from that side is used.
        bool firstEmpty = true;
        bool secondEmpty = true;
        bool firstDefaultPending = true;
        bool secondDefaultPending = true;
        bool firstHasDefault = false;
        bool secondHasDefault = false;
        double firstDefault = 0d;
        double secondDefault = 0d;
        int position = 0;
        // Set when either cursor runs out. A later exhaustion of the other cursor, or an
        // exhaustion that lands exactly on position, ends the loop.
        bool finished = false;
        int firstIndex, secondIndex;
        // Both cursors are rewound so the walk starts at their first stored elements. An empty
        // cursor starts at Count() and marks the walk finished.
        first.Reset();
        second.Reset();
        if (first.MoveNext())
        {
            firstIndex = first.LinearIndex();
        }
        else
        {
            firstIndex = first.Count();
            finished = true;
        }
        if (second.MoveNext())
        {
            secondIndex = second.LinearIndex();
        }
        else
        {
            secondIndex = second.Count();
            finished = true;
        }
        while (true)
        {
            // First has a gap at position, because its next stored element lies further on, so
            // first's default value covers this stretch.
            if (firstIndex > position)
            {
                if (firstDefaultPending)
                {
                    firstDefaultPending = false;
                    firstValue = first.ZeroElement().Evaluate(context);
                    if (firstValue.IsNumeric())
                    {
                        firstEmpty = false;
                        firstHasDefault = true;
                        firstDefault = ((NumberValue)firstValue).ToDouble();
                    }
                    else
                    {
                        if (firstValue.IsError())
                            return firstValue;
                        if (fillIsError)
                            return accumulator.MissingValue();
                    }
                }
                // Both cursors have gaps at position. The three cases below compare their next
                // stored positions: equal, second later, or second earlier.
                if (secondIndex > position)
                {
                    if (secondDefaultPending)
                    {
                        secondDefaultPending = false;
                        secondValue = second.ZeroElement().Evaluate(context);
                        if (secondValue.IsNumeric())
                        {
                            secondEmpty = false;
                            secondHasDefault = true;
                            secondDefault = ((NumberValue)secondValue).ToDouble();
                        }
                        else
                        {
                            if (secondValue.IsError())
                                return secondValue;
                            if (fillIsError)
                                return accumulator.MissingValue();
                        }
                    }
                    // Example: with position 2 and both next elements at 5, positions 2 to 4 form
                    // one run of 3 default pairs. The two elements at 5 are then combined, and
                    // position becomes 6.
                    if (secondIndex == firstIndex)
                    {
                        // A run of default pairs counts only if both defaults are numeric or a
                        // fill can stand in for the non-numeric one.
                        if (hasFill || firstHasDefault & secondHasDefault)
                        {
                            result = accumulator.AccumulateWeighted(firstHasDefault ? firstDefault : fillValue, secondHasDefault ? secondDefault : fillValue, firstIndex - position);
                            if (result != null && result.IsError())
                                return result;
                        }
                        // With finished set, both indices equal Count() here. The run just added
                        // was the tail, and nothing remains.
                        if (finished)
                            break;
                        firstValue = first.CurrentElement().Evaluate(context);
                        if (firstValue.IsError())
                            return firstValue;
                        // Second's current element is evaluated even when first is not numeric, so
                        // an error in second is still returned.
                        if (hasFill || firstValue.IsNumeric())
                        {
                            firstEmpty = false;
                            secondValue = second.CurrentElement().Evaluate(context);
                            if (secondValue.IsError())
                                return secondValue;
                            if (hasFill || secondValue.IsNumeric())
                            {
                                secondEmpty = false;
                                result = accumulator.Accumulate(firstValue.IsNumeric() ? ((NumberValue)firstValue).ToDouble() : fillValue, secondValue.IsNumeric() ? ((NumberValue)secondValue).ToDouble() : fillValue);
                                if (result != null && result.IsError())
                                    return result;
                            }
                        }
                        else
                        {
                            if (fillIsError)
                                return accumulator.MissingValue();
                            secondValue = second.CurrentElement().Evaluate(context);
                            if (secondValue.IsError())
                                return secondValue;
                        }
                        // Both stored elements at firstIndex are consumed, so both cursors
                        // advance.
                        position = firstIndex + 1;
                        if (first.MoveNext())
                        {
                            firstIndex = first.LinearIndex();
                        }
                        else
                        {
                            finished = true;
                            firstIndex = first.Count();
                            if (firstIndex == position)
                                break;
                        }
                        if (second.MoveNext())
                        {
                            secondIndex = second.LinearIndex();
                            continue;
                        }
                        if (finished)
                            break;
                        finished = true;
                        secondIndex = second.Count();
                        continue;
                    }
                    // Second's next element is later. The run up to firstIndex uses both defaults,
                    // then first's element pairs with second's default while second keeps its
                    // current element.
                    if (secondIndex > firstIndex)
                    {
                        if (hasFill || firstHasDefault & secondHasDefault)
                        {
                            result = accumulator.AccumulateWeighted(firstHasDefault ? firstDefault : fillValue, secondHasDefault ? secondDefault : fillValue, firstIndex - position);
                            if (result != null && result.IsError())
                                return result;
                        }
                        firstValue = first.CurrentElement().Evaluate(context);
                        if (firstValue.IsError())
                            return firstValue;
                        if (hasFill || firstValue.IsNumeric())
                        {
                            firstEmpty = false;
                            if (hasFill | secondHasDefault)
                            {
                                result = accumulator.Accumulate(firstValue.IsNumeric() ? ((NumberValue)firstValue).ToDouble() : fillValue, secondHasDefault ? secondDefault : fillValue);
                                if (result != null && result.IsError())
                                    return result;
                            }
                        }
                        else if (fillIsError)
                        {
                            return accumulator.MissingValue();
                        }
                        position = firstIndex + 1;
                        if (first.MoveNext())
                        {
                            firstIndex = first.LinearIndex();
                            continue;
                        }
                        finished = true;
                        firstIndex = first.Count();
                        if (firstIndex != position)
                            continue;
                        break;
                    }
                    // Second's next element comes first. The run up to secondIndex uses both
                    // defaults, then second's element pairs with first's default while first keeps
                    // its current element.
                    if (hasFill || firstHasDefault & secondHasDefault)
                    {
                        result = accumulator.AccumulateWeighted(firstHasDefault ? firstDefault : fillValue, secondHasDefault ? secondDefault : fillValue, secondIndex - position);
                        if (result != null && result.IsError())
                            return result;
                    }
                    secondValue = second.CurrentElement().Evaluate(context);
                    if (secondValue.IsError())
                        return secondValue;
                    if (hasFill || secondValue.IsNumeric())
                    {
                        secondEmpty = false;
                        if (hasFill | firstHasDefault)
                        {
                            result = accumulator.Accumulate(firstHasDefault ? firstDefault : fillValue, secondValue.IsNumeric() ? ((NumberValue)secondValue).ToDouble() : fillValue);
                            if (result != null && result.IsError())
                                return result;
                        }
                    }
                    else if (fillIsError)
                    {
                        return accumulator.MissingValue();
                    }
                    position = secondIndex + 1;
                    if (second.MoveNext())
                    {
                        secondIndex = second.LinearIndex();
                        continue;
                    }
                    finished = true;
                    secondIndex = second.Count();
                    if (secondIndex != position)
                        continue;
                    break;
                }
                // Second has a stored element exactly at position while first has a gap, so
                // second's element pairs with first's default.
                secondValue = second.CurrentElement().Evaluate(context);
                if (secondValue.IsError())
                    return secondValue;
                if (hasFill || secondValue.IsNumeric())
                {
                    secondEmpty = false;
                    if (hasFill | firstHasDefault)
                    {
                        result = accumulator.Accumulate(firstHasDefault ? firstDefault : fillValue, secondValue.IsNumeric() ? ((NumberValue)secondValue).ToDouble() : fillValue);
                        if (result != null && result.IsError())
                            return result;
                    }
                }
                else if (fillIsError)
                {
                    return accumulator.MissingValue();
                }
                position = secondIndex + 1;
                if (second.MoveNext())
                {
                    secondIndex = second.LinearIndex();
                    continue;
                }
                finished = true;
                secondIndex = second.Count();
                if (secondIndex != position)
                    continue;
                break;
            }
            // First has a stored element at position. If second has a gap there, first's element
            // pairs with second's default, which is evaluated now if no earlier gap loaded it.
            if (secondIndex > position)
            {
                firstValue = first.CurrentElement().Evaluate(context);
                if (firstValue.IsError())
                    return firstValue;
                if (hasFill || firstValue.IsNumeric())
                {
                    firstEmpty = false;
                    if (secondDefaultPending)
                    {
                        secondDefaultPending = false;
                        secondValue = second.ZeroElement().Evaluate(context);
                        if (secondValue.IsNumeric())
                        {
                            secondEmpty = false;
                            secondHasDefault = true;
                            secondDefault = ((NumberValue)secondValue).ToDouble();
                        }
                        else if (secondValue.IsError())
                        {
                            return secondValue;
                        }
                    }
                    if (hasFill | secondHasDefault)
                    {
                        result = accumulator.Accumulate(firstValue.IsNumeric() ? ((NumberValue)firstValue).ToDouble() : fillValue, secondHasDefault ? secondDefault : fillValue);
                        if (result != null && result.IsError())
                            return result;
                    }
                    else if (fillIsError)
                    {
                        return accumulator.MissingValue();
                    }
                }
                else
                {
                    if (fillIsError)
                        return accumulator.MissingValue();
                    if (secondDefaultPending)
                    {
                        secondDefaultPending = false;
                        secondValue = second.ZeroElement().Evaluate(context);
                        if (secondValue.IsNumeric())
                        {
                            secondEmpty = false;
                            secondHasDefault = true;
                            secondDefault = ((NumberValue)secondValue).ToDouble();
                        }
                        else if (secondValue.IsError())
                        {
                            return secondValue;
                        }
                        if (hasFill | secondHasDefault)
                        {
                            result = accumulator.Accumulate(fillValue, secondHasDefault ? secondDefault : fillValue);
                            if (result != null && result.IsError())
                                return result;
                        }
                    }
                }
                position = firstIndex + 1;
                if (first.MoveNext())
                {
                    firstIndex = first.LinearIndex();
                    continue;
                }
                finished = true;
                firstIndex = first.Count();
                if (firstIndex != position)
                    continue;
                break;
            }
            // Both cursors have stored elements at position, so they are combined directly and
            // both advance.
            firstValue = first.CurrentElement().Evaluate(context);
            if (firstValue.IsError())
                return firstValue;
            if (hasFill || firstValue.IsNumeric())
            {
                firstEmpty = false;
                secondValue = second.CurrentElement().Evaluate(context);
                if (secondValue.IsError())
                    return secondValue;
                if (hasFill || secondValue.IsNumeric())
                {
                    secondEmpty = false;
                    result = accumulator.Accumulate(firstValue.IsNumeric() ? ((NumberValue)firstValue).ToDouble() : fillValue, secondValue.IsNumeric() ? ((NumberValue)secondValue).ToDouble() : fillValue);
                    if (result != null && result.IsError())
                        return result;
                }
                else if (fillIsError)
                {
                    return accumulator.MissingValue();
                }
            }
            else
            {
                if (fillIsError)
                    return accumulator.MissingValue();
                secondValue = second.CurrentElement().Evaluate(context);
                // A numeric second still clears secondEmpty here even though no pair is
                // accumulated, and this affects the empty checks after the loop.
                if (secondValue.IsNumeric())
                    secondEmpty = false;
                else if (secondValue.IsError())
                    return secondValue;
            }
            position = firstIndex + 1;
            if (first.MoveNext())
            {
                firstIndex = first.LinearIndex();
            }
            else
            {
                finished = true;
                firstIndex = first.Count();
                if (firstIndex == position)
                    break;
            }
            if (second.MoveNext())
            {
                secondIndex = second.LinearIndex();
            }
            else
            {
                if (finished)
                    break;
                finished = true;
                secondIndex = second.Count();
            }
        }
        // After the walk, a side that never supplied a numeric value yields one of three results:
        // the error fill, #VALUE! for an ordered scalar, or DefaultResult. Otherwise PValue gives
        // the accumulated result.
        if (firstEmpty)
        {
            if (fillIsError)
                return accumulator.MissingValue();
            if (IsOrderedScalar(first) || (secondEmpty && IsOrderedScalar(second)))
                return ErrorValue.ValueError;
            return accumulator.DefaultResult();
        }
        if (secondEmpty)
        {
            if (fillIsError)
                return accumulator.MissingValue();
            if (IsOrderedScalar(second))
                return ErrorValue.ValueError;
            return accumulator.DefaultResult();
        }
        return accumulator.PValue();
    }

    /// <summary>
    /// True for a scalar cursor whose Order() is nonzero. For such a scalar, a non-numeric value
    /// becomes an error instead of being skipped.
    /// </summary>
    private static bool IsOrderedScalar(Cursor2 cursor)
    {
        return cursor.IsScalar() && (int)cursor.Order() != 0;
    }

    /// <summary>
    /// For an ordered scalar, returns null when its value is numeric, the value itself when it is
    /// an error, and #VALUE! otherwise. Any other cursor gives null.
    /// </summary>
    private static FormulaValue2 GetScalarError(Cursor2 cursor, EvalContext3 context)
    {
        if (cursor.IsScalar() && (int)cursor.Order() != 0)
        {
            FormulaValue2 value = cursor.GetElement(0, 0).Evaluate(context);
            if (value.IsNumeric())
                return null;
            if (value.IsError())
                return value;
            return ErrorValue.ValueError;
        }
        return null;
    }

    /// <summary>
    /// Requires both inputs to have the same element count and returns #N/A otherwise. Derives
    /// degrees of freedom from the shape of actual and runs ElementwiseBinary with a
    /// ChiSquareAccumulator built from that number. Example: 3 rows by 2 columns gives (3-1)*(2-1)
    /// = 2, and a 1x4 row gives 3. A single cell returns an error from either input's
    /// GetScalarError, or else #N/A.
    /// </summary>
    public static FormulaValue2 ComputeFitResult(Cursor2 actual, Cursor2 expected, EvalContext3 context)
    {
        if (actual.Count() != expected.Count())
            return ErrorValue.NotAvailable;
        int degreesOfFreedom = 0;
        if (actual.Rows() > 1)
        {
            if (actual.Columns() > 1)
                degreesOfFreedom = (actual.Rows() - 1) * (actual.Columns() - 1);
            else
                degreesOfFreedom = actual.Rows() - 1;
        }
        else if (actual.Columns() > 1)
        {
            degreesOfFreedom = actual.Columns() - 1;
        }
        else
        {
            FormulaValue2 error = GetScalarError(actual, context);
            if (error != null)
                return error;
            error = GetScalarError(expected, context);
            if (error != null)
                return error;
            return ErrorValue.NotAvailable;
        }
        return ElementwiseBinary(context, actual, expected, new ChiSquareAccumulator(degreesOfFreedom));
    }

    /// <summary>
    /// Predicts y for new x values from a least-squares fit of knownY on knownX. The fit is linear
    /// (y = m*x + b) or, when exponential is set, y = b*m^x. useConstant is passed on to
    /// SolveCoefficients. arrayResult chooses between a single number and a whole array of
    /// predictions. Without knownX the positions 1, 2, 3... serve as x, and without newX the known
    /// x values themselves are predicted.
    /// </summary>
    public static FormulaValue2 FitRegression(Cursor2 knownY, Cursor2 knownX, Cursor2 newX, EvalContext3 context, bool useConstant, bool exponential, bool arrayResult)
    {
        if (knownY == null)
            return ErrorValue.ValueError;
        if (knownX != null)
        {
            // A single empty known-x cell counts as no known x at all.
            if (knownX.IsScalar() && knownX.GetElement(0, 0).IsNull())
            {
                knownX = null;
            }
            else if (newX != null)
            {
                // New x values must match known x along the variable axis unless known x is itself
                // a vector. A mismatch gives #REF!.
                if (knownY.IsRowVector())
                {
                    if (!knownX.IsRowVector() && knownX.Columns() != newX.Columns())
                        return ErrorValue.ReferenceError;
                }
                else if (knownY.IsColumnVector() && !knownX.IsColumnVector() && knownX.Rows() != newX.Rows())
                {
                    return ErrorValue.ReferenceError;
                }
            }
            else
            {
                newX = knownX;
            }
        }
        FormulaValue2 result = SolveCoefficients(knownY, knownX, context, useConstant, false, exponential);
        if (result.IsError())
            return result;
        // A plain number back from SolveCoefficients means only one y value was given. With
        // useConstant the prediction is that y itself; otherwise y scales through the origin.
        // Example: y 6 at known x 2 with new x 5 gives 6/2*5 = 15, or 6^(5/2) when exponential.
        if (result.IsNumeric())
        {
            NumberValue firstY = knownY.GetElement(0, 0).ResolveFlags(context, ConversionMode.Default);
            if (useConstant)
                return firstY;
            double yValue = firstY.ToDouble();
            double xValue;
            if (newX != null)
            {
                FormulaValue2 newValue = newX.GetElement(0, 0).Evaluate(context);
                if (newValue.IsError())
                    return newValue;
                NumberValue newNumber = newValue.ResolveFlags(context, ConversionMode.Default);
                if (newNumber == null)
                    return ErrorValue.ValueError;
                xValue = newNumber.ToDouble();
            }
            else
            {
                xValue = 1d;
            }
            if (knownX != null)
            {
                double knownValue = knownX.GetElement(0, 0).ResolveFlags(context, ConversionMode.Default).ToDouble();
                // A zero known x returns the fallback from SolveCoefficients, which is 0, or 1
                // when exponential.
                if (knownValue == 0d)
                    return result;
                return new NumberValue(exponential ? Math.Pow(yValue, xValue / knownValue) : yValue / knownValue * xValue);
            }
            return new NumberValue(exponential ? Math.Pow(yValue, xValue) : yValue * xValue);
        }
        // The first row holds the coefficients with the constant last and the slopes in reverse
        // variable order, so one x variable gives [m, b].
        IGridBuffer coefficients = ((ArrayGrid)result.Source()).GetRow(0);
        if (coefficients.Rank() == 2)
        {
            double slope = ((NumberValue)coefficients.ItemAt(0)).ToDouble();
            double intercept = ((NumberValue)coefficients.ItemAt(1)).ToDouble();
            if (newX != null)
            {
                result = newX.GetElement(0, 0).Evaluate(context);
                if (result.IsError())
                    return result;
                if (result.GetDataType() != ValueKind4.Double)
                    return ErrorValue.ValueError;
                // Example: m 2, b 1 and new x 3 give 7 for a linear fit. An exponential fit gives
                // 1*2^3 = 8, because m and b have already been exponentiated.
                if (!arrayResult)
                    return new NumberValue(exponential ? Math.Pow(slope, ((NumberValue)result).ToDouble()) * intercept : slope * ((NumberValue)result).ToDouble() + intercept);
                int trendColumns = newX.Columns();
                double[][] trendInputs = new double[newX.Rows()][];
                for (int row = 0; row < trendInputs.Length; row++)
                    trendInputs[row] = new double[trendColumns];
                // FillJagged loads newX into trendInputs row by row. Any value it returns means a
                // cell could not be converted, and the result is #VALUE!.
                newX.Reset();
                GraphicStyleFlags trendFlags = new GraphicStyleFlags();
                trendFlags.SetStyle(ConversionMode.Default);
                trendFlags.SetBackground(ErrorValue.ValueError);
                trendFlags.SetBorder(true, ErrorValue.ValueError);
                result = newX.FillJagged(trendInputs, context, trendFlags);
                if (result != null)
                    return ErrorValue.ValueError;
                double[][] trendOutputs = new double[trendInputs.Length][];
                for (int row = 0; row < trendOutputs.Length; row++)
                {
                    double[] source = trendInputs[row];
                    double[] target = new double[source.Length];
                    trendOutputs[row] = target;
                    for (int col = 0; col < source.Length; col++)
                        target[col] = exponential ? Math.Pow(slope, source[col]) * intercept : slope * source[col] + intercept;
                }
                return new SubMatrixView(new JaggedDoubleMatrix(trendOutputs), ValueKind6.Array, ValueKind4.Function, false);
            }
            // Without new x, the trend is taken over knownY's own shape with x = 1, 2, 3... in
            // row-major order. For a 2x2 knownY, the first row gets x 1 and 2 and the second row
            // gets 3 and 4.
            double[][] sequence = new double[knownY.Rows()][];
            int sequenceColumns = knownY.Columns();
            int index = 1;
            for (int row = 0; row < sequence.Length; row++)
            {
                double[] rowValues = new double[sequenceColumns];
                sequence[row] = rowValues;
                for (int col = 0; col < rowValues.Length; col++)
                {
                    rowValues[col] = exponential ? Math.Pow(slope, (double)index) * intercept : slope * index + intercept;
                    index++;
                }
            }
            return new SubMatrixView(new JaggedDoubleMatrix(sequence), ValueKind6.Array, ValueKind4.Function, false);
        }
        // Several variables and no new x: a vector of positions 1..k stands in. Its length is
        // knownY's column count when knownY is a column vector, and its row count otherwise.
        if (newX == null)
        {
            double[] positions;
            if (knownY.IsColumnVector())
                positions = new double[knownY.Columns()];
            else
                positions = new double[knownY.Rows()];
            for (int k = 0; k < positions.Length; k++)
                positions[k] = k + 1d;
            newX = new MatchCursor(ValueKind6.Array, ValueKind4.Function, new NumericArray(positions), knownY.IsColumnVector(), 0, positions.Length, NullTypeMarker.NullRef, 0, false, false);
        }
        // Single result: starts from the constant, the last coefficient, and adds each slope times
        // one new x. newX is read down its first column for column-vector y and along its first
        // row otherwise. The slope for variable k sits at Rank()-2-k, so with [m2, m1, b] variable
        // 0 reads m1. Exponential fits multiply by m^x instead of adding.
        if (!arrayResult)
        {
            double total = ((NumberValue)coefficients.ItemAt(coefficients.Rank() - 1)).ToDouble();
            bool byRows;
            int count;
            if (knownY.IsColumnVector())
            {
                byRows = true;
                count = newX.Rows();
            }
            else
            {
                byRows = false;
                count = newX.Columns();
            }
            for (int k = 0; k < count; k++)
            {
                result = (byRows ? newX.GetElement(k, 0) : newX.GetElement(0, k)).Evaluate(context);
                if (result.IsError())
                    return result;
                if (result.GetDataType() != ValueKind4.Double)
                    return ErrorValue.ValueError;
                if (exponential)
                    total *= Math.Pow(((NumberValue)coefficients.ItemAt(coefficients.Rank() - 2 - k)).ToDouble(), ((NumberValue)result).ToDouble());
                else
                    total += ((NumberValue)coefficients.ItemAt(coefficients.Rank() - 2 - k)).ToDouble() * ((NumberValue)result).ToDouble();
            }
            return new NumberValue(total);
        }
        double[][] inputs = new double[newX.Rows()][];
        int columnCount = newX.Columns();
        for (int row = 0; row < inputs.Length; row++)
            inputs[row] = new double[columnCount];
        newX.Reset();
        GraphicStyleFlags flags = new GraphicStyleFlags();
        flags.SetStyle(ConversionMode.Default);
        flags.SetBackground(ErrorValue.ValueError);
        flags.SetBorder(true, ErrorValue.ValueError);
        result = newX.FillJagged(inputs, context, flags);
        if (result != null)
            return ErrorValue.ValueError;
        // factors is put back into variable order, so factors[k] belongs to variable k.
        double[] factors = new double[coefficients.Rank() - 1];
        for (int k = 0; k < coefficients.Rank() - 1; k++)
            factors[k] = ((NumberValue)coefficients.ItemAt(coefficients.Rank() - 2 - k)).ToDouble();
        double constant = ((NumberValue)coefficients.ItemAt(coefficients.Rank() - 1)).ToDouble();
        // For column-vector y, each column of newX is one prediction, combined over its rows.
        // Otherwise each row of newX is one prediction, combined over its columns.
        if (knownY.IsColumnVector())
        {
            double[] columnResults = new double[columnCount];
            for (int col = 0; col < columnCount; col++)
            {
                double value = constant;
                if (exponential)
                {
                    for (int k = 0; k < inputs.Length; k++)
                        value *= Math.Pow(factors[k], inputs[k][col]);
                }
                else
                {
                    for (int k = 0; k < inputs.Length; k++)
                        value += factors[k] * inputs[k][col];
                }
                columnResults[col] = value;
            }
            return new ArrayRangeView(new NumericArray(columnResults), false, 0, columnResults.Length, 0, 1, NullTypeMarker.NullRef, ValueKind6.Array, ValueKind4.Function, false);
        }
        double[] rowResults = new double[inputs.Length];
        for (int row = 0; row < rowResults.Length; row++)
        {
            double[] rowInput = inputs[row];
            double value = constant;
            if (exponential)
            {
                for (int k = 0; k < rowInput.Length; k++)
                    value *= Math.Pow(factors[k], rowInput[k]);
            }
            else
            {
                for (int k = 0; k < rowInput.Length; k++)
                    value += factors[k] * rowInput[k];
            }
            rowResults[row] = value;
        }
        return new ArrayRangeView(new NumericArray(rowResults), true, 0, rowResults.Length, 0, 1, NullTypeMarker.NullRef, ValueKind6.Array, ValueKind4.Function, false);
    }

    /// <summary>
    /// Reads knownY and knownX into dense arrays and takes the log of y for exponential fits.
    /// Returns a number when there is one observation, otherwise an array whose first row holds the
    /// coefficients with the constant last. Shape mismatches return #REF!, and a conversion failure
    /// from FillDense or FillJagged is returned as is. withStatistics adds the further rows built
    /// by LeastSquares.
    /// </summary>
    public static FormulaValue2 SolveCoefficients(Cursor2 knownY, Cursor2 knownX, EvalContext3 context, bool useConstant, bool withStatistics, bool exponential)
    {
        double[] yValues;
        int count = knownY.Rows();
        // The same conversion settings are passed to every FillDense and FillJagged call below.
        GraphicStyleFlags flags = new GraphicStyleFlags();
        flags.SetStyle(ConversionMode.Default);
        flags.SetBackground(ErrorValue.ValueError);
        flags.SetBorder(true, ErrorValue.ValueError);
        double[][] xValues;
        bool byObservation = false;
        FormulaValue2 result;
        if (count > 1)
        {
            if (knownX != null)
            {
                if (knownX.Rows() != count)
                    return ErrorValue.ReferenceError;
                // A multi-column y with matching x is flattened: all cells of each become one list
                // of observations with a single x variable. Example: a 3x2 y and a 3x2 x give 6
                // observations.
                if (knownY.Columns() > 1)
                {
                    if (knownX.Columns() != knownY.Columns())
                        return ErrorValue.ReferenceError;
                    count *= knownY.Columns();
                    yValues = new double[count];
                    knownY.Reset();
                    result = knownY.FillDense(yValues, context, flags);
                    if (result.IsError())
                        return result;
                    double[] xData = new double[count];
                    knownX.Reset();
                    result = knownX.FillDense(xData, context, flags);
                    if (result.IsError())
                        return result;
                    xValues = new double[][] { xData };
                }
                else
                {
                    // A single y column: each row of x is one observation holding knownX.Columns()
                    // variables, so xValues is laid out by observation (byObservation).
                    yValues = new double[count];
                    knownY.Reset();
                    result = knownY.FillDense(yValues, context, flags);
                    if (result.IsError())
                        return result;
                    xValues = new double[count][];
                    int xColumns = knownX.Columns();
                    for (int k = 0; k < count; k++)
                        xValues[k] = new double[xColumns];
                    knownX.Reset();
                    result = knownX.FillJagged(xValues, context, flags);
                    if (result != null)
                        return result;
                    byObservation = true;
                }
            }
            else
            {
                // No x given: x runs 1, 2, ..., n over all of y's cells.
                yValues = new double[knownY.Count()];
                knownY.Reset();
                result = knownY.FillDense(yValues, context, flags);
                if (result.IsError())
                    return result;
                double[] positions = new double[yValues.Length];
                for (int k = 0; k < positions.Length; k++)
                    positions[k] = k + 1d;
                xValues = new double[][] { positions };
            }
        }
        else
        {
            // A single row of y: its columns are observations and each row of x is one variable,
            // so xValues is laid out by variable.
            count = knownY.Columns();
            if (knownX != null)
            {
                if (knownX.Columns() != count)
                    return ErrorValue.ReferenceError;
                yValues = new double[count];
                knownY.Reset();
                result = knownY.FillDense(yValues, context, flags);
                if (result.IsError())
                    return result;
                xValues = new double[knownX.Rows()][];
                for (int k = 0; k < xValues.Length; k++)
                    xValues[k] = new double[count];
                knownX.Reset();
                result = knownX.FillJagged(xValues, context, flags);
                if (result != null)
                    return result;
            }
            else
            {
                yValues = new double[count];
                knownY.Reset();
                result = knownY.FillDense(yValues, context, flags);
                if (result.IsError())
                    return result;
                double[] positions = new double[yValues.Length];
                for (int k = 0; k < positions.Length; k++)
                    positions[k] = k + 1d;
                xValues = new double[][] { positions };
            }
        }
        // Exponential fits regress ln(y), so any y at or below zero gives #NUM!. The coefficients
        // are exponentiated back after the solve.
        if (exponential)
        {
            for (int k = 0; k < yValues.Length; k++)
            {
                if (yValues[k] <= 0d)
                    return ErrorValue.NumberError;
                yValues[k] = Math.Log(yValues[k]);
            }
        }
        // One observation: without the constant the fit goes through the origin, giving y/x, or
        // e^(ln y / x) = y^(1/x) when exponential. Example: y 6 and x 2 give 3. With the constant,
        // or with a zero x, the result is 0, or 1 when exponential.
        if (yValues.Length == 1)
        {
            if (!useConstant)
            {
                double xValue = xValues[0][0];
                if (xValue != 0d)
                    return new NumberValue(exponential ? Math.Pow(Math.Exp(yValues[0]), 1d / xValue) : yValues[0] / xValue);
            }
            if (!exponential)
                return NumberValue.Zero;
            return NumberValue.One;
        }
        IGridBuffer[] parts = LeastSquares(yValues, xValues, byObservation, useConstant, withStatistics);
        if (exponential)
        {
            double[] coefficients = ((NumericArray)parts[0]).GetValues();
            for (int k = 0; k < coefficients.Length; k++)
                coefficients[k] = Math.Exp(coefficients[k]);
        }
        return new SubMatrixView(new ArrayGroup(parts), 0, parts.Length, 0, parts[0].Rank(), ErrorValue.NotAvailable, ValueKind6.Array, ValueKind4.Function, false);
    }

    /// <summary>
    /// Solves the least-squares system by QR decomposition. Returns the coefficient array, plus
    /// four statistics arrays when withStatistics is set. xValues arrives either by observation,
    /// where xValues[i] holds one observation's variables, or by variable, where xValues[j] holds
    /// one variable over all observations. Most paths convert to the by-variable layout, and the
    /// constant is added as a leading column of ones.
    /// </summary>
    private static IGridBuffer[] LeastSquares(double[] yValues, double[][] xValues, bool byObservation, bool useConstant, bool withStatistics)
    {
        int[] selected;
        int observations = yValues.Length;
        int variables;
        if (byObservation)
        {
            // By observation with a constant: the data is transposed into the by-variable layout,
            // with the column of ones in front.
            variables = xValues[0].Length;
            if (useConstant)
            {
                double[][] expanded = new double[variables + 1][];
                expanded[0] = new double[observations];
                ArrayUtil.FillDoubles(expanded[0], 0, observations, 1d);
                for (int k = 0; k < variables; k++)
                {
                    double[] column = new double[observations];
                    expanded[k + 1] = column;
                    for (int m = 0; m < observations; m++)
                        column[m] = xValues[m][k];
                }
                xValues = expanded;
                byObservation = false;
            }
            else if (variables > observations)
            {
                // More variables than observations and no constant: the data is transposed as
                // well, so the column selection below can apply.
                xValues = Transpose(xValues);
                byObservation = false;
            }
        }
        else
        {
            variables = xValues.Length;
            if (useConstant)
            {
                double[][] expanded = new double[variables + 1][];
                expanded[0] = new double[observations];
                ArrayUtil.FillDoubles(expanded[0], 0, observations, 1d);
                Array.Copy(xValues, 0, expanded, 1, variables);
                xValues = expanded;
            }
        }
        selected = null;
        // With more columns than observations, SelectColumns picks as many columns as there are
        // observations. selected maps each kept column back to its original index.
        if (!byObservation && xValues.Length > observations)
        {
            selected = MatrixDecomposition.SelectColumns(xValues, useConstant);
            double[][] reduced = new double[observations][];
            for (int k = 0; k < observations; k++)
                reduced[k] = xValues[selected[k]];
            xValues = reduced;
        }
        // The second argument tells MatrixDecomposition whether xValues is laid out by variable.
        MatrixDecomposition decomposition = new MatrixDecomposition(xValues, !byObservation);
        double[] diagonal = decomposition.GetRDiagonal();
        IndexList dropped = null;
        // A diagonal entry of R below 1e-12 marks a column that depends on earlier ones. The
        // columns are then decomposed again in reverse order, keeping the constant first. Every
        // near-zero diagonal entry of that second decomposition is recorded in dropped, counted
        // from the end of the reversed order. Only the first such entry triggers this.
        for (int k = 0; k < diagonal.Length; k++)
        {
            if (Math.Abs(diagonal[k]) < 1e-12)
            {
                double[][] reordered;
                if (byObservation)
                {
                    reordered = new double[variables][];
                    for (int m = 0; m < variables; m++)
                    {
                        double[] column = new double[observations];
                        reordered[m] = column;
                        for (int n = 0; n < observations; n++)
                            column[n] = xValues[n][variables - 1 - m];
                    }
                }
                else
                {
                    reordered = new double[xValues.Length][];
                    if (useConstant)
                    {
                        reordered[0] = xValues[0];
                        for (int m = 1; m < xValues.Length; m++)
                            reordered[m] = xValues[xValues.Length - m];
                    }
                    else
                    {
                        for (int m = 0; m < xValues.Length; m++)
                            reordered[m] = xValues[xValues.Length - 1 - m];
                    }
                }
                decomposition = new MatrixDecomposition(reordered, true);
                diagonal = decomposition.GetRDiagonal();
                for (int m = diagonal.Length - 1; m > -1; m--)
                {
                    if (Math.Abs(diagonal[m]) < 1e-12)
                    {
                        if (dropped == null)
                            dropped = new IndexList(diagonal.Length - 1);
                        dropped.Add(diagonal.Length - m - 1);
                    }
                }
                // By-variable input is left as is. By-observation input is replaced by the
                // reversed columns, swapped back into their original order, and from then on is
                // laid out by variable.
                if (!byObservation)
                    break;
                xValues = reordered;
                for (int m = xValues.Length / 2 - 1; m > -1; m--)
                {
                    double[] swap = xValues[m];
                    xValues[m] = xValues[xValues.Length - 1 - m];
                    xValues[xValues.Length - 1 - m] = swap;
                }
                byObservation = false;
                break;
            }
        }
        // Builds selected as the list of column indexes that remain once the dropped ones are
        // removed, mapping through any earlier selection. The matrix is then rebuilt from those
        // columns and decomposed again.
        if (dropped != null)
        {
            if (selected == null)
            {
                selected = new int[diagonal.Length - dropped.Count()];
                int target = selected.Length - 1;
                int source = xValues.Length - 1;
                for (int k = dropped.Count() - 1; k > -1; k--)
                {
                    for (int limit = dropped[k]; target > limit; target--)
                        selected[target--] = source--;
                    source--;
                }
                while (target >= 0)
                    selected[target] = target--;
            }
            else
            {
                int[] kept = new int[diagonal.Length - dropped.Count()];
                int target = kept.Length - 1;
                int source = selected.Length - 1;
                for (int k = dropped.Count() - 1; k > -1; k--)
                {
                    for (int limit = dropped[k]; target > limit; target--)
                        kept[target--] = selected[source--];
                    source--;
                }
                while (target >= 0)
                    kept[target] = selected[target--];
                selected = kept;
            }
            double[][] chosen = new double[selected.Length][];
            if (byObservation)
            {
                for (int k = 0; k < chosen.Length; k++)
                {
                    for (int m = 0; m < observations; m++)
                        chosen[k][m] = xValues[m][selected[k]];
                }
                byObservation = false;
            }
            else
            {
                for (int k = 0; k < chosen.Length; k++)
                    chosen[k] = xValues[selected[k]];
            }
            xValues = chosen;
            decomposition = new MatrixDecomposition(xValues, !byObservation);
        }
        // The solution is R^-1 * Q^T * y. Row k of the solver matrix gives coefficient k as a
        // weighted sum of the y values.
        double[][] solver = Multiply(InvertMatrix(decomposition.GetR()), decomposition.GetQTranspose());
        double[] solution = new double[solver.Length];
        for (int k = 0; k < solver.Length; k++)
        {
            double[] weights = solver[k];
            double sum = 0d;
            for (int m = 0; m < weights.Length; m++)
                sum += weights[m] * yValues[m];
            solution[k] = sum;
        }
        // coefficients has one slot per variable plus the constant, stored in reverse. Slot
        // variables holds the constant, and slot variables-1-j holds the slope of variable j.
        // Example with 2 variables: [m2, m1, b].
        double[] coefficients = new double[variables + 1];
        // With a column selection, the slots of dropped columns stay 0. Column index c goes to
        // slot variables - c, where 0 is the constant, when useConstant is set; without the
        // constant it goes to variables - c - 1.
        if (selected != null)
        {
            ArrayUtil.FillDoubles(coefficients, 0, coefficients.Length, 0d);
            if (useConstant)
            {
                for (int k = 0; k < selected.Length; k++)
                    coefficients[variables - selected[k]] = solution[k];
            }
            else
            {
                for (int k = 0; k < selected.Length; k++)
                    coefficients[variables - selected[k] - 1] = solution[k];
            }
        }
        else if (useConstant)
        {
            for (int k = 0; k < solution.Length; k++)
                coefficients[variables - k] = solution[k];
        }
        else
        {
            // Without the constant, its slot is 0.
            coefficients[variables] = 0d;
            for (int k = 0; k < solution.Length; k++)
                coefficients[variables - k - 1] = solution[k];
        }
        if (!withStatistics)
            return new IGridBuffer[] { new NumericArray(coefficients) };
        // Statistics layout: [0] coefficients, [1] their standard errors, [2] r squared and the
        // standard error of the estimate, [3] F statistic and degrees of freedom, [4] regression
        // and residual sums of squares.
        IGridBuffer[] output = new IGridBuffer[5];
        output[0] = new NumericArray(coefficients);
        // The fitted values use the possibly reduced and reordered xValues together with solution,
        // which is in that same column order.
        double[] estimates = new double[observations];
        for (int k = 0; k < observations; k++)
        {
            double estimate = 0d;
            if (byObservation)
            {
                double[] row = xValues[k];
                for (int m = 0; m < row.Length; m++)
                    estimate += solution[m] * row[m];
            }
            else
            {
                for (int m = 0; m < xValues.Length; m++)
                    estimate += solution[m] * xValues[m][k];
            }
            estimates[k] = estimate;
        }
        double regression = 0d;
        double residual = 0d;
        double mean = 0d;
        // With a constant, the sums of squares are centred on the mean of y. Without it,
        // regression is the uncentred sum of y squared minus the residual sum. Example for the
        // constant case: y values 1 and 3 fitted exactly give residual 0 and regression (1-2)^2 +
        // (3-2)^2 = 2, so r squared is 1.
        if (useConstant)
        {
            mean = Statistics.Mean(yValues, 0, yValues.Length);
            for (int k = 0; k < observations; k++)
            {
                double difference = yValues[k] - estimates[k];
                residual += difference * difference;
                difference = estimates[k] - mean;
                regression += difference * difference;
            }
        }
        else
        {
            for (int k = 0; k < observations; k++)
            {
                double value = yValues[k];
                regression += value * value;
                value -= estimates[k];
                residual += value * value;
            }
            regression -= residual;
        }
        // fit[1] is filled in below only when the degrees of freedom are positive.
        double[] fit = new double[] { regression / (regression + residual), 0d };
        output[2] = new NumericArray(fit);
        output[4] = new NumericArray(new double[] { regression, residual });
        // Degrees of freedom are the observations minus the number of columns actually used, the
        // constant column included.
        double freedom = observations - (byObservation ? xValues[0].Length : xValues.Length);
        // No spare degrees of freedom: the standard errors are zeros and the F row is #NUM! and 0.
        if (freedom <= 0d)
        {
            output[1] = new NumericArray(new double[coefficients.Length]);
            output[3] = new TermList(new FormulaValue2[] { ErrorValue.NumberError, NumberValue.Zero });
            return output;
        }
        // Example: residual 4 over 2 degrees of freedom gives variance 2 and standard error
        // sqrt(2). F divides regression by the variable count and then by that variance.
        double variance = residual / freedom;
        double standardError = Math.Sqrt(variance);
        double fStatistic = regression / variables / variance;
        fit[1] = standardError;
        output[3] = new NumericArray(new double[] { fStatistic, freedom });
        // The inverse of X^T X, built for the layout in use, gives the coefficient variances on
        // its diagonal once scaled by the residual variance. A singular product leaves the
        // standard errors at zero.
        double[][] covariance = InvertMatrix(byObservation ? Multiply(Transpose(xValues), xValues) : Multiply(xValues, Transpose(xValues)));
        if (covariance == null)
        {
            output[1] = new NumericArray(new double[coefficients.Length]);
            return output;
        }
        // Standard errors are written in the same reversed order as the coefficients. Without a
        // constant its slot becomes #N/A, which mixes errors with numbers and so uses a TermList.
        if (useConstant)
        {
            double[] errors = new double[coefficients.Length];
            output[1] = new NumericArray(errors);
            if (selected == null)
            {
                for (int k = 0; k < covariance.Length; k++)
                    errors[covariance.Length - k - 1] = Math.Sqrt(covariance[k][k] * variance);
            }
            else
            {
                for (int k = 0; k < covariance.Length; k++)
                    errors[variables - k] = Math.Sqrt(covariance[k][k] * variance);
            }
        }
        else
        {
            FormulaValue2[] errors = new FormulaValue2[coefficients.Length];
            output[1] = new TermList(errors);
            errors[variables] = ErrorValue.NotAvailable;
            if (selected == null)
            {
                for (int k = 0; k < covariance.Length; k++)
                    errors[covariance.Length - k - 1] = new NumberValue(Math.Sqrt(covariance[k][k] * variance));
            }
            else
            {
                for (int k = 0; k < covariance.Length; k++)
                    errors[variables - k - 1] = new NumberValue(Math.Sqrt(covariance[k][k] * variance));
            }
        }
        return output;
    }

    /// <summary>
    /// Returns a new array with rows and columns swapped, sized from the first row's length. A null
    /// input gives null.
    /// </summary>
    public static double[][] Transpose(double[][] matrix)
    {
        if (matrix == null)
            return null;
        int rows = matrix.Length;
        int columns = matrix[0].Length;
        double[][] result = new double[columns][];
        for (int k = 0; k < columns; k++)
            result[k] = new double[rows];
        for (int col = 0; col < columns; col++)
        {
            for (int row = 0; row < rows; row++)
                result[col][row] = matrix[row][col];
        }
        return result;
    }

    /// <summary>
    /// Matrix product sized from left's row count and right's first-row length. Returns null when
    /// either input is null or when left has more columns than right has rows.
    /// </summary>
    public static double[][] Multiply(double[][] left, double[][] right)
    {
        if (left == null || right == null)
            return null;
        int rows = left.Length;
        int inner = left[0].Length;
        int columns = right[0].Length;
        if (inner > right.Length)
            return null;
        double[][] result = new double[rows][];
        for (int row = 0; row < rows; row++)
            result[row] = new double[columns];
        for (int row = 0; row < rows; row++)
        {
            for (int col = 0; col < columns; col++)
            {
                double sum = 0d;
                for (int k = 0; k < inner; k++)
                    sum += left[row][k] * right[k][col];
                result[row][col] = sum;
            }
        }
        return result;
    }

    /// <summary>
    /// Gauss-Jordan inversion of a square matrix. An identity block is appended, then each pivot is
    /// chosen as the row with the largest magnitude in its column and used to clear the entries
    /// below it. Next the entries above each pivot are cleared from the bottom up, each row is
    /// divided by its diagonal, and the right block is returned. Any exactly zero pivot returns
    /// null, and the input is left untouched. Example: [[2]] gives [[0.5]].
    /// </summary>
    public static double[][] InvertMatrix(double[][] matrix)
    {
        double[][] augmented = new double[matrix.Length][];
        for (int row = 0; row < augmented.Length; row++)
        {
            augmented[row] = new double[matrix[0].Length + matrix[0].Length];
            for (int col = 0; col < augmented[row].Length; col++)
            {
                if (col < matrix[0].Length)
                    augmented[row][col] = matrix[row][col];
                else if (col == row + matrix[0].Length)
                    augmented[row][col] = 1d;
            }
        }
        int rowCount = augmented.Length;
        int width = augmented[0].Length;
        // pivot is one-based in the forward pass, so pivot-1 is the current diagonal row and
        // column.
        int pivot = 1;
        do
        {
            double largest = Math.Abs(augmented[pivot - 1][pivot - 1]);
            int largestRow = pivot - 1;
            for (int row = pivot - 1; row < rowCount; row++)
            {
                if (Math.Abs(augmented[row][pivot - 1]) > largest)
                {
                    largest = Math.Abs(augmented[row][pivot - 1]);
                    largestRow = row;
                }
            }
            if (largestRow != pivot - 1)
            {
                for (int col = 0; col < width; col++)
                {
                    double swap = augmented[pivot - 1][col];
                    augmented[pivot - 1][col] = augmented[largestRow][col];
                    augmented[largestRow][col] = swap;
                }
            }
            for (int row = pivot; row < rowCount; row++)
            {
                if (augmented[pivot - 1][pivot - 1] == 0d)
                    return null;
                double factor = augmented[row][pivot - 1] / augmented[pivot - 1][pivot - 1];
                for (int col = 0; col < width; col++)
                    augmented[row][col] -= factor * augmented[pivot - 1][col];
            }
            pivot++;
        } while (pivot <= augmented.Length);
        // Backward pass: row pivot+1 is the diagonal row whose column is cleared from every row
        // above it.
        pivot = augmented.Length - 2;
        do
        {
            for (int row = pivot; row >= 0; row--)
            {
                if (augmented[pivot + 1][pivot + 1] == 0d)
                    return null;
                double factor = augmented[row][pivot + 1] / augmented[pivot + 1][pivot + 1];
                for (int col = 0; col < width; col++)
                    augmented[row][col] -= factor * augmented[pivot + 1][col];
            }
            pivot--;
        } while (pivot >= 0);
        // Dividing by each diagonal leaves the identity on the left, so the right half is the
        // inverse.
        for (int row = 0; row < rowCount; row++)
        {
            double divisor = augmented[row][row];
            if (divisor == 0d)
                return null;
            for (int col = 0; col < width; col++)
                augmented[row][col] /= divisor;
        }
        double[][] inverse = new double[matrix.Length][];
        for (int row = 0; row < rowCount; row++)
        {
            inverse[row] = new double[rowCount];
            for (int col = 0; col < rowCount; col++)
                inverse[row][col] = augmented[row][col + rowCount];
        }
        return inverse;
    }

    /// <summary>
    /// Reduces the matrix to upper-triangular form in place, so the caller's rows are changed.
    /// Returns the product of the diagonal over the leading min(rows, columns) square. A near-zero
    /// pivot is fixed by subtracting the first lower row that has a nonzero entry in that column,
    /// which keeps the determinant the same; if no such row exists the result is 0. Example:
    /// [[1,2],[3,4]] becomes [[1,2],[0,-2]], giving -2.
    /// </summary>
    public static double Determinant(double[][] matrix)
    {
        int size = Math.Min(matrix.Length, matrix[0].Length);
        for (int pivot = 0; pivot < size - 1; pivot++)
        {
            double[] pivotRow = matrix[pivot];
            double pivotValue = pivotRow[pivot];
            if (Math.Abs(pivotValue) < double.Epsilon)
            {
                int other = pivot + 1;
                for (; other < size; other++)
                {
                    if (Math.Abs(matrix[other][pivot]) >= double.Epsilon)
                        break;
                }
                if (other == size)
                    return 0d;
                for (int col = pivot + 1; col < size; col++)
                    pivotRow[col] -= matrix[other][col];
                pivotValue = -matrix[other][pivot];
                pivotRow[pivot] = pivotValue;
            }
            for (int row = pivot + 1; row < size; row++)
            {
                double[] current = matrix[row];
                double factor = current[pivot] / pivotValue;
                matrix[row][pivot] = 0d;
                for (int col = pivot + 1; col < size; col++)
                    current[col] = current[col] - factor * pivotRow[col];
            }
        }
        double product = matrix[0][0];
        for (int k = 1; k < size; k++)
            product *= matrix[k][k];
        return product;
    }

    /// <summary>
    /// For each starting column, adds the product along a wrapped top-left to bottom-right diagonal
    /// (rising) and subtracts the product along a wrapped anti-diagonal (falling). For a 3x3 matrix
    /// this is Sarrus' rule and so gives the determinant. Example: diagonal 0 gives rising
    /// m20*m01*m12 and falling m00*m21*m12. A walk stops early once its running product falls below
    /// double.Epsilon in magnitude, leaving that negligible value as the term.
    /// </summary>
    public static double SumDiagonalProducts(double[][] matrix)
    {
        double total = 0d;
        for (int diagonal = 0; diagonal < matrix.Length; diagonal++)
        {
            double falling = 1d;
            double rising = 1d;
            for (int k = 0; k <= diagonal; k++)
            {
                falling *= matrix[k][diagonal - k];
                if (Math.Abs(falling) < double.Epsilon)
                    break;
            }
            if (Math.Abs(falling) >= double.Epsilon)
            {
                for (int k = diagonal + 1; k < matrix.Length; k++)
                {
                    falling *= matrix[matrix.Length - k + diagonal][k];
                    if (Math.Abs(falling) < double.Epsilon)
                        break;
                }
            }
            for (int k = 0; k <= diagonal; k++)
            {
                rising *= matrix[matrix.Length - 1 - k][diagonal - k];
                if (Math.Abs(rising) < double.Epsilon)
                    break;
            }
            if (Math.Abs(rising) >= double.Epsilon)
            {
                for (int k = diagonal; k < matrix.Length - 1; k++)
                {
                    rising *= matrix[k - diagonal][k + 1];
                    if (Math.Abs(rising) < double.Epsilon)
                        break;
                }
            }
            total += rising - falling;
        }
        return total;
    }

    public static FormulaValue2 NotNumericResult(double[] values, double[] dates, double rate, int start, int length, int mode, double guess, int kind)
    {
        return ErrorValue.NumberError;
    }
}
