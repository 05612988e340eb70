/// <summary>
/// Resolves a keyword style property that is not inherited and starts as Normal. It knows one
/// keyword, also mapped to Normal, in a static registry built once and shared by all callers.
/// </summary>
internal sealed class KeywordPropertyResolver : ResolverBase4
{
    private static Registry2<CssValue3> keywords;
    static KeywordPropertyResolver()
    {
        KeywordPropertyResolver.keywords = new Registry2<CssValue3>();
        KeywordPropertyResolver.keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Normal);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580380056);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Keyword;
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
        return KeywordPropertyResolver.keywords;
    }

    /// <summary>
    /// The optional parse comes first, with the base computation used only on null. Any negative
    /// CssLength or CssLength3 then throws via CharUtils.DuplicateName with its CSS text, while
    /// zero and other value types are returned unchanged.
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
