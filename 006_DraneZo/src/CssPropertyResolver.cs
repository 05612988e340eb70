/// <summary>
/// Describes the background-origin property: its default is the padding box, computed lengths and
/// percentages may not be negative, and a value that was not declared is derived from the Clip
/// entry of the same declaration.
/// </summary>
internal sealed class CssPropertyResolver : ColorValueBase
{
    public override string GetTagName()
    {
        return "background-origin";
    }

    public override ValueKind3 GetNodeKind()
    {
        return ValueKind3.Origin;
    }

    public override bool IsEmptyElement()
    {
        return false;
    }

    public override CssValue GetDefaultStyle()
    {
        return Registry6.Defaults.PaddingBox;
    }

    public override CssValue ResolveComputed(Token4 min, ParseContext tokens)
    {
        CssValue laxVal = base.ResolveComputed(min, tokens);
        // Only percentage and length values are range-checked: a value of -5 in its own unit
        // throws, while 0 passes.
        if (laxVal is ComputedValue computed && computed != null && (computed is PercentageValue2 || computed is LengthValue3) && computed.GetFloatValue(computed.PrimitiveType) < 0.0)
        {
            throw ParseErrors.InvalidValue(computed.CSSText);
        }
        return laxVal;
    }

    public override CssValue ResolveChild(Element6 p, ParseContext pv, DataType2 boundaryWidth, CssStyleDeclaration sd, CssValue defaultValue, int valueType)
    {
        ElementRecord propertyDeclaration = sd.GetEntry(valueType);
        // A missing or non-explicit entry falls back to a box chosen from Clip rather than to
        // defaultValue.
        if (propertyDeclaration == null || !propertyDeclaration.IsExplicit())
        {
            ValueKind3 s;
            // Clip equal to the None default selects BorderBox; any other Clip value selects
            // PaddingBox.
            if (sd.GetValue(ValueKind3.Clip) == Registry6.Defaults.None)
            {
                s = ValueKind3.BorderBox;
            }
            else
            {
                s = ValueKind3.PaddingBox;
            }
            return pv.generateValue(p, boundaryWidth, pv.getExpressionList(s));
        }
        return base.ResolveChild(p, pv, boundaryWidth, sd, defaultValue, valueType);
    }
}
