/// <summary>
/// Describes one CSS property: a fixed display name and value kind, no inheritance, and an initial
/// value that is also the only entry in its static lookup table. Its value hook lets the base class
/// produce a value, then limits primitive results to two primitive types.
/// </summary>
internal sealed class CssPropertyHandler : PropertyDescriptorBase
{
    private static readonly LookupTable<CssValue> initialValues;

    static CssPropertyHandler()
    {
        // Built once per type, with a single entry mapping a table key to the same object
        // GetInitialValue returns.
        initialValues = new LookupTable<CssValue>();
        initialValues.fixg(StringTable2.GetString2(2122033471), Defaults2.rbu.elgm);
    }

    public override string GetDisplayName()
    {
        return StringTable2.GetString2(2121999254);
    }

    public override ValueKind GetValueKind()
    {
        return (ValueKind)104;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue GetInitialValue()
    {
        return Defaults2.rbu.elgm;
    }

    public override LookupTable<CssValue> __nb4bf8896860c16dec4ace73c()
    {
        return initialValues;
    }

    public override CssValue __nda4824ecda22a16509f8b61c(PropertyInfo2 property, Context context)
    {
        CssValue value = base.__nda4824ecda22a16509f8b61c(property, context);
        // Only values with CSSValueType 1 are checked, and they are cast to PrimitiveValue.
        // Primitive types 23 and 1 pass through; any other type, such as 5, throws the error built
        // from the property.
        if (value.CSSValueType == 1)
        {
            PrimitiveValue primitive = (PrimitiveValue)value;
            if (primitive.PrimitiveType == 23)
            {
                return value;
            }

            if (primitive.PrimitiveType != 1)
            {
                throw ErrorFactory.gawe(property);
            }
        }

        return value;
    }
}
