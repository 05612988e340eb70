/// <summary>
/// Resolves a named property to a string stored in eqwe. Three decoded names map to fixed decoded
/// strings. Any other name is passed, together with a decoded first argument, to
/// UnitParser.ParseLength, and the text of the result is stored. The constructor marks the resolver
/// active, and the element hook does nothing.
/// </summary>
internal sealed class PropertyValueResolver : ModelBase
{
    public PropertyValueResolver(string name, ReportElement element)
    {
        eqwd = name;
        target = element;
        isActive = true;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        if (eqwd.Equals(StringDecoder2.GetString(1580679294)))
        {
            eqwe = StringDecoder2.GetString(1580726572);
            return;
        }
        if (eqwd.Equals(StringDecoder2.GetString(1580679283)))
        {
            eqwe = StringDecoder2.GetString(1580679194);
            return;
        }
        if (eqwd.Equals(StringDecoder2.GetString(1580679174)))
        {
            eqwe = StringDecoder2.GetString(1580680021);
            return;
        }
        // This fallback runs for every name not matched above.
        eqwe = UnitParser.ParseLength(StringDecoder2.GetString(1580679800), eqwd).ToString();
    }
}
