/// <summary>
/// Style declaration tied to one rule, which ParentRule returns; its base data comes from that
/// rule.
/// </summary>
internal sealed class RuleAdapter : CssStyleDeclaration
{
    private ICssRule rule;

    public RuleAdapter(CssRule2 parent) : base(parent.ealt().cvvw())
    {
        this.rule = parent;
    }

    public override ICssRule ParentRule
    {
        get
        {
            return rule;
        }
    }
}
