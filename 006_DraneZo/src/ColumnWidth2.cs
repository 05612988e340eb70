/// <summary>
/// Describes one non-inherited property of kind ColumnWidth whose keyword and initial value come
/// from shared tables. ResolveValue runs the base parser first, so its extra check only sees values
/// the base accepted, and it checks only percentage or length values. ComputeValue falls back to a
/// column width chosen by writing mode when the style has no entry at the given index or that entry
/// fails its bbdk check; otherwise it defers to the base.
/// </summary>
internal sealed class ColumnWidth2 : ColorValueBase
{
    public override string GetKeyword()
    {
        return StringTable5.Lookup(-844738478);
    }

    public override ValueKind3 GetValueKind()
    {
        return ValueKind3.ColumnWidth;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue GetInitialValue()
    {
        return Registry6.Defaults.emxn;
    }

    public override CssValue ResolveValue(Token4 cssText, ParseContext property)
    {
        CssValue result = base.ResolveValue(cssText, property);
        ComputedValue value = result as ComputedValue;
        if (value != null)
        {
            if (value is PercentageValue2 || value is LengthValue3)
            {
                // A negative result from this check on the value's primitive type makes the parse
                // fail, reporting the value's CSS text.
                if (value.__n46fe45048aebd2d79526922d(value.PrimitiveType) < 0)
                {
                    throw ParseErrors.fapf(value.CSSText);
                }
            }
        }
        return result;
    }

    public override CssValue ComputeValue(Element6 contextParent, ParseContext property, DataType2 valueDescr, CssStyleDeclaration style, CssValue nodeValue, int index)
    {
        ElementRecord cssProperty = style.GetEntry(index);
        if (cssProperty == null || !cssProperty.bbdk())
        {
            ValueKind3 type;
            // Only equality with this stored default selects the horizontal kind; every other
            // writing-mode value selects the vertical one.
            if (style.GetValue(ValueKind3.WritingMode) == Registry6.Defaults.enem)
            {
                type = ValueKind3.HorizontalColumnWidth;
            }
            else
            {
                type = ValueKind3.VerticalColumnWidth;
            }
            return property.eafy(contextParent, valueDescr, property.eaft(type));
        }
        return base.ComputeValue(contextParent, property, valueDescr, style, nodeValue, index);
    }
}
