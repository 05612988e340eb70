/// <summary>
/// Content filter that accepts any nodes and document; its name comes from StringTable5.
/// </summary>
internal sealed class AcceptAllFilter : ContentFilter
{
    public override string GetName()
    {
        return StringTable5.Lookup(-844314999);
    }

    public override bool Accept(INamedNodeCollection nodes, CoreDocument document)
    {
        return true;
    }
}
