/// <summary>
/// Supplies a new RuleNode to FillHandlerBase and reports a fixed priority of 2.
/// </summary>
internal sealed class DefaultProvider2 : FillHandlerBase
{
    protected override RecordBase CreateRuleNode()
    {
        return new RuleNode();
    }

    protected override ushort GetPriority()
    {
        return 2;
    }
}
