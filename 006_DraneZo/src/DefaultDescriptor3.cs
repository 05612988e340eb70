/// <summary>
/// Descriptor with a single keyword
/// </summary>
internal sealed class DefaultDescriptor3 : ResolverBase4
{
    /// <summary>
    /// Keywords
    /// </summary>
    private static readonly Registry2<CssValue3> keywords;

    /// <summary>
    /// Built once per type: its only keyword, a decoded name, maps to the palette's NoneValue.
    /// </summary>
    static DefaultDescriptor3()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.NoneValue);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580378133);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Descriptor;
    }

    public override bool IsInherited()
    {
        return false;
    }

    /// <summary>
    /// The initial value is Standard2, not the NoneValue that the single registered keyword maps
    /// to.
    /// </summary>
    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Standard2;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
