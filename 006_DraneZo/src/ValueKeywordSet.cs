/// <summary>
/// Value parser of value type 265 with two keywords in a static registry filled once by the static
/// constructor. Its initial value, afxb, is also the first registered value. Unlike ColorKeywordSet
/// it keeps the base ComputeValue unchanged.
/// </summary>
internal sealed class ValueKeywordSet : NamedValueParser {
    private static Registry2<CssValue3> s_keywords;
    static ValueKeywordSet() {
        s_keywords = new Registry2<CssValue3>();
        s_keywords.fauj(StringDecoder2.GetString(1580410610), ValueCatalog.Palette.afxb);
        s_keywords.fauj(StringDecoder2.GetString(1580672149), ValueCatalog.Palette.afuv);
    }
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580657120);
    }
    public override ValueKind2 GetValueType() {
        return (ValueKind2)265;
    }
    public override bool __n9d64a99af659c8417d6daca9() {
        return true;
    }
    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.afxb;
    }
    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424() {
        return s_keywords;
    }
}
