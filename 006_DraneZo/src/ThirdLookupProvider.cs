/// <summary>
/// Border-collapse keyword property with two accepted names; unlike the two similar providers its
/// flag override returns true.
/// </summary>
internal sealed class ThirdLookupProvider : NamedValueParser
{
    private static Registry2<CssValue3> keywords;

    /// <summary>
    /// The table is built once in the static constructor and is shared by every instance.
    /// </summary>
    static ThirdLookupProvider()
    {
        keywords = new Registry2<CssValue3>();
        keywords.fauj(StringDecoder2.GetString(1580457336), ValueCatalog.Palette.agpu);
        keywords.fauj(StringDecoder2.GetString(1580457322), ValueCatalog.Palette.agpv);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580376305);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.BorderCollapse;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        // The default agpu is the first registered keyword.
        return ValueCatalog.Palette.agpu;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return keywords;
    }
}
