/// <summary>
/// A static table, filled once by the static constructor and shared by every instance, maps two
/// looked-up names to the Block and Inline defaults; the element reports itself as a void
/// Figcaption kind with Block as its default rule.
/// </summary>
internal sealed class BlockLayoutRule : ValueTokenParser
{
    private static Registry2<CssValue> _rules;

    static BlockLayoutRule()
    {
        _rules = new Registry2<CssValue>();
        _rules.Add(StringTable5.Lookup(-844725559), Registry6.Defaults.Block);
        _rules.Add(StringTable5.Lookup(-844987344), Registry6.Defaults.Inline);
    }

    public override string ElementName()
        => StringTable5.Lookup(-844953360);

    public override ValueKind3 ElementKind() => ValueKind3.Figcaption;
    public override bool IsVoid() => true;

    public override CssValue GetDefaultRule()
    {
        return Registry6.Defaults.Block;
    }

    public override Registry2<CssValue> GetRuleTable()
    {
        return _rules;
    }
}
