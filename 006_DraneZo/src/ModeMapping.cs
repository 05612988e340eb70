/// <summary>
/// Resolver for one keyed value that supplies its name, value kind 99 and initial value. The static
/// constructor fills a shared registry once, pairing seven decoded names with ValueCatalog.Palette
/// entries. __nfadff5bf2873f82e5cdd3424 hands that same registry to every caller.
/// </summary>
internal sealed class ModeMapping : ResolverBase4
{
    private static Registry2<CssValue3> valueMap;

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580376970);
    }

    public override ValueKind2 GetValueType()
    {
        return (ValueKind2)99;
    }

    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.afos;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return valueMap;
    }

    /// <summary>
    /// The initial value afos is also the registry's fourth entry, so the default is one of the
    /// mapped names.
    /// </summary>
    static ModeMapping()
    {
        valueMap = new Registry2<CssValue3>();
        valueMap.fauj(StringDecoder2.GetString(1580457523), ValueCatalog.Palette.afop);
        valueMap.fauj(StringDecoder2.GetString(1580691475), ValueCatalog.Palette.afoq);
        valueMap.fauj(StringDecoder2.GetString(1580457665), ValueCatalog.Palette.afor);
        valueMap.fauj(StringDecoder2.GetString(1580457680), ValueCatalog.Palette.afos);
        valueMap.fauj(StringDecoder2.GetString(1580457304), ValueCatalog.Palette.afot);
        valueMap.fauj(StringDecoder2.GetString(1580454837), ValueCatalog.Palette.afou);
        valueMap.fauj(StringDecoder2.GetString(1580691494), ValueCatalog.Palette.afov);
    }
}
