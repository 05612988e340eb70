/// <summary>
/// Handles the color space filter style property.
/// </summary>
internal sealed class ColorSpaceFilter : ResolverBase4
{
    /// <summary>
    /// Keyword table shared by every instance and handed out as is by GetKeywords; the static
    /// constructor fills it once, before first use.
    /// </summary>
    private static Registry2<CssValue3> keywords;

    static ColorSpaceFilter()
    {
        // Three keywords are registered, each mapped to a Palette value; the one mapped to Auto is
        // also the initial value.
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580696434), ValueCatalog.Palette.Auto);
        keywords.Add(StringDecoder2.GetString(1580666349), ValueCatalog.Palette.Srgb);
        keywords.Add(StringDecoder2.GetString(1580666362), ValueCatalog.Palette.LinearRgb);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580671911);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.ColorInterpolationFilters;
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
        return keywords;
    }
}
