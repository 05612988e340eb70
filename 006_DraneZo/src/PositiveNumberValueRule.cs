/// <summary>
/// Style property whose value is a number not less than one.
/// </summary>
internal sealed class PositiveNumberValueRule : ValueParserBase
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580379008);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Widows;
    }

    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Two;
    }

    /// <summary>
    /// A primitive result must have primitive type code 1 and a value of at least 1, otherwise
    /// CharUtils.DuplicateName is thrown with its CSS text. For example, 0.5 fails while 1 and 2.5
    /// pass, since fractions are not rejected. Non-primitive results pass unchecked.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        CssValue3 computed = base.ComputeValue(measurement, engine);
        NotSupportedWriter value = computed as NotSupportedWriter;
        if (value != null)
        {
            if (value.PrimitiveType != 1)
            {
                throw CharUtils.DuplicateName(value.CSSText);
            }
            if (value.GetFloatValue(1) < 1f)
            {
                throw CharUtils.DuplicateName(value.CSSText);
            }
        }
        return computed;
    }
}
