/// <summary>
/// Looks up and finds DomElements by string relative to a ChildNode, wraps a DomElement as an ofl,
/// and assigns a string to an nrn.
/// </summary>
internal interface IElementResolver
{
    mip Lookup(string p0, ChildNode p1);
    DomElement Find(string p0, ChildNode p1);
    ofl Wrap(DomElement p0);
    void Assign(nrn p0, string p1);
}
