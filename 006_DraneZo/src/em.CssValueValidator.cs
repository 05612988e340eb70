/// <summary>
/// Resolves a non-inherited property whose only keyword maps to Palette.None, which is also its
/// initial value. ComputeValue takes the base result and checks it only when CSSValueType is 1; it
/// casts such values to CssPrimitiveValue. If the primitive type is not 23, and the value is a
/// NotSupportedWriter but not a CssValue2, it throws the error from CharUtils.DuplicateName with
/// the value's CSS text. The only exception is primitive type 1 on a value that is not a
/// CssLength3. Example: a CssLength3 of type 1 throws, while any other NotSupportedWriter of type 1
/// is returned.
/// </summary>
internal sealed class CssValueValidator : ResolverBase4
{
    private static Registry2<CssValue3> keywords;

    static CssValueValidator()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.None);
    }

    public override string GetKeyName() => StringDecoder2.GetString(1580724666);

    public override ValueKind2 GetValueType() => ValueKind2.I;

    public override bool IsInherited() => false;

    public override CssValue3 GetInitialValue() => ValueCatalog.Palette.None;

    public override Registry2<CssValue3> GetValueMap() => keywords;

    public override CssValue3 ComputeValue(
      IMeasurement measurement,
      StyleEngine engine)
    {
        CssValue3 value = base.ComputeValue(measurement, engine);
        if (value.CSSValueType == 1)
        {
            if (((CssPrimitiveValue)value).PrimitiveType != 23)
            {
                NotSupportedWriter primitive = value as NotSupportedWriter;
                if (primitive != null && !(primitive is CssValue2))
                {
                    if (primitive.PrimitiveType != 1 || primitive is CssLength3)
                        throw CharUtils.DuplicateName(primitive.CSSText);
                }
            }
        }
        return value;
    }
}
