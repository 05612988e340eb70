// ReSharper disable once CheckNamespace
internal sealed class ScopeLookup : IPropertyOwner
{
    private INamedNodeCollection nstuff;

    public ScopeLookup(IFlowNode doc)
        : base(doc, doc.GetDepth(), doc.GetIndex())
    {
        // Reads values from the parent's dictionary; both lookups below return null when their key
        // is absent, and LookupHandle wraps the found dictionary in a new Handle on every call.
        nstuff = GetParent().AsDictionary();
    }

    public INamedValue LookupValue()
    {
        return nstuff.Contains(StringTable5.Lookup(-844230471)) ? nstuff[StringTable5.Lookup(-844230471)].AsName() : null;
    }

    public Handle LookupHandle()
    {
        return nstuff.Contains(StringTable5.Lookup(-844163815))
            ? new Handle(nstuff[StringTable5.Lookup(-844163815)].AsDictionary())
            : null;
    }
}
