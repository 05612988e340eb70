/// <summary>
/// Abstract ArrayView that combines two cursor operands, First and Second, through a shared
/// ICursorSet resolver and evaluation bounds. Each element accessor asks the resolver about First's
/// value, then Second's, and falls back to the resolver's Current2 or Seek. Results are cached in
/// CachedResult or CachedSpecialResult. Prepare, SetSorted, Reset and IsReversed pass through to
/// both operands so they stay in step with this view, and the bounds queries merge the operands'
/// ranges.
/// </summary>
internal abstract class RangeBase2 : ArrayView
{
    protected readonly Cursor2 First;

    protected readonly Cursor2 Second;

    protected readonly ICursorSet Resolver;

    protected readonly EvalContext3 Bounds;

    protected FormulaValue2 CachedResult;

    protected FormulaValue2 CachedSpecialResult;

    public RangeBase2(ValueKind6 layoutKind, ValueKind4 order, Cursor2 first, Cursor2 second, ICursorSet resolver, EvalContext3 bounds)
        : base(layoutKind, order)
    {
        this.First = first;
        this.Second = second;
        this.Resolver = resolver;
        this.Bounds = bounds;
    }

    /// <summary>
    /// Copy constructor: it shares the source's Bounds, gets its own resolver from nhe on the
    /// source resolver, and starts with the source's cached results, so values already resolved are
    /// not computed again.
    /// </summary>
    protected RangeBase2(RangeBase2 source, int flags, Cursor2 first, Cursor2 second)
        : base(flags)
    {
        this.First = first;
        this.Second = second;
        this.Bounds = source.Bounds;
        this.Resolver = (ICursorSet)((FormulaCopy)source.Resolver).nhe(this.Bounds);
        this.CachedResult = source.CachedResult;
        this.CachedSpecialResult = source.CachedSpecialResult;
    }

    internal Cursor2 GetFirstOperand()
    {
        return this.First;
    }

    internal Cursor2 GetSecondOperand()
    {
        return this.Second;
    }

    protected virtual FormulaValue2 GetOperandCell(Cursor2 cursor, int index)
    {
        return cursor.ElementAt(index);
    }

    public override Cursor2 Transpose()
    {
        return this.Diagonal(this.Bounds);
    }

    /// <summary>
    /// Contiguous when either operand is; IsReversed, below, is true only when both operands are
    /// reversed.
    /// </summary>
    public override bool IsContiguous()
    {
        return this.First.IsContiguous() || this.Second.IsContiguous();
    }

    /// <summary>
    /// Resolution order: a First value the resolver Contains wins through Peek. When both operands
    /// report their values as their own cached results (ContainsElement), one shared result is
    /// computed once, marked with nqj(0) and reused. Otherwise Second's value is tried with Remove,
    /// and Current2 is the last fallback.
    /// </summary>
    public override FormulaValue2 GetElement(int row, int column)
    {
        FormulaValue2 firstValue = this.First.GetElement(row, column);
        if (this.Resolver.Contains(firstValue))
        {
            return this.Resolver.Peek();
        }
        FormulaValue2 secondValue = this.Second.GetElement(row, column);
        if (this.First.ContainsElement(firstValue) && this.Second.ContainsElement(secondValue))
        {
            if (this.CachedResult == null)
            {
                if (this.Resolver.Remove(secondValue))
                {
                    this.CachedResult = this.Resolver.Peek();
                }
                else
                {
                    this.CachedResult = ((IRowCursor)this.Resolver).Current2();
                }
                this.CachedResult.nqj(0);
            }
            return this.CachedResult;
        }
        if (this.Resolver.Remove(secondValue))
        {
            return this.Resolver.Peek();
        }
        return ((IRowCursor)this.Resolver).Current2();
    }

