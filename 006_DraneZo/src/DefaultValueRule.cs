/// <summary>
/// Rule whose empty value is the Normal default. Resolve substitutes the computed DefaultSource
/// property of the same element when the given value is null, Normal or Inherit, compared by
/// reference. Any other value is passed on to the base Resolve.
/// </summary>
internal sealed class DefaultValueRule : RunBase
{
    public override string GetLabel()
    {
        return StringTable5.Lookup(-844704470);
    }

    public override ValueKind3 GetCategory()
    {
        return ValueKind3.DefaultRule;
    }

    public override bool IsReserved()
    {
        return false;
    }

    public override CssValue GetEmptyValue()
    {
        return Registry6.Defaults.Normal;
    }

    public override CssValue Resolve(Element6 element, ParseContext context, DataType2 dataType,
        CssStyleDeclaration style, CssValue value, int index)
    {
        if (value == null || Registry6.Defaults.Normal == value || Registry6.Defaults.Inherit == value)
        {
            return context.GetComputedValue(element, dataType, context.GetProperty(ValueKind3.DefaultSource));
        }

        return base.Resolve(element, context, dataType, style, value, index);
    }
}
