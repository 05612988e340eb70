/*
 * Holds one range argument of an array formula function as either a cell reference or a
 * materialized array, together with its column count, the column indexes chosen for it and an
 * error value to report. ResolveIndex has to run first because it sets width, reference and
 * cachedArray, which the other methods read; a width of 0 marks a missing argument that
 * AdvanceAxis and StoreIndices skip and the index checks reject. The index checks record sign and
 * range flags, which GetIndexArray and CombineIndices turn into per-column inputs and options for
 * CollapseRangeIndexes.
 */
using System;

internal sealed class RangeReference2
{
    internal FormulaValue2 reference;
    internal Cursor2 firstRow;
    internal int width;
    internal bool fromEnd;
    internal int[] indexValues;
    /// <summary>
    /// Position chosen by TryCheckIndex, kept as an absolute value with fromEnd set for negatives;
    /// it stays 1 when that argument is missing.
    /// </summary>
    internal int index = 1;
    /// <summary>
    /// Set by TryResolveRange when a single index lies beyond the columns but within the extra
    /// allowance; it stops negative indexes from turning on option bit 4.
    /// </summary>
    internal bool outOfRange;
    internal bool hasNegative;
    internal bool hasPositive;
    /// <summary>
    /// Option bits passed on to CollapseRangeIndexes; bit 4 is added when negative indexes are in
    /// effect.
    /// </summary>
    internal int options;
    internal FormulaValue2 error;
    /// <summary>
    /// Materialized array, set when the argument is not a plain reference or after StoreIndices;
    /// otherwise null until GetCachedArray fills it.
    /// </summary>
    private Cursor2 cachedArray;
    public RangeReference2()
    {
    }

    /// <summary>
    /// Releases the cached array if one is present; the field itself is left set.
    /// </summary>
    internal void ReleaseCache()
    {
        if (cachedArray != null)
        {
            ((ArgumentBase)cachedArray).Release(true);
        }
    }

    /// <summary>
    /// Returns the row count, 0 for a missing argument, or -1 with error set. A reference keeps its
    /// area and takes width from its columns; anything else is converted to an array.
    /// </summary>
    internal int ResolveIndex(FormulaValue2 value, EvalContext3 context)
    {
        if (value.IsMissing())
        {
            reference = value;
            width = 0;
            return 0;
        }

        value = ValueConverter2.ResolveAreaChain(value, context);
        if (value.IsError())
        {
            error = value;
            return -1;
        }

        if (value.IsCellReference())
        {
            reference = value;
            CellRange area = ((ReferenceExpression)value).GetArea();
            width = area.ColumnCount();
            return area.RowCount();
        }

        // An error result comes back as an error array; its first value is kept in error before
        // the array is released.
        cachedArray = value.GetReference(context, ArrayFormulaHelpers.GetKindFlags(ValueKind6.Array) | 1);
        if (ArrayFormulaHelpers.IsErrorArray(cachedArray))
        {
            error = cachedArray.GetValue(0, 0);
            ((ArgumentBase)cachedArray).Release(true);
            cachedArray = null;
            return -1;
        }

        width = cachedArray.ColumnCount();
        return cachedArray.RowCount();
    }

    /// <summary>
    /// Drops the first row of the data. With mode 3 that row is also kept in firstRow, read from
    /// the area for references or from row 0 of the array.
    /// </summary>
    internal void AdvanceAxis(int mode, EvalContext3 context)
    {
        if (width == 0)
        {
            return;
        }

        CellRange area;
        if (cachedArray == null)
        {
            area = ((ReferenceExpression)reference).GetArea();
            if (mode == 3)
            {
                firstRow = new ReferenceExpression(ValueKind6.Area, area.GetRow(area.StartRow())).GetReference(context, ArrayFormulaHelpers.GetKindFlags(ValueKind6.Array));
            }

            // For an area from row 5 to row 9, the new reference covers rows 6 to 9 with the same
            // columns.
            reference = new ReferenceExpression(ValueKind6.Area, area.GetSubRange(area.StartRow() + 1, area.StartColumn(), area.EndRow(), area.EndColumn()));
            return;
        }

        Cursor2 current = cachedArray;
        if (mode == 3)
        {
            firstRow = current.GetRow(0);
        }

        cachedArray = current.GetSubRange(1, 0, current.RowCount() - 1, current.ColumnCount());
    }

