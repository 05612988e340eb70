/// <summary>
/// Describes an inherited named value whose keyword registry maps three keywords to palette values.
/// Its starting value is the palette's first default. The static constructor fills the shared
/// registry once for the type, and every instance returns that same registry.
/// </summary>
internal sealed class FirstCatalog : NamedValueParser
{
    private static Registry2<CssValue3> keywords;

    static FirstCatalog()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.FirstAlternative);
        keywords.Add(StringDecoder2.GetString(1580409614), ValueCatalog.Palette.FirstDefault);
        keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Common);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580380111);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.FirstCatalog;
    }

    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.FirstDefault;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
