/// <summary>
/// Describes one inherited, keyword-valued property for a NamedValueParser. A registry filled once
/// in the static constructor maps nine encoded keyword names to ValueCatalog.Palette entries, and
/// Palette.Default is the initial value. GetValues returns that one static registry, so every
/// instance sees the same keywords, and a change made through it reaches them all.
/// </summary>
internal sealed class RowPropertyDescriptor : NamedValueParser {
    private static Registry2<CssValue3> values;

    static RowPropertyDescriptor() {
        values = new Registry2<CssValue3>();

        values.Register(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.Default);

        values.Register(StringDecoder2.GetString(1580410879), ValueCatalog.Palette.Option1);

        values.Register(StringDecoder2.GetString(1580410761), ValueCatalog.Palette.Option2);

        values.Register(StringDecoder2.GetString(1580410773), ValueCatalog.Palette.Option3);

        values.Register(StringDecoder2.GetString(1580410813), ValueCatalog.Palette.Option4);

        values.Register(StringDecoder2.GetString(1580410446), ValueCatalog.Palette.Option5);

        values.Register(StringDecoder2.GetString(1580410449), ValueCatalog.Palette.Option6);

        values.Register(StringDecoder2.GetString(1580410489), ValueCatalog.Palette.Option7);

        values.Register(StringDecoder2.GetString(1580410383), ValueCatalog.Palette.Option8);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName() {
        // The property name is decoded from a fixed id on each call rather than stored in a field.
        return StringDecoder2.GetString(1580379209);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType() {
        return ValueKind2.Keyword;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited() {
        return true;
    }

    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.Default;
    }

    public override Registry2<CssValue3> GetValues() {
        return values;
    }
}
