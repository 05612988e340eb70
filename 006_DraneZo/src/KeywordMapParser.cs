/// <summary>
/// Describes the white-space property: it is not inherited, its initial value is normal, and its
/// keywords come from one registry. That registry maps five strings to palette values, is filled
/// once in the static constructor and is shared by every instance.
/// </summary>
internal sealed class KeywordMapParser : NamedValueParser {
    private static Registry2<CssValue3> keywords;
    /// <summary>
    /// The static constructor runs once per type before first use, so the registry is built a
    /// single time.
    /// </summary>
    static KeywordMapParser() {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.Normal);
        keywords.Register(StringDecoder2.GetString(1580442277), ValueCatalog.Palette.Pre);
        keywords.Register(StringDecoder2.GetString(1580680820), ValueCatalog.Palette.Nowrap);
        keywords.Register(StringDecoder2.GetString(1580410114), ValueCatalog.Palette.PreWrap);
        keywords.Register(StringDecoder2.GetString(1580410128), ValueCatalog.Palette.PreLine);
    }
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580657408);
    }
    public override ValueKind2 GetValueType() {
        return ValueKind2.WhiteSpace;
    }
    public override bool IsInherited() {
        return false;
    }
    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.Normal;
    }
    public override Registry2<CssValue3> GetKeywords() {
        // The shared registry itself is returned, not a copy.
        return keywords;
    }
}
