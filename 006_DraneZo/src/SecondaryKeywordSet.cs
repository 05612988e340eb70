/// <summary>
/// Defines a keyword property with four keywords in a static registry that is built once. Unlike
/// the other two keyword sets, IsInherited returns true. Its initial value, Keyword01, is the first
/// registered entry and is also registered by ExtendedKeywordSet.
/// </summary>
internal sealed class SecondaryKeywordSet : NamedValueParser {
    private static Registry2<CssValue3> keywords;
    static SecondaryKeywordSet() {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Keyword01);
        keywords.Add(StringDecoder2.GetString(1580456471), ValueCatalog.Palette.Keyword05);
        keywords.Add(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.Keyword02);
        keywords.Add(StringDecoder2.GetString(1580456491), ValueCatalog.Palette.Keyword06);
    }
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580379658);
    }
    public override ValueKind2 GetValueType() {
        return ValueKind2.SecondaryKeywordSet;
    }
    public override bool IsInherited() {
        return true;
    }
    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.Keyword01;
    }
    public override Registry2<CssValue3> GetKeywords() {
        return keywords;
    }
}
