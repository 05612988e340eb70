/// <summary>
/// Defines a non-inherited keyword property whose four keywords sit in a static, readonly registry
/// that is filled once in the static constructor. The initial value, Keyword17, is the first
/// registered entry, and Keyword12 is shared with ExtendedKeywordSet under the same encoded key.
/// </summary>
internal sealed class PrimaryKeywordSet : NamedValueParser {
    private static readonly Registry2<CssValue3> keywords;
    static PrimaryKeywordSet() {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580689186), ValueCatalog.Palette.Keyword17);
        keywords.Add(StringDecoder2.GetString(1580412130), ValueCatalog.Palette.Keyword18);
        keywords.Add(StringDecoder2.GetString(1580671650), ValueCatalog.Palette.Keyword12);
        keywords.Add(StringDecoder2.GetString(1580412044), ValueCatalog.Palette.Keyword19);
    }
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580376713);
    }
    public override ValueKind2 GetValueType() {
        return ValueKind2.PrimaryKeywordSet;
    }
    public override bool IsInherited() {
        return false;
    }
    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.Keyword17;
    }
    public override Registry2<CssValue3> GetKeywords() {
        return keywords;
    }
}
