/// <summary>
/// Describes an inherited property of kind CaseSensitive whose initial value is
/// ValueCatalog.Palette.DefaultMode and whose keywords come from one static registry. The static
/// constructor builds that registry once, and every GetKeywords call returns the same instance.
/// </summary>
internal sealed class CaseSensitiveDescriptor : NamedValueParser
{
    private static Registry2<CssValue3> keywords;

    static CaseSensitiveDescriptor()
    {
        keywords = new Registry2<CssValue3>();
        // Six decoded names each map to a shared palette value; DefaultMode is also the value
        // GetInitialValue returns.
        keywords.Add(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.CommonKeyword);
        keywords.Add(StringDecoder2.GetString(1580409332), ValueCatalog.Palette.DefaultMode);
        keywords.Add(StringDecoder2.GetString(1580409226), ValueCatalog.Palette.Mode2);
        keywords.Add(StringDecoder2.GetString(1580409241), ValueCatalog.Palette.Mode3);
        keywords.Add(StringDecoder2.GetString(1580409235), ValueCatalog.Palette.Mode4);
        keywords.Add(StringDecoder2.GetString(1580409255), ValueCatalog.Palette.Mode5);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580378774);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.CaseSensitive;
    }

    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.DefaultMode;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
