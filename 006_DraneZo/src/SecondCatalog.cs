/// <summary>
/// Describes a non-inherited named value that accepts two keywords, the palette's shared Common
/// value and its second default, and starts at that second default. The static constructor builds
/// the keyword registry once, and all instances share it.
/// </summary>
internal sealed class SecondCatalog : NamedValueParser
{
    private static Registry2<CssValue3> keywords;

    static SecondCatalog()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Common);
        keywords.Add(StringDecoder2.GetString(1580409541), ValueCatalog.Palette.SecondDefault);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580376915);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.SecondCatalog;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.SecondDefault;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
