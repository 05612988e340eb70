/// <summary>
/// Wraps another cursor, held in target, together with a bound value, and forwards its shape,
/// validity, bounds, index, sort and reversal queries to that cursor. Slice works through the
/// wrapped cursor and builds a new wrapper only when that call produced a different object, so
/// concrete subclasses must supply WithTarget and WithBound to create copies around a new target or
/// bound.
/// </summary>
internal abstract class ArrayBase : ArrayView
{
    protected readonly Cursor2 target;
    protected readonly FormulaValue2 bound;

    public override Cursor2 Slice(EvalContext3 z1Inv)
    {
        Cursor2 result = ((ArrayRangeView2)this.target).Slice(z1Inv);
        // This is a reference comparison: when the wrapped cursor's slice returns the very same
        // object, this wrapper is returned unchanged and no new one is built.
        if ((object)result == (object)this.target)
        {
            return this;
        }
        return (this.WithTarget(result));
    }

    public abstract Cursor2 WithTarget(Cursor2 x);

    public abstract Cursor2 WithBound(FormulaValue2 value);

    public override bool IsContiguous()
    {
        return this.target.IsContiguous();
    }

    public override bool IsSparse()
    {
        return this.target.IsSparse();
    }

    public override bool IsDense()
    {
        return this.target.IsDense();
    }

    public override bool TryGetBounds(EvalContext3 z1, int[] z2)
    {
        return this.target.TryGetBounds(z1, z2);
    }

    public override bool TryGetIndices(EvalContext3 z1, int[] z2)
    {
        return this.target.TryGetIndices(z1, z2);
    }

    public override bool IsValid()
    {
        return this.target.IsValid();
    }

    public override void SetSorted(bool sign)
    {
        this.target.SetSorted(sign);
    }

    public override bool IsReversed()
    {
        // This cast to ArgumentBase means the reversal and Prepare calls need a target of that
        // type, or they throw InvalidCastException; Slice likewise needs an ArrayRangeView2
        // target.
        return ((ArgumentBase)this.target).IsReversed();
    }

    public override void IsReversed(bool sign)
    {
        ((ArgumentBase)this.target).IsReversed(sign);
    }
    public override void Prepare(EvalContext3 b)
    {
        ((ArgumentBase)this.target).Prepare(b);
    }

    public ArrayBase(
        ValueKind6  curve,
        ValueKind4  x,
        Cursor2  y,
        FormulaValue2 zs)
        : base(curve, x)
    {
        this.target = y;
        this.bound = zs;
    }

    protected ArrayBase(int qInt, Cursor2 x, FormulaValue2 zs)
        : base(qInt)
    {
        this.target = x;
        this.bound = zs;
    }
}
