/// <summary>
/// Defines a non-inherited palette-keyword property. Both its initial value and its single
/// registered keyword resolve to the palette default. The keyword registry is built once in the
/// static constructor and is shared by every instance.
/// </summary>
internal sealed class PropertyDefinition2 : ResolverBase4
{
    private static Registry2<CssValue3> keywords;

    static PropertyDefinition2()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.DefaultValue);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580377588);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.PaletteKeyword;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.DefaultValue;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
