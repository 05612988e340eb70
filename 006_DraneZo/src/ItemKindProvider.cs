/// <summary>
/// Describes a keyword-typed named value. It reports a decoded key name, a keyword value type and
/// an initial value, and exposes a registry of five decoded names, each bound to a
/// ValueCatalog.Palette entry.
/// </summary>
internal sealed class ItemKindProvider : NamedValueParser
{
    /// <summary>
    /// The static constructor fills this once, and every call returns the same instance, so any
    /// change made through it is seen by all callers.
    /// </summary>
    private static Registry2<CssValue3> values;

    static ItemKindProvider()
    {
        values = new Registry2<CssValue3>();
        values.fauj(StringDecoder2.GetString(1580694298), ValueCatalog.Palette.afwu);
        values.fauj(StringDecoder2.GetString(1580671876), ValueCatalog.Palette.afwv);
        values.fauj(StringDecoder2.GetString(1580694309), ValueCatalog.Palette.afww);
        values.fauj(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.afni);
        values.fauj(StringDecoder2.GetString(1580409899), ValueCatalog.Palette.afvl);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580671993);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Keyword;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        // This is the same palette entry registered fourth in the static constructor.
        return ValueCatalog.Palette.afni;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return values;
    }
}
