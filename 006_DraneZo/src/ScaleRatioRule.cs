/// <summary>
/// A style rule that passes when one CSS length property is between 1.5 and 2 times a reference
/// size, inclusive. A declaration without the first property passes automatically.
/// </summary>
internal sealed class ScaleRatioRule : StyleRuleCollector
{
    public ScaleRatioRule()
     : base(StringDecoder2.GetString(1580485164), StringDecoder2.GetString(1580485158))
    {
        SetTitle(StringDecoder2.GetString(1580485171));
    }

    protected override bool IsSatisfiedBy(ICssStyleDeclaration declaration)
    {
        CssPrimitiveValue value;
        double size;
        CssPrimitiveValue reference;
        double ratio, baseSize;
        CssValue3 valueCss = declaration.GetPropertyCssValue(StringDecoder2.GetString(1580725868));
        if (valueCss == (CssValue3)null)
        {
            return true;
        }
        value = (CssPrimitiveValue)(object)valueCss;
        size = value.GetFloatValue(value.PrimitiveType);
        CssValue3 referenceCss = declaration.GetPropertyCssValue(StringDecoder2.GetString(1580726158));
        // With no reference property, sizes are compared against 16.
        baseSize = 16d;
        if (referenceCss != (CssValue3)null)
        {
            reference = (CssPrimitiveValue)(object)referenceCss;
            baseSize = reference.GetFloatValue(reference.PrimitiveType);
            // When the two units differ, both values are measured through ContrastAnalyzer so that
            // they share a scale.
            if (reference.PrimitiveType != value.PrimitiveType)
            {
                size = ContrastAnalyzer.MeasureTextWidth(value, TagKind.Option14);
                baseSize = ContrastAnalyzer.MeasureTextWidth(reference, TagKind.Option14);
            }
        }
        // Type 2 is divided by 100 (175 gives 1.75, which passes), type 3 is used as the ratio
        // directly, and any other type is divided by the base. For example, 24 over 16 gives 1.5
        // and passes, while 36 over 16 gives 2.25 and fails.
        if (value.PrimitiveType == 2)
        {
            ratio = size / 100d;
        }
        else if (value.PrimitiveType == 3)
        {
            ratio = size;
        }
        else
        {
            ratio = size / baseSize;
        }
        return ratio >= 1.5 && ratio <= 2d;
    }
}