    /// <summary>
    /// Same resolution as GetElement, but operand values come through GetOperandCell, which
    /// subclasses can override.
    /// </summary>
    public override FormulaValue2 ElementAt(int index)
    {
        FormulaValue2 firstValue = this.GetOperandCell(this.First, index);
        if (this.Resolver.Contains(firstValue))
        {
            return this.Resolver.Peek();
        }
        FormulaValue2 secondValue = this.GetOperandCell(this.Second, index);
        if (this.First.ContainsElement(firstValue) && this.Second.ContainsElement(secondValue))
        {
            if (this.CachedResult == null)
            {
                if (this.Resolver.Remove(secondValue))
                {
                    this.CachedResult = this.Resolver.Peek();
                }
                else
                {
                    this.CachedResult = ((IRowCursor)this.Resolver).Current2();
                }
                this.CachedResult.nqj(0);
            }
            return this.CachedResult;
        }
        if (this.Resolver.Remove(secondValue))
        {
            return this.Resolver.Peek();
        }
        return ((IRowCursor)this.Resolver).Current2();
    }

    /// <summary>
    /// Sets bits 128, 256, 512 and 1024 (together 1920) and clears bit 2048, whose complement is
    /// -2049; CurrentElement sets bit 2048 when the resolver empties.
    /// </summary>
    public override void Reset()
    {
        this.First.Reset();
        this.Second.Reset();
        this.layoutFlags = this.layoutFlags | 1920;
        this.layoutFlags = this.layoutFlags & -2049;
    }

    /// <summary>
    /// Bit 128 selects between two paths. When it is set, First's current element is tested with
    /// Contains, and bit 256 picks Second's current element over its zero element for Remove. When
    /// it is clear, First's zero element and Second's current element are used. Once
    /// CachedSpecialResult is non-null it is returned without consulting the operands.
    /// </summary>
    public override FormulaValue2 CurrentElement()
    {
        if (this.CachedSpecialResult != null)
        {
            return this.CachedSpecialResult;
        }
        if ((this.layoutFlags & 128) != 0)
        {
            if (this.Resolver.Contains(this.First.CurrentElement()))
            {
                this.CachedSpecialResult = this.Resolver.Peek();
                return this.CachedSpecialResult;
            }
            if ((this.layoutFlags & 256) != 0)
            {
                if (this.Resolver.Remove(this.Second.CurrentElement()))
                {
                    this.CachedSpecialResult = this.Resolver.Peek();
                    return this.CachedSpecialResult;
                }
            }
            else if (this.Resolver.Remove(this.Second.ZeroElement()))
            {
                // When a zero-element match leaves the resolver empty, bit 2048 records it.
                if (this.Resolver.IsEmpty())
                {
                    this.layoutFlags = this.layoutFlags | 2048;
                }
                this.CachedSpecialResult = this.Resolver.Peek();
                return this.CachedSpecialResult;
            }
        }
        else
        {
            if (this.Resolver.Contains(this.First.ZeroElement()))
            {
                if (this.Resolver.IsEmpty())
                {
                    this.layoutFlags = this.layoutFlags | 2048;
                }
                this.CachedSpecialResult = this.Resolver.Peek();
                return this.CachedSpecialResult;
            }
            if (this.Resolver.Remove(this.Second.CurrentElement()))
            {
                this.CachedSpecialResult = this.Resolver.Peek();
                return this.CachedSpecialResult;
            }
        }
        this.CachedSpecialResult = ((IRowCursor)this.Resolver).Current2();
        return this.CachedSpecialResult;
    }

    public override FormulaValue2 ZeroElement()
    {
        if (this.CachedResult == null)
        {
            // Remove on Second's zero element runs only when First's zero element is not
            // contained, because || short-circuits.
            if (this.Resolver.Contains(this.First.ZeroElement()) || this.Resolver.Remove(this.Second.ZeroElement()))
            {
                this.CachedResult = this.Resolver.Peek();
            }
            else
            {
                this.CachedResult = ((IRowCursor)this.Resolver).Seek(false);
            }
            this.CachedResult.nqj(0);
        }
        return this.CachedResult;
    }

