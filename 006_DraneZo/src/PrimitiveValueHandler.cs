/// <summary>
/// Describes an inherited property of kind FontSizeAdjust whose initial value and sole keyword both
/// map to Palette.None. ComputeValue returns the base result unchanged unless it is one kind of
/// CssLength3 value, which it rejects.
/// </summary>
internal sealed class PrimitiveValueHandler : ResolverBase4
{
    private static Registry2<CssValue3> keywords;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580691674);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.FontSizeAdjust;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.None;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }

    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        var value = base.ComputeValue(measurement, engine);
        // Only values with CSSValueType 1 are inspected, and among those PrimitiveType 23 passes
        // untouched. A CssLength3 whose PrimitiveType isn't 1 throws the exception
        // CharUtils.DuplicateName builds from its CSS text, while other value classes pass
        // through.
        if (value.CSSValueType is 1)
        {
            if (((CssPrimitiveValue)value).PrimitiveType is not 23)
            {
                var length = value as CssLength3;
                if (length != null && length.PrimitiveType != 1)
                {
                    throw CharUtils.DuplicateName(length.CSSText);
                }
            }
        }

        return value;
    }

    static PrimitiveValueHandler()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.None);
    }
}
