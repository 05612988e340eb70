/// <summary>
/// Supplies fixed answers for CodecBase: a looked-up name, kind 337, never deprecated, and a
/// default value. The static constructor builds one shared table, passing guzc a looked-up key with
/// that same default, and Table returns that table.
/// </summary>
internal sealed class FunctionDescriptor : CodecBase
{
    private static readonly Registry2<CssValue> table;

    static FunctionDescriptor()
    {
        table = new Registry2<CssValue>();
        table.guzc(StringTable5.Lookup(-844740210), Registry6.Defaults.emyp);
    }

    public override string Name()
    {
        return StringTable5.Lookup(-844953472);
    }

    public override ValueKind3 Kind()
    {
        return (ValueKind3)337;
    }

    public override bool IsDeprecated()
    {
        return false;
    }

    public override CssValue DefaultValue()
    {
        return Registry6.Defaults.emyp;
    }

    public override Registry2<CssValue> Table()
    {
        return table;
    }
}
