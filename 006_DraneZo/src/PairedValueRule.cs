/// <summary>
/// Describes a special keyword-valued property of kind 340, with its name taken from the string
/// table. A static LookupTable, filled once, maps two keywords to the shared Defaults2.rbu values
/// emhd and emhe, and emhd also serves as the default value.
/// </summary>
internal sealed class PairedValueRule : KeywordSource
{
    public override string GetSymbolName()
    {
        return StringTable2.GetString2(2121999322);
    }

    public override ValueKind GetCategory()
    {
        return (ValueKind)340;
    }

    public override bool IsSpecial()
    {
        return true;
    }

    public override CssValue GetDefaultValue()
    {
        return Defaults2.rbu.emhd;
    }

    public override LookupTable<CssValue> __nb4bf8896860c16dec4ace73c()
    {
        return PairedValueRule.values;
    }

    static PairedValueRule()
    {
        PairedValueRule.values = new LookupTable<CssValue>();
        PairedValueRule.values.fixg(StringTable2.GetString2(2122036669), Defaults2.rbu.emhd);
        PairedValueRule.values.fixg(StringTable2.GetString2(2122036559), Defaults2.rbu.emhe);
    }

    private static readonly LookupTable<CssValue> values;
}
