/// <summary>
/// Describes a non-inherited property of kind BackgroundAttachment with two keywords, mapped to
/// Palette.Fixed and Palette.Scroll. Its initial value, Scroll, is therefore one of its own
/// keywords.
/// </summary>
internal sealed class PairValueHandler : NamedValueParser
{
    private static Registry2<CssValue3> keywords;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580680364);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.BackgroundAttachment;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Scroll;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }

    /// <summary>
    /// The static constructor fills the registry before the type is first used, so GetKeywords
    /// never returns null.
    /// </summary>
    static PairValueHandler()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580457781), ValueCatalog.Palette.Fixed);
        keywords.Register(StringDecoder2.GetString(1580681050), ValueCatalog.Palette.Scroll);
    }
}
