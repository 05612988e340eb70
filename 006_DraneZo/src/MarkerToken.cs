/// <summary>
/// The FontStretch keyword property, marked as a marker. Its static table is built once and shared
/// by all instances. It maps nine names to the default width values, in order from UltraCondensed
/// through Normal to UltraExpanded. DefaultValue gives Normal. Every instance's Table returns this
/// same registry, so a change to it is seen by all readers.
/// </summary>
internal sealed class MarkerToken : ColorKeywordBase
{
    private static Registry2<CssValue> keywords;

    static MarkerToken()
    {
        keywords = new Registry2<CssValue>();
        keywords.Register(StringTable5.Lookup(-844673197), Registry6.Defaults.UltraCondensed);
        keywords.Register(StringTable5.Lookup(-844673171), Registry6.Defaults.ExtraCondensed);
        keywords.Register(StringTable5.Lookup(-844673273), Registry6.Defaults.Condensed);
        keywords.Register(StringTable5.Lookup(-844673257), Registry6.Defaults.SemiCondensed);
        keywords.Register(StringTable5.Lookup(-844725559), Registry6.Defaults.Normal);
        keywords.Register(StringTable5.Lookup(-844673246), Registry6.Defaults.SemiExpanded);
        keywords.Register(StringTable5.Lookup(-844673218), Registry6.Defaults.Expanded);
        keywords.Register(StringTable5.Lookup(-844673073), Registry6.Defaults.ExtraExpanded);
        keywords.Register(StringTable5.Lookup(-844673062), Registry6.Defaults.UltraExpanded);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string TokenName()
    {
        return StringTable5.Lookup(-844675621);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 TokenKind()
    {
        return ValueKind3.FontStretch;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsMarker()
    {
        return true;
    }

    public override CssValue DefaultValue()
    {
        return Registry6.Defaults.Normal;
    }

    public override Registry2<CssValue> Table()
    {
        return keywords;
    }
}
