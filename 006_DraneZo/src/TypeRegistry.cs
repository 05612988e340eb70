/// <summary>
/// Parses a non-inherited style value of kind BackgroundAttachment whose initial value is
/// DefaultKeyword. Its accepted keywords come from a static registry of two entries.
/// </summary>
internal sealed class TypeRegistry : NamedValueParser
{
    private static readonly Registry2<CssValue3> Keywords;

    /// <summary>
    /// Runs once per type. GetKeywords hands this same shared registry to every caller.
    /// </summary>
    static TypeRegistry()
    {
        Keywords = new Registry2<CssValue3>();
        // The two keyword strings come from StringDecoder2 and map to DefaultKeyword and
        // AlternateKeyword.
        Keywords.Add(StringDecoder2.GetString(1580579277), ValueCatalog.Palette.DefaultKeyword);
        Keywords.Add(StringDecoder2.GetString(1580664456), ValueCatalog.Palette.AlternateKeyword);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580377831);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.BackgroundAttachment;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.DefaultKeyword;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return Keywords;
    }
}
