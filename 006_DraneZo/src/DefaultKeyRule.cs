/// <summary>
/// Maps five keyword strings to CSS values in a table that the static constructor builds once and
/// every instance shares. Its kind is DefaultKey and it always reports itself available. Its
/// fallback value is emzx, which is also the value the third key maps to.
/// </summary>
internal sealed class DefaultKeyRule : CssKeywordResolverBase
{
    static DefaultKeyRule()
    {
        DefaultKeyRule.table = new Registry2<CssValue>();
        DefaultKeyRule.table.guzc(StringTable5.Lookup(-844991811), Registry6.Defaults.enbb);
        DefaultKeyRule.table.guzc(StringTable5.Lookup(-844991679), Registry6.Defaults.enbc);
        DefaultKeyRule.table.guzc(StringTable5.Lookup(-844700450), Registry6.Defaults.emzx);
        DefaultKeyRule.table.guzc(StringTable5.Lookup(-844991657), Registry6.Defaults.enbd);
        DefaultKeyRule.table.guzc(StringTable5.Lookup(-844991652), Registry6.Defaults.enbe);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return StringTable5.Lookup(-844726607);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetKind()
    {
        return ValueKind3.DefaultKey;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsAvailable()
    {
        return true;
    }

    public override CssValue GetDefaultValue()
    {
        return Registry6.Defaults.emzx;
    }

    /// <summary>
    /// Returns the shared static table, so any change made through it affects every instance.
    /// </summary>
    public override Registry2<CssValue> LookupTable()
    {
        return DefaultKeyRule.table;
    }

    private static Registry2<CssValue> table;
}
