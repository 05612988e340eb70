/*
 * Provides a one-dimensional formula-array view over a grid buffer, plus small helpers for
 * spreadsheet table styles, rich-text line layout, key and digest handling, token parsing and
 * SpreadsheetML-style conditional format output. MatchCursor is the largest part: it maps view
 * indices to buffer indices through a signed offset and keeps an inclusive range first..last of
 * buffer positions that may differ from a fill value; positions outside that range read as the
 * fill value. Positions for which buffer.TrySet(index, fill) returns true count as filler, and
 * both the range scan and the enumerator skip them. The range is computed lazily and its state
 * lives in layoutFlags bits, so callers read bounds through the First/Last accessors rather than
 * the fields. The conditional format writer walks worksheet collections into nested elements and
 * builds one style string per condition from font, border and fill parts.
 */
using System;
using System.Collections;
using System.Text;
using Org.BouncyCastle.Math;

/// <summary>
/// Views length consecutive buffer positions starting at offset, which may be negative or run past
/// the buffer end; out-of-range positions read as defaultValue. Flag bits used here: 0x400 vertical
/// orientation, 0x800 offset follows the evaluation context, 0x100 contiguous, 0x80 reversed, 0x200
/// bounds already computed, 0x1000 no non-filler element.
/// </summary>
internal sealed class MatchCursor : ArrayView
{
    private readonly IGridBuffer buffer;

    /// <summary>
    /// Returned for every position outside first..last, and for every position once the view is
    /// marked empty.
    /// </summary>
    private readonly FormulaValue2 defaultValue;

    private readonly int length;

    /// <summary>
    /// Context row or column index that offset was last aligned to; Prepare shifts offset by the
    /// change in this index.
    /// </summary>
    private int anchor;

    /// <summary>
    /// Buffer index of view element 0, so view index i maps to buffer index i + offset.
    /// </summary>
    private int offset;

    /// <summary>
    /// Inclusive buffer index of the first candidate element, or -1 when empty.
    /// </summary>
    private int first;

    /// <summary>
    /// Inclusive buffer index of the last candidate element, or -1 when empty.
    /// </summary>
    private int last;

    /// <summary>
    /// Buffer index of the enumerator; first - 1 means "before the start", so the next MoveNext
    /// lands on first or later.
    /// </summary>
    private int position;

    /// <summary>
    /// Element at position while enumerating; for views of length below 2 it is the single element
    /// returned by every getter.
    /// </summary>
    private FormulaValue2 current;

    /// <summary>
    /// Covers the whole buffer from index 0, not relative and not contiguous.
    /// </summary>
    public MatchCursor(ValueKind6 kind, ValueKind4 order, IGridBuffer source, bool vertical, FormulaValue2 fill)
        : this(kind, order, source, vertical, 0, source.Rank(), fill, 0, relative: false, contiguous: false)
    {
    }

    public MatchCursor(ValueKind6 kind, ValueKind4 order, IGridBuffer source, bool vertical, int start, int count, FormulaValue2 fill, int anchorIndex, bool relative, bool contiguous)
        : base(kind, order)
    {
        if (vertical)
        {
            layoutFlags |= 1024;
        }
        if (relative)
        {
            layoutFlags |= 2048;
        }
        if (contiguous)
        {
            layoutFlags |= 256;
        }
        buffer = source;
        defaultValue = fill;
        length = count;
        offset = start;
        anchor = anchorIndex;
        // Must run after buffer, offset and length are set, because it reads all three to compute
        // the bounds.
        Initialize();
    }

    /// <summary>
    /// Copies bounds and enumerator state unchanged, so only layout flags differ; no rescan is
    /// needed because buffer and window are the same.
    /// </summary>
    private MatchCursor(MatchCursor other, int flags)
        : base(flags)
    {
        buffer = other.buffer;
        offset = other.offset;
        length = other.length;
        defaultValue = other.defaultValue;
        anchor = other.anchor;
        first = other.first;
        last = other.last;
        position = other.position;
        current = other.current;
    }

    /// <summary>
    /// first and last are not copied: the new window on source gets its own bounds from Initialize.
    /// </summary>
    private MatchCursor(MatchCursor other, int flags, IGridBuffer source, int start, int count)
        : base(flags)
    {
        buffer = source;
        offset = start;
        length = count;
        defaultValue = other.defaultValue;
        anchor = other.anchor;
        position = other.position;
        current = other.current;
        Initialize();
    }

    public override Cursor2 Transpose()
    {
        return new MatchCursor(this, layoutFlags);
    }

    public override Cursor2 Diagonal(EvalContext3 context)
    {
        return new MatchCursor(this, layoutFlags);
    }

    public override Cursor2 AsRowMajor()
    {
        // Toggling 0x400 swaps what Rows and Columns report and which coordinate GetElement uses.
        return new MatchCursor(this, layoutFlags ^ 0x400);
    }

    public override Cursor2 AsColumnMajor()
    {
        // Mirrors the window to cover the same elements counted from the other end: with Rank 10,
        // offset 2 and length 3 (indices 2..4), the new start is 10 - 2 - 3 = 5.
        return new MatchCursor(this, layoutFlags, new ReversedFormulaStack(buffer), buffer.Rank() - offset - length, length);
    }

    public override bool IsReversed()
    {
        return (layoutFlags & 0x80) != 0;
    }

    public override void IsReversed(bool value)
    {
        SetFlag(128, value);
    }

    public override bool IsContiguous()
    {
        return (layoutFlags & 0x100) != 0;
    }

    public override int Rows()
    {
        // Without the vertical bit the view is a single row of length elements.
        if ((layoutFlags & 0x400) == 0)
        {
            return 1;
        }
        return length;
    }

    public override int Columns()
    {
        if ((layoutFlags & 0x400) == 0)
        {
            return length;
        }
        return 1;
    }

    public override int Count()
    {
        return length;
    }

    public override bool IsScalar()
    {
        return length < 2;
    }

    public override bool IsColumnVector()
    {
        // A view of fewer than two elements counts as both a row vector and a column vector.
        if (length >= 2)
        {
            return (layoutFlags & 0x400) == 0;
        }
        return true;
    }

    public override bool IsRowVector()
    {
        if (length >= 2)
        {
            return (layoutFlags & 0x400) != 0;
        }
        return true;
    }