    /// <summary>
    /// Reads one index. A missing value keeps the current index, an error or a non-number fails, a
    /// negative value sets fromEnd, and the magnitude may not exceed width; with width 3, -2 gives
    /// index 2 from the end, while 4 fails with ValueError.
    /// </summary>
    internal bool TryCheckIndex(FormulaValue2 value, EvalContext3 context)
    {
        value = value.GetTarget(context);
        if (value.IsError())
        {
            error = value;
            return false;
        }

        if (value.IsMissing())
        {
            return true;
        }

        if (width == 0)
        {
            error = ErrorValue.ValueError;
            return false;
        }

        NumberValue number = value.ResolveWith(context, ConversionMode.Numeric);
        if (number == null)
        {
            error = ErrorValue.ValueError;
            return false;
        }

        index = number.ToInt32();
        if (index < 0)
        {
            fromEnd = true;
            index = -index;
        }

        if (index > width)
        {
            error = ErrorValue.ValueError;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reads one index or an array of indexes, each of which must be nonzero. A single value may
    /// exceed width by up to extra, which sets outOfRange, while array items must stay within
    /// width.
    /// </summary>
    internal bool TryResolveRange(FormulaValue2 value, EvalContext3 context, int extra)
    {
        if (value.IsMissing())
        {
            return true;
        }

        if (width == 0)
        {
            error = ErrorValue.ValueError;
            return false;
        }

        Cursor2 values = value.GetReference(context, ArrayFormulaHelpers.GetKindFlags(ValueKind6.Array) | 1);
        if (ArrayFormulaHelpers.IsErrorArray(values))
        {
            error = values.GetValue(0, 0);
            ((ArgumentBase)values).Release(true);
            return false;
        }

        int single, position, item;
        double[] numbers;
        NumberValue number;
        if (values.IsSingle())
        {
            value = values.GetValue(0, 0).GetTarget(context);
            ((ArgumentBase)values).Release(true);
            if (value.IsMissing())
            {
                return true;
            }

            number = value.ResolveWith(context, ConversionMode.Numeric);
            if (number == null)
            {
                error = ErrorValue.ValueError;
                return false;
            }

            single = number.ToInt32();
            // With width 3 and extra 2, the value 5 is accepted with hasPositive and outOfRange
            // set, -4 is accepted with hasNegative and outOfRange set, and 6 or 0 fails.
            if (single == 0 || Math.Abs(single) > width + extra)
            {
                error = ErrorValue.ValueError;
                return false;
            }

            indexValues = new int[] { single };
            if (single < 0)
            {
                hasNegative = true;
                if (single < -width)
                {
                    outOfRange = true;
                }
            }
            else
            {
                hasPositive = true;
                if (single > width)
                {
                    outOfRange = true;
                }
            }

            return true;
        }

        GraphicStyleFlags style = new GraphicStyleFlags();
        style.SetStyle(ConversionMode.Value);
        style.SetBackground(ErrorValue.ValueError);
        style.SetBorder(true, null);
        numbers = new double[values.Count()];
        // Converts every item to a number at once; an error from the conversion is kept and ends
        // the call.
        value = values.FillNumbers(numbers, context, style);
        if (value.IsError())
        {
            error = value;
            ((ArgumentBase)values).Release(true);
            return false;
        }

        int limit = width;
        indexValues = new int[numbers.Length];
        for (position = 0; position < numbers.Length; position++)
        {
            // Items are truncated to int. The branches set hasNegative when any item is negative
            // and hasPositive when any is positive, so [2, -1] sets both.
            item = (int)numbers[position];
            if (item == 0 || Math.Abs(item) > limit)
            {
                error = ErrorValue.ValueError;
                ((ArgumentBase)values).Release(true);
                return false;
            }

            indexValues[position] = item;
            if (!hasNegative)
            {
                if (item < 0)
                {
                    hasNegative = true;
                }
                else
                {
                    hasPositive = true;
                }
            }
            else if (!hasPositive && item > 0)
            {
                hasPositive = true;
            }
        }

        ((ArgumentBase)values).Release(true);
        return true;
    }

    /// <summary>
    /// Materializes the reference once and reuses the array on later calls.
    /// </summary>
    internal Cursor2 GetCachedArray(EvalContext3 context)
    {
        if (cachedArray == null)
        {
            cachedArray = reference.GetReference(context, ArrayFormulaHelpers.GetKindFlags(ValueKind6.Array));
        }

        return cachedArray;
    }

    /// <summary>
    /// When negatives are in effect and none is out of range, option bit 4 is set. A flag per
    /// column is built only if positives are mixed in or fewer indexes than columns were given, so
    /// a full all-negative list passes null flags.
    /// </summary>
    internal int[] GetIndexArray(EvalContext3 context)
    {
        FlagSet2 negativeFlags = null;
        if (hasNegative && !outOfRange)
        {
            options |= 4;
            if (hasPositive || (indexValues != null && indexValues.Length < width))
            {
                negativeFlags = FlagSet2.Create(width);
                foreach (int value in indexValues)
                {
                    if (value < 0)
                    {
                        // Index -v marks column v-1, so with width 3 and [-1, 2] column 0 is
                        // flagged.
                        negativeFlags[-value - 1] = true;
                    }
                }
            }
        }

        CellRange[] areas;
        Cursor2[] columns;
        // Each column becomes a single-column area for references or a column cursor for arrays,
        // and is handed on together with the flags and options.
        if (reference != null)
        {
            columns = null;
            areas = new CellRange[width];
            CellRange area = ((ReferenceExpression)reference).GetArea();
            int startColumn = area.StartColumn();
            for (int column = width - 1; column > -1; column--)
            {
                areas[column] = area.GetColumn(startColumn + column);
            }
        }
        else
        {
            areas = null;
            columns = new Cursor2[width];
            Cursor2 source = cachedArray;
            for (int column = width - 1; column > -1; column--)
            {
                columns[column] = source.GetColumn(column);
            }
        }

        return ArrayFormulaFunctions.CollapseRangeIndexes(areas, columns, context, negativeFlags, options);
    }

    /// <summary>
    /// Treats this argument and other as one row of columns, with this one's columns first.
    /// Negatives on either side turn on option bit 4 for this instance only, and the flags cover
    /// firstWidth + other.width columns.
    /// </summary>
    internal int[] CombineIndices(RangeReference2 other, EvalContext3 context)
    {
        int firstWidth = width;
        FlagSet2 negativeFlags = null;
        if (hasNegative && !outOfRange || other.hasNegative && !other.outOfRange)
        {
            options |= 4;
            if (hasPositive || (indexValues != null && indexValues.Length < firstWidth || other.hasPositive || other.indexValues != null && other.indexValues.Length < other.width))
            {
                negativeFlags = FlagSet2.Create(firstWidth + other.width);
                if (hasNegative)
                {
                    int[] values = indexValues;
                    foreach (int value in values)
                    {
                        if (value < 0)
                        {
                            negativeFlags[-value - 1] = true;
                        }
                    }
                }

                if (other.hasNegative)
                {
                    int[] values = other.indexValues;
                    foreach (int value in values)
                    {
                        if (value < 0)
                        {
                            // Other's index -v maps past this argument's columns, so a firstWidth
                            // of 3 and -2 give flag 4.
                            negativeFlags[firstWidth - value - 1] = true;
                        }
                    }
                }
            }
        }

        CellRange[] areas;
        Cursor2[] columns;
        CellRange area;
        int startColumn;
        Cursor2 source;
        // Each position is filled in exactly one of areas or columns, with the other being null or
        // holding null there, depending on whether each side is a reference or an array.
        if (reference != null)
        {
            areas = new CellRange[firstWidth + other.width];
            area = ((ReferenceExpression)reference).GetArea();
            startColumn = area.StartColumn();
            for (int column = firstWidth - 1; column > -1; column--)
            {
                areas[column] = area.GetColumn(startColumn + column);
            }

            if (other.reference != null)
            {
                area = ((ReferenceExpression)other.reference).GetArea();
                startColumn = area.StartColumn();
                for (int column = other.width - 1; column > -1; column--)
                {
                    areas[firstWidth + column] = area.GetColumn(startColumn + column);
                }

                columns = null;
            }
            else
            {
                columns = new Cursor2[firstWidth + other.width];
                source = other.cachedArray;
                for (int column = other.width - 1; column > -1; column--)
                {
                    columns[firstWidth + column] = source.GetColumn(column);
                }
            }

            return ArrayFormulaFunctions.CollapseRangeIndexes(areas, columns, context, negativeFlags, options);
        }

        columns = new Cursor2[firstWidth + other.width];
        source = cachedArray;
        for (int column = firstWidth - 1; column > -1; column--)
        {
            columns[column] = source.GetColumn(column);
        }

        if (other.reference != null)
        {
            areas = new CellRange[firstWidth + other.width];
            area = ((ReferenceExpression)other.reference).GetArea();
            startColumn = area.StartColumn();
            for (int column = other.width - 1; column > -1; column--)
            {
                areas[firstWidth + column] = area.GetColumn(startColumn + column);
            }
        }
        else
        {
            areas = null;
            source = other.cachedArray;
            for (int column = other.width - 1; column > -1; column--)
            {
                columns[firstWidth + column] = source.GetColumn(column);
            }
        }

        return ArrayFormulaFunctions.CollapseRangeIndexes(areas, columns, context, negativeFlags, options);
    }

    /// <summary>
    /// Replaces the data with the entries picked by indices, materializing a reference first, and
    /// clears reference so that later steps work on the array.
    /// </summary>
    internal void StoreIndices(int[] indices, EvalContext3 context)
    {
        if (width == 0)
        {
            return;
        }

        Cursor2 source = cachedArray;
        if (source == null)
        {
            source = reference.GetReference(context, ArrayFormulaHelpers.GetKindFlags(ValueKind6.Array));
        }

        cachedArray = source.Select(indices, false, ValueKind6.Array, ValueKind4.Reference);
        reference = null;
    }

    /// <summary>
    /// Fills the first width slots of arguments with a table prefix followed by 1-based numbers, so
    /// width 3 gives prefix+1, prefix+2 and prefix+3.
    /// </summary>
    internal void FillIndexArguments(FormulaValue2[] arguments)
    {
        string prefix = StringTable.GetString(-301449321);
        for (int position = width; position > 0; position--)
        {
            arguments[position - 1] = new StringValue2(prefix + position.ToString());
        }
    }
}
