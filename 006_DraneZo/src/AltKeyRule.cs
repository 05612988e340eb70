/// <summary>
/// Resolves a keyword to a CSS value through a two-entry table that the static constructor builds
/// once and every instance shares. Its kind is AltKey and it always reports itself available. Its
/// fallback value is the same one the first key maps to.
/// </summary>
internal sealed class AltKeyRule : ColorKeywordBase
{
    static AltKeyRule()
    {
        AltKeyRule.mappings = new Registry2<CssValue>();
        AltKeyRule.mappings.guzc(StringTable5.Lookup(-844990791), Registry6.Defaults.eobf);
        AltKeyRule.mappings.guzc(StringTable5.Lookup(-844990793), Registry6.Defaults.eobg);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return StringTable5.Lookup(-844954430);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetKind()
    {
        return ValueKind3.AltKey;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsAvailable()
    {
        return true;
    }

    public override CssValue GetDefaultValue()
    {
        return Registry6.Defaults.eobf;
    }

    public override Registry2<CssValue> GetMappings()
    {
        return AltKeyRule.mappings;
    }

    private static Registry2<CssValue> mappings;
}
