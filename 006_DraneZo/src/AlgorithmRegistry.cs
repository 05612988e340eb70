/// <summary>
/// Keyword property backed by a table of four named CssValue entries that the static constructor
/// builds once. Default returns the first of them, Registry6.Defaults.enap, and the property is
/// never optional.
/// </summary>
internal sealed class AlgorithmRegistry : ColorKeywordBase
{

    /// <summary>
    /// This runs once before the type is first used, so every call to Entries() returns the same
    /// fully populated table.
    /// </summary>
    static AlgorithmRegistry()
    {
        entries = new Registry2<CssValue>();
        entries.guzc(StringTable5.Lookup(-844991870), Registry6.Defaults.enap);
        entries.guzc(StringTable5.Lookup(-844992074), Registry6.Defaults.emzh);
        entries.guzc(StringTable5.Lookup(-844986422), Registry6.Defaults.enmk);
        entries.guzc(StringTable5.Lookup(-844986402), Registry6.Defaults.enml);
    }

    public override string DisplayName => StringTable5.Lookup(-844952142);

    public override ValueKind3 Code => ValueKind3.title;

    public override bool IsOptional => false;

    public override CssValue Default() => Registry6.Defaults.enap;

    public override Registry2<CssValue> Entries() => entries;

    private static Registry2<CssValue> entries;
}
