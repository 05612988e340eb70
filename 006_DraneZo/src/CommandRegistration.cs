/// <summary>
/// Describes one non-inherited, keyword-valued entry whose initial value is
/// ValueCatalog.Palette.Default. The static constructor registers a single keyword mapped to that
/// same default, and GetKeywords returns that one shared registry.
/// </summary>
internal sealed class CommandRegistration : IdentifierValueParserBase
{
    private static Registry2<CssValue3> keywords = new Registry2<CssValue3>();

    static CommandRegistration()
    {
        keywords.Register(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.Default);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580654738);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Keyword;
    }

    public override bool IsInherited()
    {
        return false;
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