    /// <summary>
    /// Vertical views index by row and horizontal ones by column; the other coordinate is ignored.
    /// Example: offset -2 and column 3 read buffer index 1, and give defaultValue if 1 lies outside
    /// first..last.
    /// </summary>
    public override FormulaValue2 GetElement(int row, int column)
    {
        if (length < 2)
        {
            return current;
        }
        // An empty view never reads the buffer.
        if ((layoutFlags & 0x1000) != 0)
        {
            return defaultValue;
        }
        if ((layoutFlags & 0x400) != 0)
        {
            row += offset;
            if (row >= first && row <= last)
            {
                return buffer.ItemAt(row);
            }
        }
        else
        {
            column += offset;
            if (column >= first && column <= last)
            {
                return buffer.ItemAt(column);
            }
        }
        return defaultValue;
    }

    /// <summary>
    /// Same mapping as GetElement without orientation: view index plus offset, with defaultValue
    /// outside first..last.
    /// </summary>
    public override FormulaValue2 ElementAt(int index)
    {
        if (length < 2)
        {
            return current;
        }
        if ((layoutFlags & 0x1000) != 0)
        {
            return defaultValue;
        }
        index += offset;
        if (index >= first && index <= last)
        {
            return buffer.ItemAt(index);
        }
        return defaultValue;
    }

    /// <summary>
    /// Scalar and empty views keep their position because their current value is fixed.
    /// </summary>
    public override void Reset()
    {
        if (length >= 2 && (layoutFlags & 0x1000) == 0)
        {
            position = first - 1;
        }
    }

    public override bool HasElement(int row, int column)
    {
        // Vertical views address elements by row, horizontal ones by column.
        return HasIndex(((layoutFlags & 0x400) != 0) ? row : column);
    }

    /// <summary>
    /// Moves the enumerator to the first non-filler element at or after index and reports whether
    /// one exists; current is loaded on success.
    /// </summary>
    public override bool HasIndex(int index)
    {
        if (length < 2 || (layoutFlags & 0x1000) != 0)
        {
            return false;
        }
        index += offset;
        if (index <= first)
        {
            // Once bounds are computed, first is known to be non-filler, so the enumerator can
            // jump straight there.
            if ((layoutFlags & 0x200) != 0)
            {
                position = first;
                current = buffer.ItemAt(position);
                return true;
            }
            // Already on first with its value loaded, so no scan is needed.
            if (position == first)
            {
                return true;
            }
            position = first - 1;
            return MoveNext();
        }
        // Asking again for the current position needs no move; it is valid only while inside the
        // range.
        if (index == position)
        {
            return position <= last;
        }
        if (index > last)
        {
            // Parks past the range so a following MoveNext also fails.
            position = last + 1;
            return false;
        }
        // Starts one before index so MoveNext checks index itself first.
        position = index - 1;
        return MoveNext();
    }

    /// <summary>
    /// Advances at least one position, then keeps advancing while the buffer reports filler; on
    /// failure position ends at last + 1.
    /// </summary>
    public override bool MoveNext()
    {
        if (length >= 2 && (layoutFlags & 0x1000) == 0)
        {
            position++;
            if (position <= last)
            {
                if (buffer.TrySet(position, defaultValue))
                {
                    do
                    {
                        position++;
                        if (position > last)
                        {
                            return false;
                        }
                    }
                    while (buffer.TrySet(position, defaultValue));
                    current = buffer.ItemAt(position);
                    return true;
                }
                current = buffer.ItemAt(position);
                return true;
            }
        }
        return false;
    }

    public override FormulaValue2 CurrentElement()
    {
        return current;
    }

    public override int CurrentRow()
    {
        if ((layoutFlags & 0x400) == 0)
        {
            return 0;
        }
        // Subtracting offset turns the buffer position back into a view index.
        return position - offset;
    }

    public override int CurrentColumn()
    {
        if ((layoutFlags & 0x400) == 0)
        {
            return position - offset;
        }
        return 0;
    }

    public override int LinearIndex()
    {
        return position - offset;
    }

    /// <summary>
    /// A horizontal view has only one row, so the row argument is not used and the view itself is
    /// returned.
    /// </summary>
    public override Cursor2 Row(int row)
    {
        if ((layoutFlags & 0x400) != 0)
        {
            row += offset;
            FormulaValue2 value = ((row >= first && row <= last) ? buffer.ItemAt(row) : defaultValue);
            return new ArrayReference(value, Layout(), Order(), IsContiguous());
        }
        return this;
    }

    /// <summary>
    /// For a horizontal view this takes count columns from start. A full-width request reuses this
    /// view, or a flag-only copy when the requested layout differs.
    /// </summary>
    public override Cursor2 RowRangeWith(int row, int start, int count, ValueKind6 kind, ValueKind4 order)
    {
        if ((layoutFlags & 0x400) != 0)
        {
            row += offset;
            FormulaValue2 value = ((row >= first && row <= last) ? buffer.ItemAt(row) : defaultValue);
            return new ArrayReference(value, kind, order, IsContiguous());
        }
        if (start == 0 && count == length)
        {
            if (!HasLayout(kind, order))
            {
                return new MatchCursor(this, ArrayView.ComputeLayoutFlags(layoutFlags, kind, order));
            }
            return this;
        }
        start += offset;
        // A window starting past the buffer end or ending before index 0 has no buffer data.
        // Example: offset -3, start 1, count 2 gives start -2, and -2 + 2 = 0 < 1, so a 1 x 2
        // broadcast of the fill value is returned.
        if (start >= buffer.Rank() || start + count < 1)
        {
            return new BroadcastArray(defaultValue, kind, order, 1, count);
        }
        return new MatchCursor(this, ArrayView.ComputeLayoutFlags(layoutFlags, kind, order), buffer, start, count);
    }

    public override Cursor2 Column(int column)
    {
        // A vertical view has only one column, so it returns itself.
        if ((layoutFlags & 0x400) != 0)
        {
            return this;
        }
        column += offset;
        FormulaValue2 value = ((column >= first && column <= last) ? buffer.ItemAt(column) : defaultValue);
        return new ArrayReference(value, Layout(), Order(), IsContiguous());
    }

