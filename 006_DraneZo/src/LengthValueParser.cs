/// <summary>
/// Describes a non-inherited property whose value is a non-negative length, with one registered
/// keyword and LengthDefault as its initial value. ComputeValue first tries ParseOptionalValue and
/// falls back to the base computation when that yields null. If the result is a CssLength or
/// CssLength3 whose float value in its own unit is below zero, ComputeValue throws with that
/// value's CSS text.
/// </summary>
internal sealed class LengthValueParser : ResolverBase4
{
    static Registry2<CssValue3> keywords;

    static LengthValueParser()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.LengthDefault);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580378589);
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
        return ValueCatalog.Palette.LengthDefault;
    }

    public override Registry2<CssValue3> GetKeywordMap()
    {
        return keywords;
    }

    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        var value = ParseOptionalValue(measurement, engine);
        if (value == null)
        {
            value = base.ComputeValue(measurement, engine);
        }

        if (value is NotSupportedWriter num &&
            (num is CssLength || num is CssLength3) &&
            num.GetFloatValue(num.PrimitiveType) < 0f)
        {
            throw CharUtils.DuplicateName(num.CSSText);
        }

        return value;
    }
}
