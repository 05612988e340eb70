/// <summary>
/// Holds two expression types. The conditional resolver converts its three child nodes once at
/// construction and evaluates only the branch chosen by the test. BoxedValue is a single-object
/// value of kind 3 whose equality, hash and display all come from that object.
/// </summary>
sealed class ConditionalResolver : ExpressionBase
{
    private readonly ExpressionBase test;
    private readonly ExpressionBase ifTrue;
    private readonly ExpressionBase ifFalse;

    public ConditionalResolver(ConditionalNode a) : base(a)
    {
        test = ExpressionBase.gsjs(a.Test());
        ifTrue = ExpressionBase.gsjs(a.IfTrue());
        ifFalse = ExpressionBase.gsjs(a.IfFalse());
    }

    protected override object Resolve(EvaluationContext2 a)
    {
        // Only the branch picked by Checks.gaon on the test result runs; the other is never
        // evaluated.
        if (Checks.gaon(test.__nae9f593968630850d909212d(a)))
        {
            return ifTrue.__nae9f593968630850d909212d(a);
        }
        return ifFalse.__nae9f593968630850d909212d(a);
    }
}

sealed class BoxedValue : ValueKind3
{
    public readonly object Value;

    public BoxedValue(object m) : base(3)
    {
        Value = m;
    }

    public override DynamicArray<object> GetArguments()
    {
        return new DynamicArray<object>(new object[] { Value });
    }

    public override string __nfbaf5ecad6242dc7b16da0df()
    {
        return StringDecoder2.GetString(1580245519);
    }

    public override int GetHashCode()
    {
        // Built from kind 3 and Value, the same data that Equals compares.
        return Signature2.ComputeHash(3, new object[] { Value });
    }

    public override bool Equals(object o)
    {
        if (ReferenceEquals(this, o))
        {
            return true;
        }

        // Null or any object that is not a BoxedValue makes the cast yield null, so the result is
        // false.
        var e = o as BoxedValue;
        if (e == null)
        {
            return false;
        }

        if (TypeHelper.AreEqual<object>(Value, e.Value) == false)
        {
            return false;
        }

        return true;
    }

    public override string GetDisplayName()
    {
        return Signature2.FormatCall(StringDecoder2.GetString(1580245519), new object[] { Value });
    }
}
