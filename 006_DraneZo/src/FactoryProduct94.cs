/// <summary>
/// Stores a data path and an action. Resolve sets ancr to ancp, or to the path itself for two
/// table-looked-up path values, or, for a third path value, to attribute text that DocumentLoader2
/// reads from the action's bnfe. Visit does nothing.
/// </summary>
internal sealed class FactoryProduct94 : ResourceBase
{
    public FactoryProduct94(string dataPath, ActionBase3 action)
    {
        ancq = dataPath;
        anco = action;
        anct = true;
        ancp = StringTable5.Lookup(-844685003);
        anct = true;
    }

    public override void Visit(ActionBase3 dataSource)
    {
    }

    public override void Resolve()
    {
        ancr = ancp;
        if (ancq == StringTable5.Lookup(-844685003))
        {
            ancr = StringTable5.Lookup(-844685003);
        }
        if (ancq == StringTable5.Lookup(-844684998))
        {
            ancr = StringTable5.Lookup(-844684998);
        }
        if (ancq.Equals(StringTable5.Lookup(-844740205)))
        {
            ancr = DocumentLoader2.GetAttributeText(anco.bnfe, StringTable5.Lookup(-844684849));
        }
    }
}
