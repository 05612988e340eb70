/// <summary>
/// Defines a non-inherited keyword property whose accepted keywords live in one static registry
/// that maps decoded names to shared palette values. The NamedValueParser overrides expose its key
/// name, value kind, initial value and that registry. The initial value, Keyword01, is also the
/// first registered entry.
/// </summary>
internal sealed class ExtendedKeywordSet : NamedValueParser {
    private static Registry2<CssValue3> keywords;
    /// <summary>
    /// Runs once for the type before first use, so every instance returns the same registry from
    /// GetKeywords.
    /// </summary>
    static ExtendedKeywordSet() {
        keywords = new Registry2<CssValue3>();
        // Thirteen entries are registered. Keyword01 is also registered by SecondaryKeywordSet
        // under the same encoded key, and Keyword12 is also registered by PrimaryKeywordSet under
        // the same encoded key.
        keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Keyword01);
        keywords.Add(StringDecoder2.GetString(1580410321), ValueCatalog.Palette.Keyword08);
        keywords.Add(StringDecoder2.GetString(1580672149), ValueCatalog.Palette.Keyword07);
        keywords.Add(StringDecoder2.GetString(1580719449), ValueCatalog.Palette.Keyword09);
        keywords.Add(StringDecoder2.GetString(1580725851), ValueCatalog.Palette.Keyword03);
        keywords.Add(StringDecoder2.GetString(1580719903), ValueCatalog.Palette.Keyword04);
        keywords.Add(StringDecoder2.GetString(1580409460), ValueCatalog.Palette.Keyword10);
        keywords.Add(StringDecoder2.GetString(1580409352), ValueCatalog.Palette.Keyword11);
        keywords.Add(StringDecoder2.GetString(1580671650), ValueCatalog.Palette.Keyword12);
        keywords.Add(StringDecoder2.GetString(1580449541), ValueCatalog.Palette.Keyword13);
        keywords.Add(StringDecoder2.GetString(1580409372), ValueCatalog.Palette.Keyword14);
        keywords.Add(StringDecoder2.GetString(1580409391), ValueCatalog.Palette.Keyword15);
        keywords.Add(StringDecoder2.GetString(1580409400), ValueCatalog.Palette.Keyword16);
    }
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580672840);
    }
    public override ValueKind2 GetValueType() {
        return ValueKind2.ExtendedKeywordSet;
    }
    public override bool IsInherited() {
        return false;
    }
    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.Keyword01;
    }
    public override Registry2<CssValue3> GetKeywords() {
        return keywords;
    }
}
