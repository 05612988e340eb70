/// <summary>
/// Keyword property for box sizing with two accepted names.
/// </summary>
internal sealed class SecondLookupProvider : NamedValueParser
{
    private static Registry2<CssValue3> keywords;

    /// <summary>
    /// The shared table is built once for the type; an input matching neither name is not in this
    /// table.
    /// </summary>
    static SecondLookupProvider()
    {
        keywords = new Registry2<CssValue3>();
        keywords.fauj(StringDecoder2.GetString(1580412240), ValueCatalog.Palette.agap);
        keywords.fauj(StringDecoder2.GetString(1580412285), ValueCatalog.Palette.agaq);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580379669);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.BoxSizing;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        // The default agap is the first registered keyword.
        return ValueCatalog.Palette.agap;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return keywords;
    }
}
