/// <summary>
/// Describes one named option whose allowed values come from a static registry of five decoded
/// names, each bound to a ValueCatalog.Palette entry.
/// </summary>
internal sealed class PrimaryOptionSet : NamedValueParser
{
    private static Registry2<CssValue3> values;

    /// <summary>
    /// Runs once for the type, so every instance shares the one registry that the last override
    /// returns.
    /// </summary>
    static PrimaryOptionSet()
    {
        values = new Registry2<CssValue3>();
        values.fauj(StringDecoder2.GetString(1580722376), ValueCatalog.Palette.afrk);
        values.fauj(StringDecoder2.GetString(1580722396), ValueCatalog.Palette.afrl);
        values.fauj(StringDecoder2.GetString(1580722214), ValueCatalog.Palette.afri);
        values.fauj(StringDecoder2.GetString(1580722229), ValueCatalog.Palette.afrj);
        values.fauj(StringDecoder2.GetString(1580410121), ValueCatalog.Palette.aful);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580378861);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.PrimaryOption;
    }

    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    /// <summary>
    /// The default is afrk, the value bound to the first registered name.
    /// </summary>
    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.afrk;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return values;
    }
}
