/// <summary>
/// Stores a name and a context in inherited fields and sets a flag and a looked-up string. Resolve
/// reads a style value from the context's bnfe for one particular name. For every other name it
/// copies the name itself into the result, whatever StreamCopier.bequ returns.
/// </summary>
internal sealed class LinkResolver : ResourceBase
{
    private string m_value = StringTable5.Lookup(-844684960);

    public LinkResolver(string name, ActionBase3 context)
    {
        ancq = name;
        anco = context;
        anct = true;
        ancp = StringTable5.Lookup(-844685039);
    }

    public override void OnContextAttached(ActionBase3 context)
    { }

    public override void Resolve()
    {
        if (ancq.Equals(StringTable5.Lookup(-844740205)))
            ancr = DocumentLoader2.GetStyleValue(anco.bnfe, StringTable5.Lookup(-844685019));
        else if (StreamCopier.bequ(m_value, StringTable5.Lookup(-844753871) + ancq + StringTable5.Lookup(-844753871), true))
            ancr = ancq;
        else
            ancr = ancq;
    }
}
