/// <summary>
/// Describes the false keyword to the CSS value parser. It is falsy, its category is
/// ValueKind3.False, and both its default value and its only lookup entry are
/// Registry6.Defaults.enal. ParseValue defers to the base class and then checks primitive results.
/// </summary>
internal sealed class FalseKeywordDescriptor : CodecBase
{
    /// <summary>
    /// Shared by all instances and filled once, with a single entry, in the static constructor.
    /// </summary>
    private static Registry2<CssValue> lookup;

    static FalseKeywordDescriptor()
    {
        lookup = new Registry2<CssValue>();
        lookup.guzc(StringTable5.Lookup(-844991784), Registry6.Defaults.enal);
    }

    public override string KeywordText()
    {
        return StringTable5.Lookup(-844954001);
    }

    public override ValueKind3 ValueCategory()
    {
        return ValueKind3.False;
    }

    public override bool IsTruthy()
    {
        return false;
    }

    public override CssValue CreateDefaultValue()
    {
        return Registry6.Defaults.enal;
    }

    public override Registry2<CssValue> GetLookup()
    {
        return lookup;
    }

    public override CssValue ParseValue(Token4 token, ParseContext context)
    {
        CssValue value = base.ParseValue(token, context);
        // Only primitive values (CSSValueType 1) are checked: primitive types 23 and 1 are
        // returned, and any other primitive type throws the error built from the token.
        // Non-primitive values pass through unchanged.
        if (value.CSSValueType == 1)
        {
            PrimitiveValue primitive = (PrimitiveValue)value;
            if (primitive.PrimitiveType == 23)
            {
                return value;
            }
            if (primitive.PrimitiveType != 1)
            {
                throw ErrorFactory.dwyk(token);
            }
        }
        return value;
    }
}
