/// <summary>
/// Evaluator of background-size Property
/// </summary>
internal sealed class CssPropertyDefinition2 : ResolverBase4
{
    /// <inheritdocs/>
    public override string GetKeyName()
    {
        return "background-size";
    }

    /// <inheritdocs/>
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.BackgroundSize;
    }

    /// <inheritdocs/>
    public override bool IsInherited()
    {
        return false;
    }

    /// <inheritdocs/>
    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Auto;
    }

    /// <inheritdocs/>
    public override Registry2<CssValue3> GetAllowedValues()
    {
        return ValueCatalog.Lookups.Sizes.BackgroundSize;
    }

    /// <inheritdocs/>
    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        // Validation runs on the value the base class computes. Both checks below reject a value
        // by throwing the exception that CharUtils.DuplicateName builds from the offending CSS
        // text.
        CssValue3 value = base.ComputeValue(measurement, engine);

        if (value.CSSValueType == 1)
        {
            // A primitive value whose primitive type is 2 is refused outright.
            if (((CssPrimitiveValue)value).PrimitiveType == 2)
            {
                throw CharUtils.DuplicateName(value.CSSText);
            }
        }

        NotSupportedWriter primitive = value as NotSupportedWriter;
        if (primitive != null)
        {
            // Only the two length types are range-checked. A negative float, read in the value's
            // own unit, is refused, while zero passes.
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

    /// <inheritdocs/>
    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 prev, int index)
    {
        // The element's background-image is computed first. If it equals the inherit or initial
        // keyword under CssValue3's value equality, background-size resolves to Standard2 instead
        // of its own declaration.
        CssValue3 image = engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.BackgroundImage));
        if (ValueCatalog.Palette.Inherit == image || ValueCatalog.Palette.Initial == image)
        {
            return ValueCatalog.Palette.Standard2;
        }
        return base.ResolveValue(element, engine, boundary, declaration, prev, index);
    }
}
