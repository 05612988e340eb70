/*
 * Provides an abstract two-dimensional cursor over formula values: subclasses supply element
 * access, shape and iteration, and this base class builds indices, shape tests, sub-views and bulk
 * numeric extraction on top of them. One int, layoutFlags, holds an order value in its low five
 * bits and a layout value in bits 32 and 64, and every derived view is built from these flags or
 * from an explicitly passed layout and order. Slicing picks its result by shape: an ArrayReference
 * for one cell, a Window over Row or Column for one line, and nested wrapper views for larger
 * blocks. FillFromRow, FillDense and FillJagged step through the cursor with MoveNext, resolve
 * each value to a number and write it into arrays the caller supplies, and NextIndex scans for the
 * next position whose value satisfies nqn.
 */
using System;
using Aspose.Cells;

/// <summary>
/// Abstract cursor and view over a rectangular array of FormulaValue2 cells. Derived code must
/// supply shape (Rows, Columns, First/Last Row/Column), random access (GetElement) and forward
/// iteration (Reset, MoveNext, CurrentElement, CurrentRow, CurrentColumn). Everything else here is
/// computed from those, so their results must agree with one another.
/// </summary>
internal abstract class ArrayView : Cursor2, ArrayRangeView2, ArgumentBase
{
#pragma warning disable CS0169
    /// <summary>
    /// Bits 0-4 (mask 31) hold the ValueKind4 order and bits 32 and 64 hold the ValueKind6 layout,
    /// so mask 127 covers both. Nested views also read bit 128, which tells their copy constructors
    /// to copy cursor position, and set bit 256 for a transposed range.
    /// </summary>
    protected int layoutFlags;

    [System.Runtime.CompilerServices.SpecialName]
    public abstract bool IsReversed();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract void IsReversed(bool value);

    [System.Runtime.CompilerServices.SpecialName]
    public abstract int Rows();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract int Columns();

    public abstract FormulaValue2 GetElement(int rw, int col);

    public abstract void Reset();

    public abstract bool MoveNext();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract FormulaValue2 CurrentElement();

    public abstract bool HasElement(int cardinality, int fromOne);

    public abstract bool HasIndex(int fromZero);

    [System.Runtime.CompilerServices.SpecialName]
    public abstract int CurrentRow();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract int CurrentColumn();

    public abstract Cursor2 Row(int idx);

    public abstract Cursor2 Column(int idx);

    public abstract Cursor2 Transpose();

    public abstract Cursor2 Diagonal(EvalContext3 context);

    [System.Runtime.CompilerServices.SpecialName]
    public abstract bool HasCurrent();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract int FirstRow();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract int LastRow();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract int FirstColumn();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract int LastColumn();

    /// <summary>
    /// Assumes the two enum values use disjoint bits, so OR-ing them stores both without collision.
    /// </summary>
    protected ArrayView(ValueKind6 orientation, ValueKind4 subFormat)
    {
        layoutFlags = (int)orientation | (int)subFormat;
    }

    /// <summary>
    /// Takes a ready-made flag word as it stands, including any bits above 127, such as the 128 and
    /// 256 bits used by the nested views.
    /// </summary>
    protected ArrayView(int strip)
    {
        layoutFlags = strip;
    }

    /// <summary>
    /// Sets or clears only the bits in mask and leaves all other bits unchanged.
    /// </summary>
    protected void SetFlag(int mask, bool value)
    {
        if (value)
        {
            layoutFlags |= mask;
        }
        else
        {
            layoutFlags &= ~mask;
        }
    }

    /// <summary>
    /// Clears only the low seven bits before OR-ing in the new pair, so bits 128 and above survive
    /// a layout change.
    /// </summary>
    internal void SetLayout(ValueKind6 orientation, ValueKind4 subFormat)
    {
        layoutFlags &= ~127;
        layoutFlags |= (int)orientation | (int)subFormat;
    }

