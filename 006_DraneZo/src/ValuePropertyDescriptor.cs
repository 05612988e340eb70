/// <summary>
/// Describes a non-inherited, non-negative length property whose initial value is the palette
/// default, which one registered keyword also maps to. ComputeValue first tries the optional-value
/// parse and falls back to the base computation when that returns null. If the result is a length
/// of either listed kind with a negative number, it throws with the value's text. Otherwise the
/// result is returned unchanged.
/// </summary>
internal sealed class ValuePropertyDescriptor : ResolverBase4
{
    private static Registry2<CssValue3> keywords;

    static ValuePropertyDescriptor()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.DefaultValue);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580378422);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.NonNegativeLength;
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

    public override CssValue3 ComputeValue(IMeasurement value, StyleEngine engine)
    {
        CssValue3 result = ParseOptionalValue(value, engine);
        if (result == null)
        {
            result = base.ComputeValue(value, engine);
        }
        NotSupportedWriter primitive = result as NotSupportedWriter;
        if (primitive != null)
        {
            if (primitive is CssLength || primitive is CssLength3)
            {
                if (primitive.GetFloatValue(primitive.PrimitiveType) < 0f)
                {
                    throw CharUtils.DuplicateName(primitive.CSSText);
                }
            }
        }
        return result;
    }
}
