/// <summary>
/// Turns a measurement into a length value with unit code 1 and clamps its resolved number to the
/// range 0 through 1. ComputeValue branches on a 16-bit tag: 13 reads an Int32, 14 reads a Single,
/// 66 defers to CssValue2.ParseValue, and any other tag throws. The value is not inherited, and its
/// initial value is Palette.Maximum.
/// </summary>
internal sealed class FloatValueConverter2 : ValueParserBase {
    public override string
        GetKeyName() => StringDecoder2
        .GetString(1580378549);
    public override ValueKind2
        GetValueType() => ValueKind2.Opacity;
    public override bool
        IsInherited() => false;
    public override CssValue3
        GetInitialValue() =>
        ValueCatalog
        .Palette
        .Maximum;
    public override CssValue3
        ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        switch (measurement.GetInt16())
        {
            case 13:
                return new CssLength3(measurement
                    .GetInt32(), 1);
            case 14:
                return new CssLength3(measurement.GetSingle(), 1);
            case 66:
                return CssValue2.ParseValue(measurement);
        }
        throw CharUtils.InvalidValue(measurement.GetInt16());
    }
    public override CssValue3
        ResolveValue(Element6 element, StyleEngine engine,
        TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        // The cast expects the base result to be a CssLength3 and throws InvalidCastException for
        // anything else.
        CssLength3 length = (CssLength3)base
            .ResolveValue(element, engine, boundary, declaration, value, index);
        float number = length.GetFloatValue(
            length.PrimitiveType);
        // Example: 1.5 resolves to Palette.Maximum and -0.2 to Standard2, while 0, 1 and
        // everything between come back unchanged. NaN fails both comparisons, so it is also
        // returned unchanged.
        if (number < 0f)
        {
            return ValueCatalog.Palette.Standard2;
        }
        else if (number > 1f)
        {
            return ValueCatalog.Palette.Maximum;
        }
        return length;
    }
}
