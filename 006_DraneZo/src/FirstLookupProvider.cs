/// <summary>
/// Keyword property with a fixed table of three names mapped to palette values.
/// </summary>
internal sealed class FirstLookupProvider : NamedValueParser
{
    private static Registry2<CssValue3> keywords;

    /// <summary>
    /// The static table is filled once per type, and every instance shares it, so it must not be
    /// changed after startup.
    /// </summary>
    static FirstLookupProvider()
    {
        keywords = new Registry2<CssValue3>();
        keywords.fauj(StringDecoder2.GetString(1580440342), ValueCatalog.Palette.agay);
        keywords.fauj(StringDecoder2.GetString(1580671747), ValueCatalog.Palette.agaz);
        keywords.fauj(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.afni);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580378710);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Float;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        // The initial value agay is also the first keyword in the table.
        return ValueCatalog.Palette.agay;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return keywords;
    }
}
