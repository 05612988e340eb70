/// <summary>
/// Describes a non-inherited property of kind DefaultFormat whose initial value is
/// ValueCatalog.Palette.Standard2. Its one keyword maps to Palette.Alternate, and the keyword table
/// is built once in the static constructor and shared by every instance.
/// </summary>
[System.Serializable]
internal sealed class DefaultFormatRule : ResolverBase4
{
    private static readonly Registry2<CssValue3> keywords;

    static DefaultFormatRule()
    {
        keywords = new Registry2<CssValue3>();

        keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Alternate);
    }
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580379846);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.DefaultFormat;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Standard2;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
