/// <summary>
/// Describes a keyword-valued property. The static constructor builds one shared registry that maps
/// four looked-up names to preset CssValue defaults, and GetTable hands out that registry.
/// GetDefault returns the same value that is registered under the first name.
/// </summary>
internal sealed class EncodingInfo2 : ColorKeywordBase {
    private static Registry2<CssValue> keywords;
    static EncodingInfo2() {
        keywords = new Registry2<CssValue>();
        keywords.guzc(StringTable5.Lookup(-844660185), Registry6.Defaults.endc);
        keywords.guzc(StringTable5.Lookup(-844750222), Registry6.Defaults.endd);
        keywords.guzc(StringTable5.Lookup(-844747502), Registry6.Defaults.ende);
        keywords.guzc(StringTable5.Lookup(-844992250), Registry6.Defaults.emyo);
    }
    public override string GetDisplayName() {
        return StringTable5.Lookup(-844738537);
    }
    public override ValueKind3 GetCodePage() {
        return ValueKind3.KeywordValue;
    }
    public override bool IsSigned() {
        return false;
    }
    public override CssValue GetDefault() {
        return Registry6.Defaults.endc;
    }
    public override Registry2<CssValue> GetTable() {
        return keywords;
    }
}
