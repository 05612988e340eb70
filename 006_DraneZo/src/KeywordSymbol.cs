/// <summary>
/// Keyword codec whose static constructor builds, once, a three-entry table mapping lookup strings
/// to OptionFirst, OptionDefault and OptionLast, shared by every instance through GetTable.
/// OptionDefault is the default value. Resolve first computes the element's KeywordSource property.
/// If that is None or Initial, compared by reference, the result is Auto whatever value was given;
/// otherwise the base Resolve decides.
/// </summary>
internal sealed class KeywordSymbol : CodecBase
{
    private static Registry2<CssValue> table;

    static KeywordSymbol()
    {
        table = new Registry2<CssValue>();
        table.Add(StringTable5.Lookup(-844700471), Registry6.Defaults.OptionFirst);
        table.Add(StringTable5.Lookup(-844700450), Registry6.Defaults.OptionDefault);
        table.Add(StringTable5.Lookup(-844700447), Registry6.Defaults.OptionLast);
    }

    public override string GetLabel()
    {
        return StringTable5.Lookup(-844954244);
    }

    public override ValueKind3 GetCategory()
    {
        return ValueKind3.Keyword;
    }

    public override bool IsReserved()
    {
        return false;
    }

    public override CssValue GetDefaultValue()
    {
        return Registry6.Defaults.OptionDefault;
    }

    public override Registry2<CssValue> GetTable()
    {
        return table;
    }

    public override CssValue Resolve(Element6 element, ParseContext context, DataType2 dataType,
        CssStyleDeclaration style, CssValue value, int index)
    {
        CssValue computed = context.GetComputedValue(element, dataType, context.GetProperty(ValueKind3.KeywordSource));
        if (Registry6.Defaults.None == computed || Registry6.Defaults.Initial == computed)
        {
            return Registry6.Defaults.Auto;
        }

        return base.Resolve(element, context, dataType, style, value, index);
    }
}