    /// <summary>
    /// Returns null without caching when an operand has no one element or Seek(true) finds nothing,
    /// so a later call tries again.
    /// </summary>
    public override FormulaValue2 OneElement()
    {
        if (this.CachedResult == null)
        {
            FormulaValue2 value = this.First.OneElement();
            if (value == null)
            {
                return null;
            }
            if (this.Resolver.Contains(value))
            {
                this.CachedResult = this.Resolver.Peek();
            }
            else
            {
                value = this.Second.OneElement();
                if (value == null)
                {
                    return null;
                }
                if (this.Resolver.Remove(value))
                {
                    this.CachedResult = this.Resolver.Peek();
                }
                else
                {
                    this.CachedResult = ((IRowCursor)this.Resolver).Seek(true);
                    if (this.CachedResult == null)
                    {
                        return null;
                    }
                }
            }
            this.CachedResult.nqj(0);
        }
        return this.CachedResult;
    }

    /// <summary>
    /// Reference equality with CachedResult; GetElement and ElementAt put this question to each
    /// operand.
    /// </summary>
    public override bool ContainsElement(FormulaValue2 value)
    {
        return value == this.CachedResult;
    }

    /// <summary>
    /// Valid only if the resolver's nhf() check and both operands pass, checked in that order.
    /// </summary>
    public override bool IsValid()
    {
        if (!((FormulaCopy)this.Resolver).nhf())
        {
            return false;
        }
        if (!this.First.IsValid())
        {
            return false;
        }
        return this.Second.IsValid();
    }

    public override void SetSorted(bool sorted)
    {
        ((FormulaCopy)this.Resolver).nhf(sorted);
        this.First.SetSorted(sorted);
        this.Second.SetSorted(sorted);
    }

    public override void Prepare(EvalContext3 context)
    {
        // Bounds is readonly and shared with copies, so a different context is copied into it
        // field by field (Row and adrr) rather than replacing it; the operands and resolver are
        // then prepared with Bounds.
        if (this.Bounds != context)
        {
            this.Bounds.Row = context.Row;
            this.Bounds.adrr = context.adrr;
        }
        ((ArgumentBase)this.First).Prepare(this.Bounds);
        ((ArgumentBase)this.Second).Prepare(this.Bounds);
        ((FormulaCopy)this.Resolver).nhf(this.Bounds);
    }

    /// <summary>
    /// Sparseness and density follow First alone.
    /// </summary>
    public override bool IsSparse()
    {
        return this.First.IsSparse();
    }

    public override bool IsDense()
    {
        return this.First.IsDense();
    }

    public override bool IsScalar()
    {
        return false;
    }

    /// <summary>
    /// Forms the union of the two operand ranges, laid out as first row, first column, last row,
    /// last column: First [2,1,5,3] and Second [4,0,9,2] give [2,0,9,3]. Always returns true,
    /// whatever the operands return.
    /// </summary>
    public override bool TryGetBounds(EvalContext3 context, int[] range)
    {
        this.First.TryGetBounds(context, range);
        int firstRow = range[0];
        int firstColumn = range[1];
        int lastRow = range[2];
        int lastColumn = range[3];
        this.Second.TryGetBounds(context, range);
        if (firstRow < range[0])
        {
            range[0] = firstRow;
        }
        if (firstColumn < range[1])
        {
            range[1] = firstColumn;
        }
        if (lastRow > range[2])
        {
            range[2] = lastRow;
        }
        if (lastColumn > range[3])
        {
            range[3] = lastColumn;
        }
        return true;
    }

    /// <summary>
    /// Same union over a first and last index pair: [3,7] and [1,5] give [1,7].
    /// </summary>
    public override bool TryGetIndices(EvalContext3 context, int[] range)
    {
        this.First.TryGetIndices(context, range);
        int firstIndex = range[0];
        int lastIndex = range[1];
        this.Second.TryGetIndices(context, range);
        if (firstIndex < range[0])
        {
            range[0] = firstIndex;
        }
        if (lastIndex > range[1])
        {
            range[1] = lastIndex;
        }
        return true;
    }

    public override bool IsReversed()
    {
        return ((ArgumentBase)this.First).IsReversed() && ((ArgumentBase)this.Second).IsReversed();
    }

    public override void IsReversed(bool reversed)
    {
        ((ArgumentBase)this.First).IsReversed(reversed);
        ((ArgumentBase)this.Second).IsReversed(reversed);
    }

    public override bool IsEmpty()
    {
        return true;
    }
}
