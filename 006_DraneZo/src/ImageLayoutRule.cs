/// <summary>
/// Supplies layout rules for a Meta element kind: one named entry maps to Hidden, the default rule
/// is None, and the element is not void.
/// </summary>
internal sealed class ImageLayoutRule : CodecBase
{
    private static Registry2<CssValue> _rules;

    static ImageLayoutRule()
    {
        _rules = new Registry2<CssValue>();
        _rules.Add(StringTable5.Lookup(-844740210), Registry6.Defaults.Hidden);
    }

    public override string ElementName()
        => StringTable5.Lookup(-844736707);
    public override ValueKind3 ElementKind() => ValueKind3.Meta;
    public override bool IsVoid() => false;

    public override CssValue GetDefaultRule()
    {
        return Registry6.Defaults.None;
    }

    public override Registry2<CssValue> GetRuleTable()
    {
        return _rules;
    }

    public override CssValue ComputeRule(Element6 element, ParseContext context, DataType2 dataType, CssStyleDeclaration declaration, CssValue inherited, int index)
    {
        CssValue position = context.ResolveValue(element, dataType, context.GetProperty(ValueKind3.ContentType));

        // Any positioning or float-related value resolved from the ContentType property
        // short-circuits to a zero length.
        if( position == Registry6.Defaults.Absolute 
            || position == Registry6.Defaults.Fixed 
            || position == Registry6.Defaults.Sticky
            || position == Registry6.Defaults.Float
            || position == Registry6.Defaults.Left
            || position == Registry6.Defaults.Right
            || position == Registry6.Defaults.Both)
        {
            return new LengthValue3(0f, 5);
        }

        ElementRecord record = declaration.GetEntry(index);

        // When no specified entry exists at this index, the value comes from the Name property if
        // the declaration's Type is Auto, and from Content otherwise; only specified entries reach
        // the base computation.
        if ( record == null || record.IsSpecified() == false)
        {
            ValueKind3 kind = (declaration.GetValue(ValueKind3.Type) == Registry6.Defaults.Auto) ? ValueKind3.Name : ValueKind3.Content;
            CssValue value = context.ResolveValue(element, dataType, context.GetProperty(kind));
            return value;
        }

        return base.ComputeRule(element, context, dataType, declaration, inherited, index);
    }
}
