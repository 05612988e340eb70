/// <summary>
/// Describes a keyword-valued property that is not inherited and starts as
/// ValueCatalog.Palette.Normal. Its allowed keywords are three StringDecoder2 names mapped to
/// Normal, Option1 and Option2.
/// </summary>
internal sealed class DefaultRegistryEntry : NamedValueParser
{
    private static Registry2<CssValue3> keywords;

    /// <summary>
    /// Runs once, before first use, so every instance shares the same keyword table.
    /// </summary>
    static DefaultRegistryEntry()
    {
        keywords = new Registry2<CssValue3>();

        keywords.Add(StringDecoder2.GetString(1580681050), ValueCatalog.Palette.Normal);
        keywords.Add(StringDecoder2.GetString(1580409599), ValueCatalog.Palette.Option1);
        keywords.Add(StringDecoder2.GetString(1580409587), ValueCatalog.Palette.Option2);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580378410);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Keyword;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Normal;
    }

    /// <summary>
    /// Returns the shared static registry itself, not a copy, so any change made through it reaches
    /// every caller.
    /// </summary>
    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
