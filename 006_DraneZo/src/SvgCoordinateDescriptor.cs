/// <summary>
/// Describes a number-valued property that reports IsEmptyElement as true and defaults to the
/// registry's NumberDefault. ParseValue lets the base parse the value first, and when that produces
/// a PrimitiveValue it accepts only primitive type code 1 with a float value, read with unit code
/// 1, of at least 1. For example, a value of 0.5 passes the type check but fails the bound, and
/// ErrorFactory.InvalidValue is thrown with its CSS text. A value of exactly 1 is accepted.
/// </summary>
internal sealed class SvgCoordinateDescriptor : ProviderBase
{
    public override string GetTagName()
    {
        return StringTable.Get(-293547935);
    }

    public override ColumnKind GetNodeKind()
    {
        return ColumnKind.NumberProperty;
    }

    public override bool IsEmptyElement()
    {
        return true;
    }

    public override CssValue GetDefaultElement()
    {
        return TypeRegistry.CssNamedValues.NumberDefault;
    }

    public override CssValue ParseValue(IAttributeValue value, BindingContext context)
    {
        PrimitiveValue result = base.ParseValue(value, context) as PrimitiveValue;
        if (result != null)
        {
            if (result.PrimitiveType != 1)
            {
                throw ErrorFactory.InvalidValue(result.CSSText);
            }
            if (result.GetFloatValue(1) < 1f)
            {
                throw ErrorFactory.InvalidValue(result.CSSText);
            }
        }
        return result;
    }
}
