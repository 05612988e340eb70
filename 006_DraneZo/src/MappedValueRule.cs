/// <summary>
/// Describes a keyword-valued property of kind 158 that is not special, with its name taken from
/// the string table. Its keywords map to five shared Defaults2.rbu values held in one static
/// LookupTable; the static constructor fills the table once, and the lookup method returns it on
/// every call. The default, elsv, is also the value of the first keyword added.
/// </summary>
internal sealed class MappedValueRule : KeywordSource
{
    public override string GetSymbolName()
    {
        return StringTable2.GetString2(2121999477);
    }

    public override ValueKind GetCategory()
    {
        return (ValueKind)158;
    }

    public override bool IsSpecial()
    {
        return false;
    }

    public override CssValue GetDefaultValue()
    {
        return Defaults2.rbu.elsv;
    }

    public override LookupTable<CssValue> __nb4bf8896860c16dec4ace73c()
    {
        return MappedValueRule.values;
    }

    static MappedValueRule()
    {
        MappedValueRule.values = new LookupTable<CssValue>();
        MappedValueRule.values.fixg(StringTable2.GetString2(2122032193), Defaults2.rbu.elsv);
        MappedValueRule.values.fixg(StringTable2.GetString2(2122032306), Defaults2.rbu.elsw);
        MappedValueRule.values.fixg(StringTable2.GetString2(2122294453), Defaults2.rbu.elfa);
        MappedValueRule.values.fixg(StringTable2.GetString2(2122032954), Defaults2.rbu.elti);
        MappedValueRule.values.fixg(StringTable2.GetString2(2122032942), Defaults2.rbu.eltj);
    }

    private static readonly LookupTable<CssValue> values;
}
