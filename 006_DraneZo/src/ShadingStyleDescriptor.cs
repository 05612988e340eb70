/// <summary>
/// Describes a non-inherited shading property whose initial value is Palette.Maximum; it reads a
/// numeric amount and clamps it when resolving.
/// </summary>
internal sealed class ShadingStyleDescriptor : ValueParserBase
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580379488);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Shading;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Maximum;
    }

    /// <summary>
    /// The first 16-bit tag selects how to read the value: 13 reads an integer, 14 reads a single,
    /// and 66 hands the measurement to CssValue2.ParseValue. Any other tag throws.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        short unitType = measurement.GetInt16();
        if (unitType == 13)
        {
            return new CssLength3(measurement.GetInt32(), 1);
        }
        if (unitType == 14)
        {
            return new CssLength3(measurement.GetSingle(), 1);
        }
        if (unitType == 66)
        {
            return CssValue2.ParseValue(measurement);
        }
        throw CharUtils.InvalidValue(measurement.GetInt16());
    }

    /// <summary>
    /// Amounts below 0 resolve to Palette.Standard2 and amounts above 1 to Palette.Maximum. So 1.5
    /// becomes Maximum and 0.4 stays as the length.
    /// </summary>
    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        CssLength3 length = (CssLength3)base.ResolveValue(element, engine, boundary, declaration, value, index);
        float amount = length.GetFloatValue(length.PrimitiveType);
        if (amount < 0f)
        {
            return ValueCatalog.Palette.Standard2;
        }
        if (amount > 1f)
        {
            return ValueCatalog.Palette.Maximum;
        }
        return length;
    }
}
