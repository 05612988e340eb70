/// <summary>
/// Represents the conjunction of two ConditionFactory operands. It passes 1 to the base constructor
/// and also uses 1 as the hash seed. Equality is by value and depends on order: two instances are
/// equal only when First matches First and Second matches Second, so swapping the operands gives a
/// different key. GetOperands, the hash and FormatKey all list First before Second.
/// </summary>
internal sealed class AndExpression : ConditionFactory
{
    public readonly ConditionFactory First;
    public readonly ConditionFactory Second;

    public AndExpression(ConditionFactory first, ConditionFactory second)
        : base(1)
    {
        First = first;
        Second = second;
    }

    public override ElementList3<object> GetOperands()
    {
        return new ElementList3<object>(new object[] { First, Second });
    }

    public override string GetOperatorName()
    {
        return StringTable5.Lookup(-843910934);
    }

    public override int GetHashCode()
    {
        return BaseConverter.CombineHashCodes(1, new object[] { First, Second });
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        AndExpression other = obj as AndExpression;
        if (other == null)
        {
            return false;
        }
        if (!ReflectionHelper2.IsEqualValue<object>(First, other.First))
        {
            return false;
        }
        if (!ReflectionHelper2.IsEqualValue<object>(Second, other.Second))
        {
            return false;
        }
        return true;
    }

    public override string FormatKey()
    {
        return BaseConverter.Format(StringTable5.Lookup(-843910934), new object[] { First, Second });
    }
}
