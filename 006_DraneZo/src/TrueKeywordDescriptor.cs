/// <summary>
/// Describes the true keyword to the CSS value parser. It is truthy, its category is
/// ValueKind3.True, and both its default value and its only lookup entry are
/// Registry6.Defaults.emyt. ParseValue maps the false default onto the true default and rejects
/// negative lengths and percentages.
/// </summary>
internal sealed class TrueKeywordDescriptor : CodecBase
{
    /// <summary>
    /// Shared by all instances and filled once, with a single entry, in the static constructor.
    /// </summary>
    private static Registry2<CssValue> lookup;

    static TrueKeywordDescriptor()
    {
        lookup = new Registry2<CssValue>();
        lookup.guzc(StringTable5.Lookup(-844725559), Registry6.Defaults.emyt);
    }

    public override string KeywordText()
    {
        return StringTable5.Lookup(-844736689);
    }

    public override ValueKind3 ValueCategory()
    {
        return ValueKind3.True;
    }

    public override bool IsTruthy()
    {
        return true;
    }

    public override CssValue CreateDefaultValue()
    {
        return Registry6.Defaults.emyt;
    }

    public override Registry2<CssValue> GetLookup()
    {
        return lookup;
    }

    public override CssValue ResolveValue(Element6 element, ParseContext context, DataType2 dataType, CssStyleDeclaration declaration, CssValue value, int index)
    {
        // Adds nothing to the base behavior.
        return base.ResolveValue(element, context, dataType, declaration, value, index);
    }

    public override CssValue ParseValue(Token4 token, ParseContext context)
    {
        CssValue value = base.ParseValue(token, context);
        // A reference comparison: when the base parser returns the shared enal value, emyt is
        // returned in its place.
        if (value == Registry6.Defaults.enal)
        {
            return CreateDefaultValue();
        }
        ComputedValue computed = value as ComputedValue;
        if (computed != null)
        {
            // Only percentage and length values are checked, each read in its own primitive type.
            // For example, -5 throws the error built from the CSS text, while 0 passes.
            if (computed is PercentageValue2 || computed is LengthValue3)
            {
                if (computed.GetFloatValue(computed.PrimitiveType) < 0f)
                {
                    throw ParseErrors.fapf(computed.CSSText);
                }
            }
        }
        return value;
    }
}