    /// <summary>
    /// Mirrors RowRangeWith with the roles swapped: only vertical views take a sub-range, and a
    /// fully outside window becomes a count x 1 broadcast.
    /// </summary>
    public override Cursor2 ColumnRangeWith(int column, int start, int count, ValueKind6 kind, ValueKind4 order)
    {
        if ((layoutFlags & 0x400) != 0)
        {
            if (start == 0 && count == length)
            {
                if (!HasLayout(kind, order))
                {
                    return new MatchCursor(this, ArrayView.ComputeLayoutFlags(layoutFlags, kind, order));
                }
                return this;
            }
            start += offset;
            if (start >= buffer.Rank() || start + count < 1)
            {
                return new BroadcastArray(defaultValue, kind, order, count, 1);
            }
            return new MatchCursor(this, ArrayView.ComputeLayoutFlags(layoutFlags, kind, order), buffer, start, count);
        }
        column += offset;
        FormulaValue2 value = ((column >= first && column <= last) ? buffer.ItemAt(column) : defaultValue);
        return new ArrayReference(value, kind, order, IsContiguous());
    }

    /// <summary>
    /// When the requested orientation differs from the current one, the result flips the 0x400 bit
    /// so the new window has the asked-for orientation.
    /// </summary>
    public override Cursor2 WindowWith(int start, int count, bool vertical, ValueKind6 kind, ValueKind4 order)
    {
        if (start == 0 && count == length && vertical == ((layoutFlags & 0x400) != 0))
        {
            if (!HasLayout(kind, order))
            {
                return new MatchCursor(this, ArrayView.ComputeLayoutFlags(layoutFlags, kind, order));
            }
            return this;
        }
        start += offset;
        if (start + count < 1 || start >= buffer.Rank())
        {
            if (vertical)
            {
                return new BroadcastArray(defaultValue, kind, order, count, 1);
            }
            return new BroadcastArray(defaultValue, kind, order, 1, count);
        }
        return new MatchCursor(this, (vertical == ((layoutFlags & 0x400) != 0)) ? ArrayView.ComputeLayoutFlags(layoutFlags, kind, order) : (ArrayView.ComputeLayoutFlags(layoutFlags, kind, order) ^ 0x400), buffer, start, count);
    }

    /// <summary>
    /// Checks only the single element or the fill value; the buffer items inside first..last are
    /// not compared.
    /// </summary>
    public override bool ContainsElement(FormulaValue2 value)
    {
        return ArrayView.SameElement(value, (length < 2) ? current : defaultValue);
    }

    public override FormulaValue2 ZeroElement()
    {
        if (length < 2)
        {
            return current;
        }
        return defaultValue;
    }

    public override FormulaValue2 OneElement()
    {
        if (length < 2)
        {
            return current;
        }
        return defaultValue;
    }

    /// <summary>
    /// Sparse means both the vertical (0x400) and relative (0x800) bits are set; dense means
    /// relative without vertical.
    /// </summary>
    public override bool IsSparse()
    {
        return (layoutFlags & 0xC00) == 3072;
    }

    public override bool IsDense()
    {
        return (layoutFlags & 0xC00) == 2048;
    }

    /// <summary>
    /// Only relative views move. Example: anchor 5, offset 0 and context row 8 give offset 3 and
    /// anchor 8, and then bounds are recomputed for the shifted window.
    /// </summary>
    public override void Prepare(EvalContext3 context)
    {
        if ((layoutFlags & 0x800) != 0)
        {
            if ((layoutFlags & 0x400) != 0)
            {
                // An unchanged index keeps the existing bounds and enumerator state.
                if (context.RowIndex == anchor)
                {
                    return;
                }
                offset += context.RowIndex - anchor;
                anchor = context.RowIndex;
            }
            else
            {
                if (context.ColumnIndex == anchor)
                {
                    return;
                }
                offset += context.ColumnIndex - anchor;
                anchor = context.ColumnIndex;
            }
            Initialize();
        }
    }

    public override bool HasCurrent()
    {
        // Reports the 0x200 bit, which is set once bounds (and usually current) have been worked
        // out.
        return (layoutFlags & 0x200) != 0;
    }

    public override int FirstRow()
    {
        // Bounds are computed on first use by shrinking first..last past filler at both ends.
        if ((layoutFlags & 0x200) == 0)
        {
            FindBounds();
        }
        if ((layoutFlags & 0x1000) == 0)
        {
            // A horizontal view has only row 0; -1 below means no element at all.
            if ((layoutFlags & 0x400) == 0)
            {
                return 0;
            }
            return first - offset;
        }
        return -1;
    }

    public override int LastRow()
    {
        if ((layoutFlags & 0x200) == 0)
        {
            FindBounds();
        }
        if ((layoutFlags & 0x1000) == 0)
        {
            if ((layoutFlags & 0x400) == 0)
            {
                return 0;
            }
            return last - offset;
        }
        return -1;
    }

    public override int FirstColumn()
    {
        if ((layoutFlags & 0x200) == 0)
        {
            FindBounds();
        }
        if ((layoutFlags & 0x1000) == 0)
        {
            if ((layoutFlags & 0x400) == 0)
            {
                return first - offset;
            }
            return 0;
        }
        return -1;
    }

    public override int LastColumn()
    {
        if ((layoutFlags & 0x200) == 0)
        {
            FindBounds();
        }
        if ((layoutFlags & 0x1000) == 0)
        {
            if ((layoutFlags & 0x400) == 0)
            {
                return last - offset;
            }
            return 0;
        }
        return -1;
    }

    /// <summary>
    /// Returns view indices, so a buffer range 4..6 with offset 2 gives 2..4.
    /// </summary>
    public override int FirstIndex()
    {
        if ((layoutFlags & 0x200) == 0)
        {
            FindBounds();
        }
        if ((layoutFlags & 0x1000) == 0)
        {
            return first - offset;
        }
        return -1;
    }

    public override int LastIndex()
    {
        if ((layoutFlags & 0x200) == 0)
        {
            FindBounds();
        }
        if ((layoutFlags & 0x1000) == 0)
        {
            return last - offset;
        }
        return -1;
    }

