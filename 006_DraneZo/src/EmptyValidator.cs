/// <summary>
/// True when the scope context reports a count of zero.
/// </summary>
internal sealed class EmptyValidator : BoolExpression<ScopeContext2>
{
    public override bool Evaluate222(ScopeContext2 value)
    {
        return value.GetCountG() == 0;
    }
}
