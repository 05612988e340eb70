/// <summary>
/// Lookup and LookupAll both take a ChildNode and return a gga.
/// </summary>
internal interface ILookup2
{
    gga Lookup(ChildNode node);
    gga LookupAll(ChildNode node);
}