    /// <summary>
    /// Reorders the index pair from TryGetIndices into first row, first column, last row, last
    /// column, using 0 for the unused axis.
    /// </summary>
    public override bool TryGetBounds(EvalContext3 context, int[] bounds)
    {
        if (TryGetIndices(context, bounds))
        {
            if ((layoutFlags & 0x400) != 0)
            {
                bounds[2] = bounds[1];
                bounds[1] = 0;
                bounds[3] = 0;
            }
            else
            {
                bounds[3] = bounds[1];
                bounds[1] = bounds[0];
                bounds[0] = 0;
                bounds[2] = 0;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes the first and last non-filler view indices into bounds[0] and bounds[1], or returns
    /// false when there are none.
    /// </summary>
    public override bool TryGetIndices(EvalContext3 context, int[] bounds)
    {
        if ((layoutFlags & 0x800) == 0)
        {
            if ((layoutFlags & 0x200) == 0)
            {
                FindBounds();
            }
            if ((layoutFlags & 0x1000) != 0)
            {
                return false;
            }
            bounds[0] = first - offset;
            bounds[1] = last - offset;
            return true;
        }
        // Relative views ignore the cached bounds and scan the context's range, shifted by offset
        // - anchor and clipped to the buffer end; end is exclusive here.
        int end = Math.Min(buffer.Rank(), offset + length + (((layoutFlags & 0x400) != 0) ? context.Range.EndRow : context.Range.EndColumn) - anchor);
        int start = offset + (((layoutFlags & 0x400) != 0) ? context.Range.StartRow : context.Range.StartColumn) - anchor;
        // The scan starts at buffer index 0 when start is negative, but reported indices stay
        // relative to the unclipped start.
        for (int index = Math.Max(0, start); index < end; index++)
        {
            if (!buffer.TrySet(index, defaultValue))
            {
                bounds[0] = index - start;
                // Turns the exclusive end into the last candidate, then scans downward; index is
                // already known to be non-filler, so the loop can stop there.
                end--;
                if (index < end)
                {
                    do
                    {
                        if (!buffer.TrySet(end, defaultValue))
                        {
                            bounds[1] = end - start;
                            return true;
                        }
                        end--;
                    }
                    while (end != index);
                    bounds[1] = index - start;
                    return true;
                }
                bounds[1] = index - start;
                return true;
            }
        }
        // Every position in the window is filler, or the window lies outside the buffer.
        return false;
    }

    /// <summary>
    /// Writes the view's numbers into values and returns the count written as a NumberValue, or an
    /// error. The hidden and locked flags decide whether filler at either end is written, counted
    /// or dropped.
    /// </summary>
    public override FormulaValue2 FillDense(double[] values, EvalContext3 context, GraphicStyleFlags flags)
    {
        // For an empty or single-element view: without the hidden flag only the count (length, or
        // 1) is returned; otherwise filling is left to FillFromRow with the fill value.
        if (length < 2 || (layoutFlags & 0x1000) != 0)
        {
            if (!flags.IsHidden())
            {
                if (length >= 2)
                {
                    return new NumberValue(length);
                }
                return NumberValue.One;
            }
            return FillFromRow(values, defaultValue, context, flags, length);
        }
        NumberValue fillValue = null;
        int leading;
        // leading is the number of filler positions before first; for first 2 and offset 0 it is
        // 2.
        leading = first - offset;
        if (flags.IsLocked() || flags.IsHidden())
        {
            // Filler at either end is present, so the fill value is evaluated once to decide how
            // those positions are handled.
            if (leading > 0 || last - offset < length - 1)
            {
                FormulaValue2 evaluated = defaultValue.Evaluate(context);
                if (evaluated.IsError())
                {
                    // With the border flag, an error fill value ends the call: GetBorderColor's
                    // error if there is one, otherwise the evaluated error.
                    if (flags.HasBorder())
                    {
                        ErrorValue error = flags.GetBorderColor();
                        if (error != null)
                        {
                            return error;
                        }
                        return evaluated;
                    }
                    if (flags.IsLocked())
                    {
                        // When locked, filler that cannot be used is dropped from the count
                        // instead of failing.
                        leading = 0;
                    }
                }
                else
                {
                    fillValue = evaluated.ToNumber(context, flags.GetStyle());
                    if (fillValue != null)
                    {
                        if (leading > 0 && flags.IsHidden())
                        {
                            // Only the hidden mode writes leading filler into the array; otherwise
                            // it is only counted.
                            ArrayUtil.FillDoubles(values, 0, leading, fillValue.DoubleValue());
                        }
                    }
                    else
                    {
                        if (flags.GetBackground() != null)
                        {
                            return flags.GetBackground();
                        }
                        if (flags.IsLocked())
                        {
                            leading = 0;
                        }
                    }
                }
            }
        }
        // Buffer values from first are written after the leading slots, limited both by the range
        // size and by the space left in values.
        FormulaValue2 result = buffer.Transform(first, values, leading, Math.Min(last - first + 1, values.Length - leading), context, flags);
        if (result.IsError())
        {
            return result;
        }
        // Example: length 6, offset 0, first 2, last 3 with a numeric fill and the hidden flag.
        // Slots 0..1 are filled, Transform reports 2, leading becomes 4, trailing is 6 - 1 - 3 + 0
        // = 2, slots 4..5 are filled, and 6 is returned.
        if (fillValue != null && last - offset < length - 1)
        {
            leading += ((NumberValue)result).IntValue();
            int trailing = length - 1 - last + offset;
            if (flags.IsHidden())
            {
                ArrayUtil.FillDoubles(values, leading, leading + trailing, fillValue.DoubleValue());
            }
            return new NumberValue(leading + trailing);
        }
        if (leading > 0)
        {
            return new NumberValue(leading + ((NumberValue)result).IntValue());
        }
        return result;
    }

    /// <summary>
    /// Horizontal views fill values[0] directly. Vertical views fill a temporary row of at most
    /// values.Length entries and then copy it into column 0 of each row. Returns null on success.
    /// </summary>
    public override ErrorValue FillJagged(double[][] values, EvalContext3 context, GraphicStyleFlags flags)
    {
        double[] row = (((layoutFlags & 0x400) != 0) ? new double[Math.Min(values.Length, length)] : values[0]);
        FormulaValue2 result;
        // The locked flag is cleared only for the inner FillDense call and then set again on
        // flags.
        if (flags.IsLocked())
        {
            flags.SetLocked(false);
            result = FillDense(row, context, flags);
            flags.SetLocked(true);
        }
        else
        {
            result = FillDense(row, context, flags);
        }
        if (result.IsError())
        {
            return (ErrorValue)result;
        }
        if ((layoutFlags & 0x400) != 0)
        {
            for (int i = 0; i < row.Length; i++)
            {
                values[i][0] = row[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the view index of the first element that evaluates to an error, or -1 if there is
    /// none; single-element and empty views report index 0.
    /// </summary>
    public override int NextIndex(EvalContext3 context, bool forward)
    {
        if (length < 2)
        {
            if (current.Evaluate(context).IsError())
            {
                return 0;
            }
            return -1;
        }
        if ((layoutFlags & 0x1000) != 0)
        {
            if (defaultValue.Evaluate(context).IsError())
            {
                return 0;
            }
            return -1;
        }
        bool trailingAllowed = true;
        // Leading filler comes before every buffer element, so an error fill value is reported at
        // 0. Once the fill value has been checked here, the trailing check below is skipped.
        if (first > offset)
        {
            if (defaultValue.Evaluate(context).IsError())
            {
                return 0;
            }
            trailingAllowed = false;
        }
        // Array buffers are checked item by item in first..last. A scalar buffer is checked once
        // through item 0 and reported at first.
        if (buffer.Table() == ValueKind.Array)
        {
            for (int i = first; i <= last; i++)
            {
                if (buffer.ItemAt(i).Evaluate(context).IsError())
                {
                    return i - offset;
                }
            }
        }
        else if (buffer.Table() == ValueKind.Scalar && buffer.ItemAt(0).Evaluate(context).IsError())
        {
            return first - offset;
        }
        // Trailing filler starts right after last, so an error fill value is reported at last -
        // offset + 1.
        if (trailingAllowed && last - offset + 1 < length && defaultValue.Evaluate(context).IsError())
        {
            return last - offset + 1;
        }
        return -1;
    }

    /// <summary>
    /// Sets 0x200 first, then raises first past leading filler and lowers last past trailing
    /// filler, loading current at first. If everything is filler, the view is marked empty.
    /// </summary>
    private void FindBounds()
    {
        layoutFlags |= 512;
        do
        {
            if (!buffer.TrySet(first, defaultValue))
            {
                if (first < last)
                {
                    do
                    {
                        if (!buffer.TrySet(last, defaultValue))
                        {
                            return;
                        }
                        last--;
                    }
                    while (first != last);
                }
                current = buffer.ItemAt(first);
                return;
            }
            first++;
        }
        while (first <= last);
        MarkEmpty();
    }

    /// <summary>
    /// 4608 sets both 0x1000 (empty) and 0x200 (bounds known), so later calls do not rescan.
    /// </summary>
    private void MarkEmpty()
    {
        layoutFlags |= 4608;
        first = -1;
        last = -1;
    }

    /// <summary>
    /// Sets the starting position and bounds for the current offset and length; used by
    /// constructors and by Prepare after the window moves.
    /// </summary>
    private void Initialize()
    {
        // The window lies wholly outside the buffer. Example: Rank 5, offset -3, length 3 covers
        // -3..-1, and -3 <= -3, so it is empty.
        if (offset >= buffer.Rank() || offset <= -length)
        {
            MarkEmpty();
            return;
        }
        // These cases overlap the buffer at exactly one position: a short view, a window starting
        // at the last buffer index, or one ending at index 0.
        if (length < 2 || offset == buffer.Rank() - 1)
        {
            position = offset;
        }
        else if (offset + length == 1)
        {
            position = 0;
        }
        else
        {
            position = offset - 1;
        }
        // In the general case 0x1200 is cleared and first..last is the clipped window, left
        // unscanned until needed. Example: Rank 10, offset -2, length 5 give first 0 and last 2.
        if (position < offset)
        {
            layoutFlags &= -4609;
            first = Math.Max(0, offset);
            last = Math.Min(buffer.Rank(), offset + length) - 1;
        }
        else if (!buffer.TrySet(position, defaultValue))
        {
            layoutFlags &= -4097;
            layoutFlags |= 512;
            current = buffer.ItemAt(position);
            first = position;
            last = position;
        }
        else
        {
            current = defaultValue;
            MarkEmpty();
        }
    }
}




/// <summary>
/// Has no members.
/// </summary>
internal sealed class EmptyMarker5
{
}




/// <summary>
/// Passes the bytes through ArrayCopier.Copy both when storing and when returning them.
/// </summary>
internal sealed class ByteArrayWrapper : SerialBase
{
    private readonly byte[] bytes;

    public ByteArrayWrapper(FieldInfoHolder info, byte[] data)
        : base(false, info)
    {
        bytes = ArrayCopier.Copy(data);
    }

    public byte[] GetBytes()
    {
        return ArrayCopier.Copy(bytes);
    }
}




/// <summary>
/// Reads tokens until one of kind 0. Each kind 11 token parses a PayloadMessage2 into Block, so a
/// later one replaces an earlier one; other kinds are skipped by their payload.
/// </summary>
internal sealed class BlockParser
{
    internal PayloadMessage2 Block;

    internal void ReadFrom(RecordReader4 reader)
    {
        reader.ReadStart();
        while (true)
        {
            ParseToken token = reader.ReadToken();
            switch (token.Kind)
            {
            // This break only leaves the switch; the break after it ends the loop.
            case 0:
                break;
            case 11:
                Block = new PayloadMessage2();
                Block.ReadFrom(reader);
                continue;
            default:
                reader.Skip(token.Payload);
                continue;
            }
            break;
        }
    }
}




/// <summary>
/// Caches merged table-region styles per table, style index and region, and applies them to a
/// cell's format state.
/// </summary>
internal sealed class StyleApplier : StyleCacheBase
{
    [FieldFlag]
    private Aspose.Cells.Tables.ListObjectCollection tables;

    private Hashtable cache;

    public StyleApplier(Aspose.Cells.Tables.ListObjectCollection tables)
    {
        this.tables = tables;
        cache = new Hashtable();
    }

    /// <summary>
    /// When the state needs a table style, the state's style is merged with the region style,
    /// cached, and copied into the state. Otherwise only changes selected by flag are merged into
    /// the state's own style.
    /// </summary>
    public void Apply(int tableIndex, int region, CellFormatState3 state, Aspose.Cells.StyleModifyFlag flag)
    {
        if (state.NeedsTableStyle)
        {
            // Packs the three values into one long key: table 1, style 2, region 3 give
            // 0x0001000002000003. Region and style index stay apart while each fits in 24 bits.
            long key = ((long)tableIndex << 48) | ((long)state.StyleIndex << 24) | region;
            object obj = cache[key];
            Aspose.Cells.Style style;
            if (obj != null)
            {
                style = (Aspose.Cells.Style)obj;
            }
            else
            {
                Aspose.Cells.Style regionStyle = tables[tableIndex].GetRegionStyle(region);
                style = new Aspose.Cells.Style(state.Style.GetOwner());
                style.CopyFrom(state.Style, null);
                // Changes are recorded only when a merged style is built, so a cache hit leaves
                // state.Changes as it was.
                state.Changes = StyleMerger.CopyAllStyleChanges(style, regionStyle, regionStyle.GetOwner().GetDefaultStyle());
                cache.Add(key, style);
            }
            state.NeedsTableStyle = false;
            // The state gets its own copy, so later edits to state.Style do not alter the cached
            // entry.
            state.Style = new Aspose.Cells.Style(state.Style.GetOwner());
            state.Style.CopyFrom(style, null);
        }
        else
        {
            tables[tableIndex].GetRegionStyle(region);
            // Merges into state.Style directly; nothing is cached on this path.
            state.Changes = StyleMerger.CopyStyleChangesByFlags(state.Style, tables[tableIndex].GetRegionStyle(region), state.Style.GetOwner().GetDefaultStyle(), flag);
        }
    }
}




internal static class SecretValueDeriver
{
    /// <summary>
    /// Builds an EncryptionInfo from the algorithm identifier, the number looked up for its name,
    /// and a value generated from bits and seed. It feeds this to stream and reads bitLength / 8
    /// output bytes; for 256 that is 32 bytes. BigInteger(1, bytes) reads them as a non-negative
    /// big-endian magnitude.
    /// </summary>
    internal static BigInteger DeriveKey(string algorithm, StreamBase stream, int bits, BigInteger seed)
    {
        int bitLength = PivotSourceCodes.GetCodeIdFromName(algorithm);
        EncryptionInfo info = new EncryptionInfo(new ObjectIdentifier(algorithm), bitLength, BigIntegerGenerator.Generate(bits, seed));
        stream.SetInput(info);
        byte[] output = new byte[bitLength / 8];
        stream.Transform(output, 0, output.Length);
        return new BigInteger(1, output);
    }
}




/// <summary>
/// Lays out a cell's rich-text runs as a vertical stack of boxes.
/// </summary>
internal abstract class JustifiedTextLayout : FontHeightCalculator
{
    protected JustifiedTextLayout(bool c, bool[] e, float g, float i, WorksheetCellModel o, float v, double[] x)
        : base(c, e, g, i, o, v, x)
    {
    }

    [BoolFlag(true)]
    internal override void LayoutLines()
    {
        ArrayList runs = cellModel.Items();
        Aspose.Cells.Font font = cellModel.CellStyle().Font;
        float offset = 0f;
        if (cellModel.CellStyle().IsTextWrapped || cellModel.CellStyle().VerticalAlignment == Aspose.Cells.TextAlignmentType.Justify || cellModel.CellStyle().HorizontalAlignment == Aspose.Cells.TextAlignmentType.Justify)
        {
            // count is the number of leading runs that fit on this line.
            if (FindLineEnd(font, indent, runs, wrapText, lineBreaks, maxWidth, out var count))
            {
                for (int i = 0; i < count; i++)
                {
                    RichTextRun run = (RichTextRun)runs[0];
                    if (run.Text != null && run.Text.Length > 0)
                    {
                        AddRun(run, ref offset);
                    }
                    runs.RemoveAt(0);
                }
                // An empty run right after the line, such as a line break run with no text, is
                // dropped so the next line does not start with it.
                if (runs.Count > 0)
                {
                    RichTextRun next = (RichTextRun)runs[0];
                    if (next.Text == null || next.Text.Length == 0)
                    {
                        runs.RemoveAt(0);
                    }
                }
            }
            else
            {
                for (int j = 0; j < runs.Count; j++)
                {
                    RichTextRun run = (RichTextRun)runs[j];
                    // Empty runs are kept when the model is locked.
                    if ((run.Text != null && run.Text.Length > 0) || cellModel.isLocked)
                    {
                        if (run.Font == null)
                        {
                            run.Font = font;
                        }
                        AddRun(run, ref offset);
                    }
                }
                runs.RemoveRange(0, runs.Count);
            }
        }
        else
        {
            for (int k = 0; k < runs.Count; k++)
            {
                RichTextRun run = (RichTextRun)runs[k];
                if ((run.Text != null && run.Text.Length > 0) || cellModel.isLocked)
                {
                    if (run.Font == null)
                    {
                        run.Font = font;
                    }
                    // The same string is stripped from run text here as in FindLineEnd, so it is
                    // removed on both paths.
                    run.Text = run.Text?.Replace(StringTable.Get(-301351992), string.Empty);
                    AddRun(run, ref offset);
                }
            }
            runs.RemoveRange(0, runs.Count);
        }
        totalHeight = offset;
        endsWithBreak = lineBreaks[0];
    }

    /// <summary>
    /// Finds where the first line ends. Returns true on a line break run or on width overflow, with
    /// count as the number of runs for the line; returns false when all runs fit.
    /// </summary>
    private bool FindLineEnd(Aspose.Cells.Font defaultFont, float start, ArrayList runs, bool wrap, bool[] lineBreak, float limit, out int count)
    {
        Aspose.Cells.Font lastFont = null;
        FontMetrics metrics = null;
        count = -1;
        float charWidth = 0f;
        float width = 0f;
        int spaceStart = -1;
        for (int j = 0; j < runs.Count; j++)
        {
            RichTextRun run = (RichTextRun)runs[j];
            lineBreak[0] = false;
            count++;
            if (run.Font == null)
            {
                run.Font = defaultFont;
            }
            // Metrics and per-character width are looked up again only when the font object
            // changes; every character of a run counts as the same width.
            if (metrics == null || lastFont == null || !ReferenceEquals(run.Font, lastFont))
            {
                metrics = FontCatalog.GetInstance().GetMetrics(run.Font.Name, run.Font.GetStyleFlags(), false);
                charWidth = Measure(metrics, run) * (float)scales[1];
                lastFont = run.Font;
            }
            if (run.Kind == RunKind.LineBreak)
            {
                lineBreak[0] = true;
                // Runs from the start of a trailing stretch of spaces up to the break are removed.
                // Example: runs "a", " ", break gives count 2 and spaceStart 1, so " " is removed
                // and count becomes 1.
                if (spaceStart > -1)
                {
                    runs.RemoveRange(spaceStart, count - spaceStart);
                    count = spaceStart;
                }
                return true;
            }
            run.Text = run.Text.Replace(StringTable.Get(-301351992), string.Empty);
            foreach (CharInfo item in CharUtility.GetInstance().Enumerate(run.Text))
            {
                if (item.Code == 32)
                {
                    if (spaceStart == -1)
                    {
                        spaceStart = count;
                    }
                }
                else
                {
                    spaceStart = -1;
                }
                // The small tolerance keeps a line that fits exactly from counting as an overflow
                // through rounding.
                if (width + charWidth - 0.0001f > limit)
                {
                    // A line always takes at least the first run, even if that run alone is too
                    // wide.
                    if (count == 0)
                    {
                        count++;
                    }
                    return true;
                }
                width += charWidth;
            }
        }
        return false;
    }

    /// <summary>
    /// Measures one run, adds its height to the running offset and adds its box. maxLineWidth
    /// tracks the larger of width and height over all runs.
    /// </summary>
    private void AddRun(RichTextRun run, ref float offset)
    {
        float width = 0f;
        FontMetrics metrics = FontCatalog.GetInstance().GetMetrics(run.Font.Name, run.Font.GetStyleFlags(), false);
        float size = Measure(run.Font.DoubleSize, zoom);
        float ascent = Measure(metrics, size, run);
        // Converts the font's line measure from device units to points (72 per inch at the current
        // DPI), then applies the vertical scale.
        float height = Measure(metrics, run) * 72f / FontHeightCalculator.GetDpi() * (float)scales[1];
        float extent;
        if (run.Font.IsSuperscript || run.Font.IsSubscript)
        {
            // Superscript and subscript text is measured at the reduced script size.
            width = Measure(metrics, run.Text, size * FontScale.ScriptRatio);
        }
        else
        {
            width = Measure(metrics, run.Text, size);
        }
        extent = Math.Max(width, height);
        if (extent > maxLineWidth)
        {
            maxLineWidth = extent;
        }
        offset += height;
        // Each box receives the offset after its own height has been added.
        boxes.Add(new SpacedBox(run, 0f, offset, width, height, ascent));
    }
}




/// <summary>
/// Computes digests with block parameters created from the key's settings.
/// </summary>
internal sealed class BlockCipherWrapper : IDigestProvider
{
    private BlockParams blockParams;

    private ConfiguredBase key;

    public BlockCipherWrapper(KeyBlob2 blob)
    {
        key = blob;
        Initialize(key.GetSettings());
    }

    private void Initialize(KeyParameters3 parameters)
    {
        blockParams = parameters.CreateParams();
        KeyBlob2 blob = (KeyBlob2)key;
        // A payload shorter than the parameter size is replaced by an extended one; the settings
        // stay the same.
        if (blob.payload.Length < blockParams.Size())
        {
            key = new KeyBlob2(blob.GetSettings(), blockParams.ExtendKey(blob.payload));
        }
    }

    public byte[] Digest(byte[] input)
    {
        return ComputeDigest(input, blockParams.OutputBits());
    }

    private byte[] ComputeDigest(byte[] input, int bits)
    {
        // Output length is bits / 8 bytes, so 256 output bits give 32 bytes.
        byte[] output = new byte[bits / 8];
        blockParams.Compute(output, input, ((KeyBlob2)key).payload);
        return output;
    }

    public int Size()
    {
        return blockParams.OutputLength();
    }
}




internal sealed class NamedStringPair : ReaderBase
{
    internal string Primary;

    internal string Secondary;

    internal NamedStringPair(string primary, string secondary)
    {
        Primary = primary;
        Secondary = secondary;
    }

    internal override EntryKind CreateReader()
    {
        // Returns the default EntryKind value.
        return default(EntryKind);
    }
}




/// <summary>
/// Writes a worksheet's conditional formats as nested elements: one per collection with its areas,
/// and one per condition with formulas and a style attribute.
/// </summary>
internal sealed class ConditionalFormatWriter2
{
    [FieldFlag]
    private XmlStreamWriter writer;

    [FieldFlag]
    private Aspose.Cells.Worksheet worksheet;

    [FieldFlag]
    private Aspose.Cells.Workbook workbook;

    /// <summary>
    /// Created on first use in WriteCondition and then reused for every formula of this writer.
    /// </summary>
    [FieldFlag]
    internal FormatOptions Context;

    internal ConditionalFormatWriter2(XmlStreamWriter writer, Aspose.Cells.Worksheet worksheet, Aspose.Cells.Workbook workbook)
    {
        this.writer = writer;
        this.worksheet = worksheet;
        this.workbook = workbook;
    }

    internal void WriteConditions()
    {
        if (!worksheet.HasConditionalFormats())
        {
            return;
        }
        XmlStreamWriter xmlWriter = writer;
        for (int index = 0; index < worksheet.ConditionalFormatItems.Count; index++)
        {
            Aspose.Cells.FormatConditionCollection formatConditionCollection = worksheet.ConditionalFormatItems[index];
            // The element is written and closed even for an empty collection; its content is
            // written only when conditions exist.
            xmlWriter.WriteSimpleElement(StringTable.Get(-300961555));
            // The element is written and closed even for an empty collection, and its content
            // only when conditions exist.
            if (formatConditionCollection.Count != 0)
            {
                // Areas are formatted from index 0 through all areas into one text value.
                string value = EnumNames.FormatAreas((CellAreaList)formatConditionCollection.Areas, 0, formatConditionCollection.Areas.GetCount());
                xmlWriter.WriteElement(StringTable.Get(-300961585), value);
                for (int i = 0; i < formatConditionCollection.Count; i++)
                {
                    Aspose.Cells.FormatCondition formatCondition = formatConditionCollection[i];
                    WriteCondition(xmlWriter, formatCondition);
                }
            }
            xmlWriter.WriteFullEndElement();
        }
    }

    /// <summary>
    /// Writes one condition. The operator appears only for cell-value conditions that have one, the
    /// first formula always, the second only for Between and NotBetween, and last the style element
    /// with its text as an escaped attribute.
    /// </summary>
    internal void WriteCondition(XmlStreamWriter output, Aspose.Cells.FormatCondition condition)
    {
        output.WriteSimpleElement(StringTable.Get(-300961735));
        if (condition.Type == Aspose.Cells.FormatConditionType.CellValue && condition.OperatorKind != Aspose.Cells.OperatorType.None)
        {
            string value = EnumNames.FormatOperator(condition.OperatorKind);
            output.WriteElement(StringTable.Get(-300961745), value);
        }
        output.WriteSimpleElement(StringTable.Get(-300961763));
        if (Context == null)
        {
            Context = new FormatOptions(workbook, CellFlags2.Xml, false, Aspose.Cells.FileFormatType.SpreadsheetML);
            Context.SetWorksheet(worksheet);
        }
        string s = condition.GetFormulaText(condition.GetFormula1Data(), Context);
        output.WriteText(EnumStringConverter.EscapeText(s));
        output.WriteFullEndElement();
        if (condition.OperatorKind == Aspose.Cells.OperatorType.Between || condition.OperatorKind == Aspose.Cells.OperatorType.NotBetween)
        {
            output.WriteSimpleElement(StringTable.Get(-300961778));
            s = condition.GetFormulaText(condition.GetFormula2Data(), Context);
            output.WriteText(EnumStringConverter.EscapeText(s));
            output.WriteFullEndElement();
        }
        string styleText = BuildStyleText(condition);
        output.WriteSimpleElement(StringTable.Get(-300961665));
        output.WriteEscapedAttribute(StringTable.Get(-301351426), styleText);
        output.WriteFullEndElement();
        // The first end closes the style element and the second closes the condition element.
        output.WriteFullEndElement();
    }

    /// <summary>
    /// Joins the font, border and fill parts; if the result ends with the separator string that
    /// follows values in those parts, its last character is removed.
    /// </summary>
    internal string BuildStyleText(Aspose.Cells.FormatCondition condition)
    {
        Aspose.Cells.Style style = condition.Style;
        string text = BuildFontText(style);
        string text2 = BuildBorderText(style);
        string text3 = BuildFillText(style);
        string text4 = text + text2 + text3;
        if (text4.EndsWith(StringTable.Get(-301351693)))
        {
            text4 = text4.Substring(0, text4.Length - 1);
        }
        return text4;
    }

    /// <summary>
    /// Emits only modified font properties, except italic, which is emitted whenever the font is
    /// italic. An auto color uses its own fixed text instead of a color value.
    /// </summary>
    internal string BuildFontText(Aspose.Cells.Style style)
    {
        if (!style.IsModified(Aspose.Cells.StyleModifyFlag.Font))
        {
            return string.Empty;
        }
        Aspose.Cells.Font font = style.Font;
        StringBuilder stringBuilder = new StringBuilder(100);
        if (style.IsModified(Aspose.Cells.StyleModifyFlag.FontColor))
        {
            if (font.IsAutoColor())
            {
                stringBuilder.Append(StringTable.Get(-301267245));
            }
            else
            {
                stringBuilder.Append(StringTable.Get(-301259797) + EnumStringConverter.FormatColor(font.Color) + StringTable.Get(-301351693));
            }
        }
        if (font.IsItalic)
        {
            stringBuilder.Append(StringTable.Get(-301259803));
        }
        if (style.IsModified(Aspose.Cells.StyleModifyFlag.FontWeight))
        {
            if (font.IsBold)
            {
                stringBuilder.Append(StringTable.Get(-301267397));
            }
            else
            {
                stringBuilder.Append(StringTable.Get(-301267412));
            }
        }
        if (style.IsModified(Aspose.Cells.StyleModifyFlag.FontUnderline))
        {
            string value = EnumNames.FormatUnderline(font.Underline);
            stringBuilder.Append(StringTable.Get(-300961688) + value + StringTable.Get(-301351693));
        }
        if (style.IsModified(Aspose.Cells.StyleModifyFlag.FontStrike))
        {
            if (font.IsStrikeout)
            {
                stringBuilder.Append(StringTable.Get(-301267374));
            }
            else
            {
                stringBuilder.Append(StringTable.Get(-301267022));
            }
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// With borders, emits all four sides in the order top, right, bottom, left; with none, one
    /// fixed text.
    /// </summary>
    internal string BuildBorderText(Aspose.Cells.Style style)
    {
        if (!style.IsModified(Aspose.Cells.StyleModifyFlag.Borders))
        {
            return string.Empty;
        }
        StringBuilder stringBuilder = new StringBuilder(100);
        if (style.HasBorders)
        {
            stringBuilder.Append(StringTable.Get(-301260230) + EnumNames.FormatBorder(style, Aspose.Cells.BorderType.TopBorder) + StringTable.Get(-301351693));
            stringBuilder.Append(StringTable.Get(-301260248) + EnumNames.FormatBorder(style, Aspose.Cells.BorderType.RightBorder) + StringTable.Get(-301351693));
            stringBuilder.Append(StringTable.Get(-301260260) + EnumNames.FormatBorder(style, Aspose.Cells.BorderType.BottomBorder) + StringTable.Get(-301351693));
            stringBuilder.Append(StringTable.Get(-301260281) + EnumNames.FormatBorder(style, Aspose.Cells.BorderType.LeftBorder) + StringTable.Get(-301351693));
        }
        else
        {
            stringBuilder.Append(StringTable.Get(-301257646));
        }
        return stringBuilder.ToString();
    }

    internal string BuildFillText(Aspose.Cells.Style style)
    {
        // Any change to pattern, background or foreground writes the whole fill.
        if (style.IsModified(Aspose.Cells.StyleModifyFlag.Pattern) || style.IsModified(Aspose.Cells.StyleModifyFlag.BackgroundColor) || style.IsModified(Aspose.Cells.StyleModifyFlag.ForegroundColor))
        {
            return EnumNames.FormatFill(style);
        }
        return string.Empty;
    }
}