    /// <summary>
    /// Static form of SetLayout: keeps the high bits of strip and replaces its low seven bits. For
    /// example, strip 256 with the low bits replaced by 1|32 gives 289.
    /// </summary>
    internal static int ComputeLayoutFlags(int strip, ValueKind6 orientation, ValueKind4 subFormat)
    {
        strip &= ~127;
        return strip | (int)orientation | (int)subFormat;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ValueKind4 Order()
    {
        // Masks out the layout bits (32, 64) and any higher bits, leaving only the five order
        // bits.
        return (ValueKind4)(layoutFlags & 31);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetOrder(ValueKind4 value)
    {
        // Clears the old order before OR-ing, otherwise the old and new values would merge
        // bitwise.
        layoutFlags &= ~31;
        layoutFlags |= (int)value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ValueKind6 Layout()
    {
        // Keeps only bits 32 and 64; the order bits and anything above 64 are dropped.
        return (ValueKind6)(layoutFlags & (64 | 32));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetLayoutKind(ValueKind6 value)
    {
        layoutFlags &= ~(64 | 32);
        layoutFlags |= (int)value;
    }

    public bool HasLayout(ValueKind6 orientation, ValueKind4 subFormat)
    {
        // Compares order and layout together against the requested pair, ignoring bits 128 and up,
        // such as the transposed bit.
        return (layoutFlags & 127) == ((int)orientation | (int)subFormat);
    }

    /// <summary>
    /// Checks reference identity first and only then asks position whether it is null-compatible
    /// with area, so an identical instance matches without that call. position must not be null.
    /// </summary>
    protected static bool SameElement(FormulaValue2 area, FormulaValue2 position)
    {
        if (ReferenceEquals(position, area))
        {
            return true;
        }

        return position.IsNullCompatible(area);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual bool IsScalar()
    {
        // Holds only for a 1x1 view. A 0x0 view fails this test.
        return Rows() == 1 && Columns() == 1;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual bool IsColumnVector()
    {
        // Tests only the row count: true when the view has a single row, whatever its column
        // count.
        return Rows() == 1;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual bool IsRowVector()
    {
        // Tests only the column count: true when the view has a single column.
        return Columns() == 1;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual int Count()
    {
        // Total number of logical cells, including cells the cursor never visits.
        return Rows() * Columns();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual int LinearIndex()
    {
        // Row-major position of the cursor. With 3 columns, row 2 and column 1 give 2*3+1 = 7.
        return CurrentRow() * Columns() + CurrentColumn();
    }

    public virtual bool ContainsElement(FormulaValue2 area)
    {
        // Base rule: an element counts as present only when it is null.
        return area.IsNull();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual FormulaValue2 ZeroElement()
    {
        // Value assumed for cells the cursor does not visit. FillDense, FillJagged and NextIndex
        // use it to fill or test gaps.
        return NullTypeMarker.NullRef;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual FormulaValue2 OneElement()
    {
        return NullTypeMarker.NullRef;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual int FirstIndex()
    {
        // A negative FirstRow marks a view with no first cell, and -1 is passed on in that case.
        // Otherwise the result is the row-major index of the first cell.
        if (FirstRow() >= 0)
        {
            return FirstRow() * Columns() + FirstColumn();
        }
        return -1;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual int LastIndex()
    {
        // Same rule as FirstIndex, but for the last cell. A negative LastRow gives -1.
        if (LastRow() >= 0)
        {
            return LastRow() * Columns() + LastColumn();
        }
        return -1;
    }

    public virtual FormulaValue2 ElementAt(int idx)
    {
        // Turns a row-major index back into row and column. With 3 columns, index 7 gives row 7/3
        // = 2 and column 7%3 = 1.
        return GetElement(idx / Columns(), idx % Columns());
    }

    /// <summary>
    /// bounds needs room for four ints: first row, first column, last row, last column. When the
    /// first row is negative, only bounds[0] is written and false is returned.
    /// </summary>
    public virtual bool TryGetBounds(EvalContext3 ws, int[] bounds)
    {
        bounds[0] = FirstRow();
        if (bounds[0] < 0)
        {
            return false;
        }
        bounds[1] = FirstColumn();
        bounds[2] = LastRow();
        bounds[3] = LastColumn();
        return true;
    }

    /// <summary>
    /// bounds needs two slots for the first and last row-major index. It returns false, with only
    /// bounds[0] written, when there is no first cell.
    /// </summary>
    public virtual bool TryGetIndices(EvalContext3 ws, int[] bounds)
    {
        bounds[0] = FirstIndex();
        if (bounds[0] < 0)
        {
            return false;
        }
        bounds[1] = LastIndex();
        return true;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual bool IsSparse()
    {
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual bool IsDense()
    {
        return false;
    }

    public virtual void Prepare(EvalContext3 context)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual bool IsValid()
    {
        return true;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetSorted(bool value)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual bool IsEmpty()
    {
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual bool IsContiguous()
    {
        return false;
    }

    public virtual Cursor2 Slice(EvalContext3 context)
    {
        // The base view is its own slice. SliceView calls this method, so overriding Slice changes
        // both.
        return this;
    }

    public virtual ArrayRangeView2 SliceView(EvalContext3 context)
    {
        return Slice(context);
    }

    public virtual void Assign(EvalContext3 context, Cursor2 dst)
    {
    }

    /// <summary>
    /// A 1x1 view is returned unchanged. A single row or a single column is wrapped in
    /// ContiguousView, and any other shape in PlainView, all keeping the current flags.
    /// </summary>
    public virtual Cursor2 AsRowMajor()
    {
        if (IsColumnVector())
        {
            if (IsRowVector())
            {
                return this;
            }
            else
            {
                return new ContiguousView(this, layoutFlags);
            }
        }
        else
        {
            if (IsRowVector())
            {
                return new ContiguousView(this, layoutFlags);
            }
            else
            {
                return new PlainView(this, layoutFlags);
            }
        }
    }

    /// <summary>
    /// Mirrors AsRowMajor: a 1x1 view is returned unchanged, a single row or column gets a
    /// StridedView, and a full matrix gets a ReversedView.
    /// </summary>
    public virtual Cursor2 AsColumnMajor()
    {
        if (IsColumnVector())
        {
            if (IsRowVector())
            {
                return this;
            }
            else
            {
                return new StridedView(this, layoutFlags);
            }
        }
        else
        {
            if (IsRowVector())
            {
                return new StridedView(this, layoutFlags);
            }
            else
            {
                return new ReversedView(this, layoutFlags);
            }
        }
    }

    public virtual Cursor2 Select(int[] dims)
    {
        // A single index returns that row directly. For several indices, bqoc decides the
        // transposed argument, and the current layout and order are reused.
        if (dims.Length == 1)
        {
            return Row(dims[0]);
        }
        return SelectWith(dims, ArrayFormulaHelpers.bqoc(dims), Layout(), Order());
    }

    /// <summary>
    /// dims lists row indices. This chooses the cheapest view that can represent them, with the
    /// returned view taking layout lim and order del.
    /// </summary>
    public virtual Cursor2 SelectWith(int[] dims, bool transposed, ValueKind6 lim, ValueKind4 del)
    {
        if (dims.Length == 1)
        {
            // One row index: the whole row, from column 0 across Columns() cells.
            return RowRangeWith(dims[0], 0, Columns(), lim, del);
        }
        // The source has a single column, so picked rows are single cells and go to
        // IndexSubsetEnumerator. The final true marks row selection.
        if (IsRowVector())
        {
            return new IndexSubsetEnumerator(lim, del, this, dims, transposed, true);
        }
        if (transposed)
        {
            return new SequenceCursor(lim, del, this, dims);
        }
        // For ascending, distinct indices, first + count == last + 1 holds exactly when they are
        // consecutive. For example, {2,3,4} gives 2+3 = 4+1, so a plain row block from row 2
        // spanning 3 rows is used.
        if (dims[0] + dims.Length == dims[dims.Length - 1] + 1)
        {
            return SubWith(dims[0], 0, dims.Length, Columns(), lim, del);
        }
        return new BitMaskEnumerator(lim, del, this, dims);
    }

    public virtual Cursor2 SelectColumns(int[] dims)
    {
        if (dims.Length == 1)
        {
            return Column(dims[0]);
        }
        return SelectColumnsWith(dims, ArrayFormulaHelpers.bqoc(dims), Layout(), Order());
    }

    /// <summary>
    /// Column counterpart of SelectWith: dims lists column indices, and each row-based case has a
    /// column-based twin.
    /// </summary>
    public virtual Cursor2 SelectColumnsWith(int[] dims, bool transposed, ValueKind6 lim, ValueKind4 del)
    {
        if (dims.Length == 1)
        {
            return ColumnRangeWith(dims[0], 0, Rows(), lim, del);
        }
        // The source has a single row, so picked columns are single cells. The final false marks
        // column selection.
        if (IsColumnVector())
        {
            return new IndexSubsetEnumerator(lim, del, this, dims, transposed, false);
        }
        if (transposed)
        {
            return new PatternWalker(lim, del, this, dims);
        }
        // The same consecutive-index test as for rows. {1,2} gives 1+2 = 2+1, so a block of all
        // rows over columns 1-2 is used.
        if (dims[0] + dims.Length == dims[dims.Length - 1] + 1)
        {
            return SubWith(0, dims[0], Rows(), dims.Length, lim, del);
        }
        return new RangeCursor3(lim, del, this, dims);
    }

    public virtual Cursor2 Sub(int row, int col, int rows, int cols)
    {
        return SubWith(row, col, rows, cols, Layout(), Order());
    }

    /// <summary>
    /// rw and cl are the top-left cell, and rs and cs are the row and column counts. A 1x1 request
    /// wraps that single element, and a one-row or one-column request turns into a line window.
    /// </summary>
    public virtual Cursor2 SubWith(int rw, int cl, int rs, int cs, ValueKind6 lim, ValueKind4 del)
    {
        if (rs == 1)
        {
            if (cs == 1)
            {
                return new ArrayReference(GetElement(rw, cl), lim, del, IsContiguous());
            }
            else
            {
                return RowRangeWith(rw, cl, cs, lim, del);
            }
        }
        else if (cs == 1)
        {
            // Argument order is column, then starting row, then length, which is what
            // ColumnRangeWith expects.
            return ColumnRangeWith(cl, rw, rs, lim, del);
        }
        else
        {
            // BlockView takes exclusive end bounds. SubWith(1,2,3,4) covers rows 1 to 3 and
            // columns 2 to 5, passed as ends 4 and 6.
            return new BlockView(this, lim, del, rw, cl, rw + rs, cl + cs);
        }
    }

    /// <summary>
    /// from1 is a start index and to1 is a length, not an end. The window covers from1 up to
    /// from1+to1.
    /// </summary>
    public virtual Cursor2 Window(int from1, int to1, bool transposed)
    {
        // A window over every cell in the matching direction is just this view. A transposed
        // window needs a single-column view, a normal window a single-row view.
        if (from1 == 0 && to1 == Count())
        {
            if (transposed)
            {
                if (IsRowVector())
                {
                    return this;
                }
            }
            else if (IsColumnVector())
            {
                return this;
            }
        }
        // Any other window is wrapped. For example, Window(2, 3, false) spans indices 2 to 4.
        return new RangeView(this, Layout(), Order(), transposed, from1, from1 + to1);
    }

    public virtual Cursor2 WindowWith(int from1, int to1, bool transposed, ValueKind6 lim, ValueKind4 del)
    {
        // Like Window, but the view is returned unchanged only if its own layout and order already
        // match lim and del. Otherwise a RangeView carries the requested pair.
        if (from1 == 0 && to1 == Count() && HasLayout(lim, del))
        {
            if (transposed)
            {
                if (IsRowVector())
                {
                    return this;
                }
            }
            else if (IsColumnVector())
            {
                return this;
            }
        }
        return new RangeView(this, lim, del, transposed, from1, from1 + to1);
    }

    /// <summary>
    /// Takes row from2 and then a window of to1 cells starting at column from1.
    /// </summary>
    public virtual Cursor2 RowRange(int from2, int from1, int to1)
    {
        return Row(from2).Window(from1, to1, false);
    }

    public virtual Cursor2 RowRangeWith(int from2, int from1, int to1, ValueKind6 lim, ValueKind4 del)
    {
        return Row(from2).WindowWith(from1, to1, false, lim, del);
    }

    /// <summary>
    /// Takes column from2 and then a transposed window of to1 cells starting at row from1.
    /// </summary>
    public virtual Cursor2 ColumnRange(int from2, int from1, int to1)
    {
        return Column(from2).Window(from1, to1, true);
    }

    public virtual Cursor2 ColumnRangeWith(int from2, int from1, int to1, ValueKind6 lim, ValueKind4 del)
    {
        return Column(from2).WindowWith(from1, to1, true, lim, del);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public CacheKind Kind()
    {
        // Every view reports the same kind, editableCell, whatever its shape or contents.
        return CacheKind.editableCell;
    }

    /// <summary>
    /// Handles one value n that stands for novalueCount cells. It returns a NumberValue count,
    /// NumberValue.aiuh or NumberValue.aiug, an ErrorValue from flags, n itself or the background
    /// value, depending on the flag checks below.
    /// </summary>
    protected FormulaValue2 FillFromRow(double[] dst, FormulaValue2 n, EvalContext3 ws, GraphicStyleFlags flags, int novalueCount)
    {
        // When flags are not hidden, n is never examined: the count is returned, or the shared
        // NumberValue.aiuh when the count is 1.
        if (!flags.IsHidden())
        {
            if (novalueCount != 1)
            {
                return new NumberValue(novalueCount);
            }
            return NumberValue.aiuh;
        }
        // n is passed through nql with the context before the nqn test and number resolution.
        n = n.nql(ws);
        if (n.nqn())
        {
            // For a value that satisfies nqn, a border setting ends the fill: the border's
            // ErrorValue if there is one, otherwise n itself. Without a border, control falls
            // through to the locked check at the end.
            if (flags.HasBorder())
            {
                ErrorValue error = flags.GetBorderColor();
                if (error != null)
                {
                    return error;
                }
                return n;
            }
        }
        else
        {
            NumberValue number = n.ResolveFlags(ws, flags.GetStyle());
            if (number != null)
            {
                // A single slot is written directly and a run uses FillDoubles. Either way the
                // returned count is a new NumberValue, even for a count of 1.
                if (novalueCount == 1)
                {
                    dst[0] = number.aiuj();
                }
                else
                {
                    ArrayUtil.FillDoubles(dst, 0, novalueCount, number.aiuj());
                }
                return new NumberValue(novalueCount);
            }
            if (flags.GetBackground() != null)
            {
                return flags.GetBackground();
            }
        }
        // Reached when nothing was written. Unlocked flags report the count as if filled, and
        // locked flags return NumberValue.aiug.
        if (!flags.IsLocked())
        {
            if (novalueCount != 1)
            {
                return new NumberValue(novalueCount);
            }
            return NumberValue.aiuh;
        }
        return NumberValue.aiug;
    }

    /// <summary>
    /// Writes the view's numbers into dbls in row-major order and returns how many slots are
    /// meaningful as a NumberValue, or ends early with an ErrorValue, the offending value or the
    /// background value. Hidden flags also account for cells the cursor skips, and locked flags
    /// make skipped nqn values shift later values left.
    /// </summary>
    public virtual FormulaValue2 FillDense(double[] dbls, EvalContext3 ws, GraphicStyleFlags flags)
    {
        // Hidden flags make cells the cursor never visits count as ZeroElement, resolved with the
        // same style as visited cells.
        if (flags.IsHidden())
        {
            FormulaValue2 n = ZeroElement().nql(ws);
            NumberValue number = n.ResolveFlags(ws, flags.GetStyle());
            int i = 0;
            // ZeroElement resolves to a number, so every gap can be filled with that number
            // instead of failing.
            if (number != null)
            {
                // The situation, where we take a single value from "n"
                double val = number.aiuj();
                // Under locked flags, each nqn value is dropped and counted in
                // counterShorterOrEqual, and every later write moves left by that count.
                bool countBlanks = flags.IsLocked();

                int counterShorterOrEqual = 0;
                while (MoveNext())
                {
                    int idx = LinearIndex();
                    // idx > i means the cursor jumped past unvisited cells. The call fills from
                    // i-counter to idx-counter with val, then i moves past idx.
                    if (idx > i)
                    {
                        ArrayUtil.FillDoubles(dbls, i - counterShorterOrEqual, idx - counterShorterOrEqual, val);
                        i = idx + 1;
                    }
                    else
                    {
                        i++;
                    }
                    FormulaValue2 value = CurrentElement().nql(ws);
                    if (value.nqn())
                    {
                        if (flags.HasBorder())
                        {
                            ErrorValue error = flags.GetBorderColor();
                            if (error != null)
                            {
                                return error;
                            }
                            return value;
                        }
                        if (countBlanks)
                        {
                            counterShorterOrEqual++;
                        }
                        continue;
                    }
                    NumberValue number2 = value.ResolveFlags(ws, flags.GetStyle());
                    if (number2 != null)
                    {
                        // Subtracting the dropped count keeps the output packed. If ResolveFlags
                        // gives null and no background is set, this slot is not written.
                        dbls[idx - counterShorterOrEqual] = number2.aiuj();
                    }
                    else if (flags.GetBackground() != null)
                    {
                        return flags.GetBackground();
                    }
                    continue;
                }
                // We may need to fill remaining elements
                int i2 = System.Math.Min(Count(), dbls.Length + counterShorterOrEqual);
                // Cells after the last visited one are filled with val. For Count 5 with visits at
                // 1 and 3 and nothing dropped, the loop fills 0, 2 and 4 and the result is 5. i2
                // is capped at dbls.Length plus the dropped count.
                if (i2 > i)
                {
                    i2 -= counterShorterOrEqual;
                    ArrayUtil.FillDoubles(dbls, i - counterShorterOrEqual, i2, val);
                    return new NumberValue(i2);
                }
                i2 -= counterShorterOrEqual;
                return new NumberValue(i2);
            }
            // ZeroElement is not numeric. flag is true when a gap would be an error: a border for
            // an nqn zero, or a set background otherwise. When flag is false, gaps are not tracked
            // and i stays 0.
            bool flag = (n.nqn() ? flags.HasBorder() : flags.GetBackground() != null);
            if (flags.IsLocked())
            {
                int j = 0;
                while (MoveNext())
                {
                    if (flag)
                    {
                        // With flag set, any skipped cell ends the fill, with the border's
                        // ErrorValue or n for an nqn zero, or with the background.
                        if (LinearIndex() > i)
                        {
                            if (n.nqn())
                            {
                                ErrorValue error2 = flags.GetBorderColor();
                                if (error2 != null)
                                {
                                    return error2;
                                }
                                return n;
                            }
                            return flags.GetBackground();
                        }
                        i++;
                    }
                    FormulaValue2 value2 = CurrentElement().nql(ws);
                    if (value2.nqn())
                    {
                        if (flags.HasBorder())
                        {
                            ErrorValue error3 = flags.GetBorderColor();
                            if (error3 != null)
                            {
                                return error3;
                            }
                            return value2;
                        }
                        continue;
                    }
                    NumberValue number3 = value2.ResolveFlags(ws, flags.GetStyle());
                    if (number3 != null)
                    {
                        // Locked output is packed: j counts only written numbers, so nqn values
                        // without a border leave no slot.
                        dbls[j++] = number3.aiuj();
                    }
                    else if (flags.GetBackground() != null)
                    {
                        return flags.GetBackground();
                    }
                }
                // If the cursor stopped before Count() cells and a background is set, the
                // unvisited tail is reported as the background. Otherwise the number of written
                // slots is returned.
                if (flags.GetBackground() != null && Count() > i)
                {
                    return flags.GetBackground();
                }
                return new NumberValue(j);
            }
            while (MoveNext())
            {
                if (flag)
                {
                    if (LinearIndex() > i)
                    {
                        if (n.nqn())
                        {
                            ErrorValue error4 = flags.GetBorderColor();
                            if (error4 != null)
                            {
                                return error4;
                            }
                            return n;
                        }
                        return flags.GetBackground();
                    }
                    i++;
                }
                FormulaValue2 value3 = CurrentElement().nql(ws);
                if (value3.nqn())
                {
                    if (flags.HasBorder())
                    {
                        ErrorValue error5 = flags.GetBorderColor();
                        if (error5 != null)
                        {
                            return error5;
                        }
                        return value3;
                    }
                    continue;
                }
                NumberValue number4 = value3.ResolveFlags(ws, flags.GetStyle());
                if (number4 != null)
                {
                    // Unlocked output keeps each value at its own row-major index, so gaps stay as
                    // whatever dbls already held.
                    dbls[LinearIndex()] = number4.aiuj();
                }
                else if (flags.GetBackground() != null)
                {
                    return flags.GetBackground();
                }
            }
            int i3 = Count();
            if (flags.GetBackground() != null && i3 > i)
            {
                return flags.GetBackground();
            }
            // The count is capped by the array length, so the result never exceeds dbls.Length.
            return new NumberValue(System.Math.Min(i3, dbls.Length));
        }
        // Flags are not hidden, so unvisited cells are ignored. Locked flags still pack values by
        // subtracting the k nqn values dropped so far.
        if (flags.IsLocked())
        {
            int k = 0;
            while (MoveNext())
            {
                FormulaValue2 value4 = CurrentElement().nql(ws);
                if (value4.nqn())
                {
                    if (flags.HasBorder())
                    {
                        ErrorValue error6 = flags.GetBorderColor();
                        if (error6 != null)
                        {
                            return error6;
                        }
                        return value4;
                    }
                    k++;
                    continue;
                }
                NumberValue number5 = value4.ResolveFlags(ws, flags.GetStyle());
                if (number5 != null)
                {
                    // For example, if index 1 holds a value that satisfies nqn and index 2 holds a
                    // number, the number goes to slot 1 and k is 1.
                    dbls[LinearIndex() - k] = number5.aiuj();
                }
                else if (flags.GetBackground() != null)
                {
                    return flags.GetBackground();
                }
            }
            return new NumberValue(System.Math.Min(Count() - k, dbls.Length));
        }
        // Plain case: every number is written at its own row-major index, and nqn values without a
        // border are skipped.
        while (MoveNext())
        {
            FormulaValue2 value5 = CurrentElement().nql(ws);
            if (value5.nqn())
            {
                if (flags.HasBorder())
                {
                    ErrorValue error7 = flags.GetBorderColor();
                    if (error7 != null)
                    {
                        return error7;
                    }
                    return value5;
                }
                continue;
            }
            NumberValue number6 = value5.ResolveFlags(ws, flags.GetStyle());
            if (number6 != null)
            {
                dbls[LinearIndex()] = number6.aiuj();
            }
            else if (flags.GetBackground() != null)
            {
                return flags.GetBackground();
            }
        }
        return new NumberValue(System.Math.Min(Count(), dbls.Length));
    }

    /// <summary>
    /// Two-dimensional form of FillDense: writes each number to dbls[row][column] and returns null
    /// on success, or the ErrorValue, offending value or background that stopped it. Rows are
    /// expected to be at least as long as the first row, since a.Length is reused as the width for
    /// gap rows.
    /// </summary>
    public virtual ErrorValue FillJagged(double[][] dbls, EvalContext3 ws, GraphicStyleFlags flags)
    {
        ConversionMode culture = flags.GetStyle();
        if (flags.IsHidden())
        {
            FormulaValue2 n = ZeroElement().nql(ws);
            NumberValue number = n.ResolveFlags(ws, culture);
            if (number != null)
            {
                double val = number.aiuj();
                int i = 0;
                int num = 0;
                double[] a = dbls[0];
                while (MoveNext())
                {
                    int num2 = CurrentRow();
                    int num3 = CurrentColumn();
                    // Moving to a later row finishes the row being left: its unfilled tail gets
                    // val, then any fully skipped rows are filled across a.Length, and a switches
                    // to the current row.
                    if (num2 > i)
                    {
                        if (num < a.Length)
                        {
                            ArrayUtil.FillDoubles(a, num, a.Length, val);
                        }
                        i++;
                        if (i < num2)
                        {
                            for (; i < num2; i++)
                            {
                                ArrayUtil.FillDoubles(dbls[i], 0, a.Length, val);
                            }
                        }
                        a = dbls[i];
                        num = 0;
                    }
                    // Columns skipped inside the current row are filled with val. num then points
                    // just past the visited column.
                    if (num3 > num)
                    {
                        ArrayUtil.FillDoubles(a, num, num3, val);
                    }
                    num = num3 + 1;
                    FormulaValue2 value = CurrentElement().nql(ws);
                    if (value.nqn())
                    {
                        if (flags.HasBorder())
                        {
                            ErrorValue error = flags.GetBorderColor();
                            if (error != null)
                            {
                                return error;
                            }
                            return (ErrorValue)value;
                        }
                        continue;
                    }
                    NumberValue number2 = value.ResolveFlags(ws, culture);
                    if (number2 != null)
                    {
                        dbls[num2][num3] = number2.aiuj();
                    }
                    else if (flags.GetBackground() != null)
                    {
                        return flags.GetBackground();
                    }
                }
                // After iteration, the rest of the last visited row and all later rows in dbls get
                // val. For a 2x3 view visiting (0,1) and (1,2), this fills every other cell.
                if (num < a.Length)
                {
                    ArrayUtil.FillDoubles(a, num, a.Length, val);
                }
                i++;
                if (i < dbls.Length)
                {
                    for (; i < dbls.Length; i++)
                    {
                        ArrayUtil.FillDoubles(dbls[i], 0, a.Length, val);
                    }
                }
                return null;
            }
            // Without a numeric zero, gaps can only be tolerated when flag is false. In that case
            // control falls through to the plain loop at the end, which leaves gaps unwritten.
            bool flag = (n.nqn() ? flags.HasBorder() : flags.GetBackground() != null);
            bool flag2 = flag;
            if (flag2)
            {
                int num4 = 0;
                int num5 = 0;
                double[] a2 = dbls[0];
                while (MoveNext())
                {
                    int num6 = CurrentRow();
                    int num7 = CurrentColumn();
                    if (num6 > num4)
                    {
                        num4++;
                        // A row change with columns still unfilled in the previous row, or with a
                        // whole row skipped, counts as a gap.
                        if (num5 < a2.Length || num6 > num4)
                        {
                            if (n.nqn())
                            {
                                ErrorValue error2 = flags.GetBorderColor();
                                if (error2 != null)
                                {
                                    return error2;
                                }
                                return (ErrorValue)n;
                            }
                            return flags.GetBackground();
                        }
                        a2 = dbls[num6];
                        num5 = 0;
                    }
                    // A column skipped within a row returns the background directly, without
                    // checking whether the zero satisfies nqn.
                    if (num7 > num5)
                    {
                        return flags.GetBackground();
                    }
                    num5 = num7 + 1;
                    FormulaValue2 value2 = CurrentElement().nql(ws);
                    if (value2.nqn())
                    {
                        if (flags.HasBorder())
                        {
                            ErrorValue error3 = flags.GetBorderColor();
                            if (error3 != null)
                            {
                                return error3;
                            }
                            return (ErrorValue)value2;
                        }
                        continue;
                    }
                    NumberValue number3 = value2.ResolveFlags(ws, culture);
                    if (number3 != null)
                    {
                        dbls[num6][num7] = number3.aiuj();
                        continue;
                    }
                    return flags.GetBackground();
                }
                // A partly filled last row or missing trailing rows also count as gaps, so the
                // background is returned.
                if (num5 < Columns() || num4 + 1 < Rows())
                {
                    return flags.GetBackground();
                }
                return null;
            }
        }
        // Plain path, used when flags are not hidden, or when they are hidden but no gap check
        // applies. Only visited cells are written, each at its own row and column.
        while (MoveNext())
        {
            FormulaValue2 value4 = CurrentElement().nql(ws);
            if (value4.nqn())
            {
                if (flags.HasBorder())
                {
                    ErrorValue error4 = flags.GetBorderColor();
                    if (error4 != null)
                    {
                        return error4;
                    }
                    return (ErrorValue)value4;
                }
                continue;
            }
            NumberValue number5 = value4.ResolveFlags(ws, culture);
            if (number5 != null)
            {
                dbls[CurrentRow()][CurrentColumn()] = number5.aiuj();
            }
            else if (flags.GetBackground() != null)
            {
                return flags.GetBackground();
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the row-major index of the next cell, after the cursor's current position, whose
    /// value satisfies nqn, counting cells the cursor skips as ZeroElement. It returns -1 when none
    /// is left. force restarts the cursor first. The cursor is left just past the cell found.
    /// </summary>
    public virtual int NextIndex(EvalContext3 ws, bool force)
    {
        if (force)
        {
            Reset();
        }
        // If the implicit zero itself satisfies nqn, the first skipped cell is an immediate hit,
        // and visited values are tested without nql.
        if (ZeroElement().nqn())
        {
            if (IsRowVector() || IsColumnVector())
            {
                // In a single row or column, i is the position expected next. A visited index
                // larger than i means i was skipped and holds the zero.
                int i = LinearIndex() + 1;
                while (MoveNext())
                {
                    if (i < LinearIndex())
                    {
                        return i;
                    }
                    if (CurrentElement().nqn())
                    {
                        return i;
                    }
                    i++;
                }
                return -1;
            }
            int num = CurrentRow();
            int num2 = CurrentColumn() + 1;
            // Expected position wraps to the next row at the end of a row. With 3 columns, a
            // cursor at (0,2) expects (1,0), which is index 3.
            if (num2 == Columns())
            {
                num++;
                num2 = 0;
            }
            while (MoveNext())
            {
                if (CurrentColumn() > num2 || CurrentRow() > num)
                {
                    return num * Columns() + num2;
                }
                if (CurrentElement().nqn())
                {
                    return num * Columns() + num2;
                }
                num2++;
                if (num2 == Columns())
                {
                    num++;
                    num2 = 0;
                }
            }
            return -1;
        }
        // When zja holds for the zero, gaps are ignored and only visited values are tested, after
        // nql.
        if (ZeroElement().zja())
        {
            while (MoveNext())
            {
                if (CurrentElement().nql(ws).nqn())
                {
                    return LinearIndex();
                }
            }
            return -1;
        }
        // flag keeps gap checking on until the first gap. There the zero is evaluated once, and if
        // it does not satisfy nqn, no later gap can either, so checking stops.
        bool flag = true;
        if (IsRowVector() || IsColumnVector())
        {
            int num3 = LinearIndex() + 1;
            while (MoveNext())
            {
                if (flag)
                {
                    if (num3 < LinearIndex())
                    {
                        if (ZeroElement().nql(ws).nqn())
                        {
                            return num3;
                        }
                        // Zero evaluated to a value that does not satisfy nqn, so later gaps are
                        // not tracked. num3 is no longer advanced from here on.
                        flag = false;
                    }
                    else
                    {
                        num3++;
                    }
                }
                if (CurrentElement().nql(ws).nqn())
                {
                    return LinearIndex();
                }
            }
            return -1;
        }
        int num4 = CurrentRow();
        int num5 = CurrentColumn() + 1;
        if (num5 == Columns())
        {
            num4++;
            num5 = 0;
        }
        while (MoveNext())
        {
            if (flag)
            {
                if (CurrentColumn() > num5 || CurrentRow() > num4)
                {
                    if (ZeroElement().nql(ws).nqn())
                    {
                        return num4 * Columns() + num5;
                    }
                    flag = false;
                }
                else
                {
                    num5++;
                    if (num5 == Columns())
                    {
                        num4++;
                        num5 = 0;
                    }
                }
            }
            if (CurrentElement().nql(ws).nqn())
            {
                return LinearIndex();
            }
        }
        return -1;
    }

    /// <summary>
    /// Wrapper whose traversal runs from an index up to an exclusive end, both taken from the
    /// wrapped view. last stores Count()-1.
    /// </summary>
    [InternalMarker]
    private sealed class StridedView : ForwardingWrapper2
    {
        private readonly int last;
        private int index;
        private int end;
        private FormulaValue2 current;

        public StridedView(Cursor2 inner, int flags) : base(inner, flags)
        {
            end = wrapped.Count();
            last = end - 1;
            // If the wrapped view has a current position, traversal is limited to its first and
            // last index. Otherwise it starts at 0 and runs to Count().
            if (wrapped.HasCurrent())
            {
                index = wrapped.FirstIndex();
                end = wrapped.LastIndex() + 1;
            }
            else
            {
                index = 0;
            }
        }
    }

    /// <summary>
    /// Wrapper used by AsRowMajor for full matrices. Its constructors only forward the view and
    /// flags to the base.
    /// </summary>
    [InternalMarker]
    private sealed class PlainView : ForwardingWrapper2
    {
        private int row;
        private int column;
        private FormulaValue2 current;

        public PlainView(Cursor2 inner) : base(inner)
        {
        }

        public PlainView(Cursor2 inner, ValueKind6 orientation, ValueKind4 subFormat) : base(inner, orientation, subFormat)
        {
        }

        public PlainView(Cursor2 inner, int flags) : base(inner, flags)
        {
        }
    }

    /// <summary>
    /// Window over a run of wrapped cells from start up to an exclusive end. RangeView(v, l, o,
    /// false, 2, 5) covers indices 2 to 4.
    /// </summary>
    [InternalMarker]
    private sealed class RangeView : ForwardingWrapper2
    {
        private readonly int start;
        private readonly int end;
        private int position;
        private int index = -1;

        public RangeView(Cursor2 inner, ValueKind6 orientation, ValueKind4 subFormat, bool transposed, int start, int end) : base(inner, orientation, subFormat)
        {
            if (transposed)
            {
                // Bit 256 records that the window runs down a column.
                layoutFlags |= 256;
            }
            this.start = start;
            this.end = end;
        }

        private RangeView(RangeView other, Cursor2 inner, int flags) : base(inner, flags)
        {
            start = other.start;
            end = other.end;
            // Bit 128 in flags asks for a copy that keeps the other view's iteration state.
            // Without it, the copy starts fresh at index -1.
            if ((flags & 128) != 0)
            {
                index = other.index;
                position = other.position;
            }
        }
    }

    /// <summary>
    /// Rectangular sub-block with inclusive first and exclusive end bounds for rows and columns. It
    /// is built by SubWith when both counts exceed 1.
    /// </summary>
    [InternalMarker]
    private sealed class BlockView : ForwardingWrapper2
    {
        private readonly int firstRow;
        private readonly int endRow;
        private readonly int firstColumn;
        private readonly int endColumn;
        private int row;
        private int column;
        private int position;
        private int index = -1;

        public BlockView(Cursor2 inner, ValueKind6 orientation, ValueKind4 subFormat, int firstRow, int firstColumn, int endRow, int endColumn) : base(inner, orientation, subFormat)
        {
            this.firstRow = firstRow;
            this.endRow = endRow;
            this.firstColumn = firstColumn;
            this.endColumn = endColumn;
        }

        private BlockView(BlockView other, Cursor2 inner, int flags) : base(inner, flags)
        {
            firstRow = other.firstRow;
            endRow = other.endRow;
            firstColumn = other.firstColumn;
            endColumn = other.endColumn;
            if ((flags & 128) != 0)
            {
                index = other.index;
                column = other.column;
                row = other.row;
                position = other.position;
            }
        }
    }

    /// <summary>
    /// Wrapper used by AsColumnMajor for full matrices. It stores the wrapped view's last row and
    /// last column indices, taken once when it is constructed.
    /// </summary>
    [InternalMarker]
    private sealed class ReversedView : ForwardingWrapper2
    {
        private readonly int lastRow;
        private readonly int lastColumn;
        private int row;
        private int column;
        private FormulaValue2 current;

        public ReversedView(Cursor2 inner, int flags) : base(inner, flags)
        {
            lastRow = inner.Rows() - 1;
            lastColumn = inner.Columns() - 1;
        }
    }

    /// <summary>
    /// Wrapper used by AsRowMajor for single rows and single columns. Its constructors only forward
    /// the view and flags to the base.
    /// </summary>
    [InternalMarker]
    private sealed class ContiguousView : ForwardingWrapper2
    {
        public ContiguousView(Cursor2 inner) : base(inner)
        {
        }

        public ContiguousView(Cursor2 inner, ValueKind6 orientation, ValueKind4 subFormat) : base(inner, orientation, subFormat)
        {
        }

        public ContiguousView(Cursor2 inner, int flags) : base(inner, flags)
        {
        }
    }
#pragma warning restore CS0169
}
