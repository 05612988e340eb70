/// <summary>
/// Forwards its arguments to ValueRuleBase, sets amly to 1, and reports a fixed string as its kind.
/// </summary>
internal sealed class DefaultPercentRule : ValueRuleBase
{
    public DefaultPercentRule(string expression, ChangeEvent changeEvent)
        : base(expression, changeEvent)
    {
        amly = 1f;
    }

    protected override string GetKind()
    {
        return StringTable2.GetString2(2122254553);
    }
}
