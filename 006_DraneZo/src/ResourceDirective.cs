/// <summary>
/// Directive that starts active with a decoded key and, in its second hook, chooses the value
/// stored in eqwe.
/// </summary>
internal sealed class ResourceDirective : ModelBase
{
    private string passThroughNames = StringDecoder2.GetString(1580579267);

    public ResourceDirective(string name, ReportElement pParent)
    {
        eqwd = name;
        target = pParent;
        isActive = true;
        key = StringDecoder2.GetString(1580671978);
    }

    public override void __nf63639a1497252807e5ada94(ReportElement child)
    {

    }

    /// <summary>
    /// Sets eqwe to key, then to the name when the delimited name occurs in passThroughNames. Last,
    /// for one specific name, it takes a markup property text, which overrides both earlier
    /// choices.
    /// </summary>
    public override void __nb8defe3c7382b964bf469f5e()
    {
        eqwe = key;
        if (UtilityHelpers.Contains(passThroughNames, StringDecoder2.GetString(1580709144) + eqwd + StringDecoder2.GetString(1580709144), true))
        {
            eqwe = eqwd;
        }

        if (eqwd.Equals(StringDecoder2.GetString(1580722336)))
        {
            eqwe = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580724648));
        }
    }
}
