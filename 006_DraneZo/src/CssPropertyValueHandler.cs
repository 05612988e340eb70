/// <summary>
/// Describes a non-inherited property with type code 217, initial value Palette.Medium, and keyword
/// identifiers for Thin, Medium and Thick. ComputeValue rejects negative primitive values other
/// than type 23. ResolveValue first looks up the computed value of property type 216 on the same
/// element.
/// </summary>
internal sealed class CssPropertyValueHandler : ResolverBase4
{
    private static Registry2<CssValue3> identifiers;

    static CssPropertyValueHandler()
    {
        identifiers = new Registry2<CssValue3>();
        identifiers.Add(StringDecoder2.GetString(1580679294), Palette.Thin);
        identifiers.Add(StringDecoder2.GetString(1580679283), Palette.Medium);
        identifiers.Add(StringDecoder2.GetString(1580679174), Palette.Thick);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580377528);
    }

    public override ValueKind2 GetValueType()
    {
        return (ValueKind2)217;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return Palette.Medium;
    }

    public override Registry2<CssValue3> GetIdentifiers()
    {
        return identifiers;
    }

    public override CssValue3 ComputeValue(IMeasurement unit, StyleEngine engine)
    {
        CssValue3 value = base.ComputeValue(unit, engine);
        if (value.CSSValueType == 1)
        {
            CssPrimitiveValue primitive = (CssPrimitiveValue)(object)value;
            // Primitive type 23 skips the sign check. For any other primitive, a GetFloatValue(1)
            // result below zero throws the exception built by CharUtils.DuplicateName from the
            // value text.
            if (primitive.PrimitiveType != 23)
            {
                if (primitive.GetFloatValue(1) < 0f)
                {
                    throw CharUtils.DuplicateName(value.CSSText);
                }
            }
        }

        return value;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        CssValue3 style = engine.ComputeValue(element, boundary, engine.GetPropertyIndex((ValueKind2)216));
        // When the type-216 value equals None or Hidden, Standard2 is returned without resolving
        // this property's own value.
        if ((CssValue3)Palette.None == style || (CssValue3)Palette.Hidden == style)
        {
            return Palette.Standard2;
        }

        return base.ResolveValue(element, engine, boundary, declaration, value, index);
    }
}
