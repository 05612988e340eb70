/// <summary>
/// Describes an inheritable, identifier-valued property. Its value is chosen from a fixed keyword
/// registry shared by every instance, and its initial value is the palette Default entry.
/// GetKeywords returns that same static registry, so callers that change it change it for every
/// instance.
/// </summary>
internal sealed class ProviderDescriptor2 : IdentifierValueParserBase
{
    /// <summary>
    /// Filled once by the static constructor, before any member of the class is used.
    /// </summary>
    private static Registry2<CssValue3> keywords;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580378650);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Identifier;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInheritable()
    {
        return true;
    }

    /// <summary>
    /// Registers three keywords, each mapped to a palette value. The first keyword maps to Default,
    /// the same value GetInitialValue returns.
    /// </summary>
    static ProviderDescriptor2()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580718625), ValueCatalog.Palette.Default);
        keywords.Add(StringDecoder2.GetString(1580691475), ValueCatalog.Palette.Option1);
        keywords.Add(StringDecoder2.GetString(1580668665), ValueCatalog.Palette.Option2);
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Default;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
