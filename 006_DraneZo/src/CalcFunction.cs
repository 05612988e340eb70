/// <summary>
/// Validates and resolves a non-inherited Calc-kind property. ComputeValue lets the base class
/// build the value and then throws for two kinds of result. ResolveValue first checks the element's
/// CalcMode value and may return a fixed value instead of resolving the declared one.
/// </summary>
internal sealed class CalcFunction : ResolverBase4
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580692217);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Calc;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.CalcInitial;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return ValueCatalog.Lookups.Shared.CalcKeywords;
    }

    public override CssValue3 ComputeValue(IMeasurement property, StyleEngine engine)
    {
        CssValue3 value = base.ComputeValue(property, engine);
        // A value whose CSSValueType is 1 and whose PrimitiveType is 2 is refused outright by
        // throwing, before any length check runs.
        if (value.CSSValueType == 1 && ((CssPrimitiveValue)value).PrimitiveType == 2)
        {
            throw CharUtils.DuplicateName(value.CSSText);
        }

        NotSupportedWriter primitive = value as NotSupportedWriter;
        // Only CssLength and CssLength3 values are range-checked. Other NotSupportedWriter values
        // pass through unchanged.
        if (primitive != null && (primitive is CssLength || primitive is CssLength3))
        {
            // The value is read in its own primitive type, so no unit conversion happens. A length
            // of -1 throws, while 0 and any positive value are returned.
            if (primitive.GetFloatValue(primitive.PrimitiveType) < 0f)
            {
                throw CharUtils.DuplicateName(primitive.CSSText);
            }
        }

        return value;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine,
        TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int availableSpace)
    {
        // The CalcMode value is computed for the same element and boundary, so this property's
        // result depends on that one.
        CssValue3 cssValue = engine.ComputeValue(element, boundary,
            engine.GetPropertyIndex(ValueKind2.CalcMode));

        // The comparison uses ==, against exactly two catalog entries. Either match returns
        // Standard2 and ignores the declared value and the available space.
        if (ValueCatalog.Palette.InitialKeyword == cssValue || ValueCatalog.Palette.AlternateKeyword == cssValue)
        {
            return ValueCatalog.Palette.Standard2;
        }

        return base.ResolveValue(element, engine, boundary, declaration, value, availableSpace);
    }
}
