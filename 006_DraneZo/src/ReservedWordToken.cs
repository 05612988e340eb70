/// <summary>
/// The ReservedWord keyword property, which is not a marker. Its shared static table maps five
/// names to the Primary, Secondary, Tertiary, None and Extra defaults. DefaultValue gives
/// PrimaryKeyword. Its None entry uses the same lookup key as ConstantToken's only keyword, and
/// both map to Defaults.None.
/// </summary>
internal sealed class ReservedWordToken : ColorKeywordBase
{
    private static Registry2<CssValue> keywords;

    static ReservedWordToken()
    {
        keywords = new Registry2<CssValue>();
        keywords.Register(StringTable5.Lookup(-844722672), Registry6.Defaults.PrimaryKeyword);
        keywords.Register(StringTable5.Lookup(-844991892), Registry6.Defaults.SecondaryKeyword);
        keywords.Register(StringTable5.Lookup(-844991912), Registry6.Defaults.TertiaryKeyword);
        keywords.Register(StringTable5.Lookup(-844747028), Registry6.Defaults.None);
        keywords.Register(StringTable5.Lookup(-844986565), Registry6.Defaults.ExtraKeyword);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string TokenName()
    {
        return StringTable5.Lookup(-844954659);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 TokenKind()
    {
        return ValueKind3.ReservedWord;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsMarker()
    {
        return false;
    }

    public override CssValue DefaultValue()
    {
        return Registry6.Defaults.PrimaryKeyword;
    }

    public override Registry2<CssValue> Table()
    {
        return keywords;
    }
}
