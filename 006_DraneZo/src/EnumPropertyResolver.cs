/// <summary>
/// Resolves an enumerated style property that is not inherited and starts as Normal. It has three
/// keywords mapped to Normal, Start and End. The keyword registry is built once in the static
/// constructor, and the same instance is returned to every caller.
/// </summary>
internal sealed class EnumPropertyResolver : ResolverBase4
{
    private static Registry2<CssValue3> keywords;
    static EnumPropertyResolver()
    {
        var registry = new Registry2<CssValue3>();
        registry.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Normal);
        registry.Add(StringDecoder2.GetString(1580410994), ValueCatalog.Palette.Start);
        registry.Add(StringDecoder2.GetString(1580410908), ValueCatalog.Palette.End);
        EnumPropertyResolver.keywords = registry;
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580724628);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Enumerated;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Normal;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return EnumPropertyResolver.keywords;
    }

    /// <summary>
    /// An optional-value parse is tried first, and the base computation runs only when it yields
    /// null. A resulting CssLength or CssLength3 with a negative value is rejected by throwing the
    /// exception CharUtils.DuplicateName builds from its CSS text. For example, -2 throws and 0
    /// passes.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        CssValue3 value = ParseOptionalValue(measurement, engine);
        if (value == null)
        {
            value = base.ComputeValue(measurement, engine);
        }

        NotSupportedWriter primitive = value as NotSupportedWriter;
        if (primitive != null)
        {
            if (primitive is CssLength || primitive is CssLength3)
            {
                if (primitive.GetFloatValue(primitive.PrimitiveType) < 0)
                {
                    throw CharUtils.DuplicateName(primitive.CSSText);
                }
            }
        }

        return value;
    }
}
