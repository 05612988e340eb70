/// <summary>
/// Style property whose value is a non-negative length or a keyword.
/// </summary>
internal sealed class LengthValueRule : ResolverBase4
{
    /// <summary>
    /// Holds the only keyword this rule accepts, mapped to the shared Auto value that
    /// GetInitialValue also returns.
    /// </summary>
    private static readonly Registry2<CssValue3> DefaultValues;

    static LengthValueRule()
    {
        DefaultValues = new Registry2<CssValue3>();
        DefaultValues.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Auto);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580378968);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Width;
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
        return DefaultValues;
    }

    /// <summary>
    /// After the base computation, a CssLength or CssLength3 primitive whose value, read in its own
    /// primitive type, is below zero throws the error from CharUtils.DuplicateName with its CSS
    /// text. Zero passes. Other primitive kinds and non-primitive values are returned unchecked.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        CssValue3 value = base.ComputeValue(measurement, engine);
        NotSupportedWriter primitive = value as NotSupportedWriter;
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
        return value;
    }
}
