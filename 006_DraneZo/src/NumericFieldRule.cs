/// <summary>
/// Size rule that rejects negative lengths and, when no value is selected, takes its value from
/// Width or Height depending on writing mode.
/// </summary>
internal sealed class NumericFieldRule : ValueParserBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580724579);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.BlockSize;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Standard2;
    }

    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        NotSupportedWriter primitive = null;
        CssValue3 value = base.ComputeValue(measurement, engine);

        if (value as NotSupportedWriter != null)
        {
            primitive = (NotSupportedWriter)value;
        }

        // Only length primitives are checked; keywords and other value types pass through
        // unchanged.
        if (primitive != null)
        {
            if (primitive is CssLength || primitive is CssLength3)
            {
                // Zero is accepted; -1 of either length type throws with the offending CSS text.
                if (primitive.GetFloatValue(primitive.PrimitiveType) < 0)
                {
                    throw CharUtils.DuplicateName(primitive.CSSText);
                }
            }
        }

        return value;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 parentValue, int propertyId)
    {
        NodeState state = declaration.FindEntryById(propertyId);

        // An explicitly selected declaration wins and takes the normal inherited resolution path.
        if (state != null && state.IsSelected())
        {
            return base.ResolveValue(element, engine, boundary, declaration, parentValue, propertyId);
        }

        // When the writing mode equals aftc the rule follows Height, otherwise Width, so this
        // value tracks the physical dimension matching the flow direction.
        ValueKind2 kind = declaration.GetValueByKey(ValueKind2.WritingMode) == ValueCatalog.Palette.aftc ? ValueKind2.Height : ValueKind2.Width;

        return engine.ComputeValue(element, boundary, engine.GetPropertyIndex(kind));
    }
}
