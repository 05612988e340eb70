/// <summary>
/// Value parser whose three keywords live in one static registry, filled once by the static
/// constructor through fauj and returned by __nfadff5bf2873f82e5cdd3424. It reports value type 123,
/// the same number KeywordGroupCollector passes to GetProperty to read a style keyword registry.
/// The initial value is afnj, which is also the first registered value.
/// </summary>
internal sealed class ColorKeywordSet : NamedValueParser {
    private static Registry2<CssValue3> s_keywords;
    static ColorKeywordSet() {
        s_keywords = new Registry2<CssValue3>();
        s_keywords.fauj(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.afnj);
        s_keywords.fauj(StringDecoder2.GetString(1580697696), ValueCatalog.Palette.afwi);
        s_keywords.fauj(StringDecoder2.GetString(1580669411), ValueCatalog.Palette.afwj);
    }
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580726174);
    }
    public override ValueKind2 GetValueType() {
        return (ValueKind2)123;
    }
    public override bool __n9d64a99af659c8417d6daca9() {
        return true;
    }
    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.afnj;
    }
    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424() {
        return s_keywords;
    }
    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine) {
        CssValue3 value = base.ComputeValue(measurement, engine);
        // A base result equal to afpb is swapped for the initial value afnj, so afpb is not passed
        // on from this property.
        if (value == (CssValue3)ValueCatalog.Palette.afpb) {
            return GetInitialValue();
        }
        return value;
    }
}
