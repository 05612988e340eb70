/// <summary>
/// Describes a line-height style property that is not inherited and starts as Auto. It has one
/// keyword mapped to Auto in a registry built once statically. ComputeValue is not overridden, so
/// ResolverBase4 computes the values.
/// </summary>
internal sealed class LineHeightResolver : ResolverBase4
{
    private static Registry2<CssValue3> keywords;
    static LineHeightResolver()
    {
        LineHeightResolver.keywords = new Registry2<CssValue3>();
        LineHeightResolver.keywords.Add(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.Auto);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580719325);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.LineHeight;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Auto;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return LineHeightResolver.keywords;
    }
}
