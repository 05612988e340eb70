/// <summary>
/// Eight Lookup overloads that return una for an eaz paired with uoy, ttw, frp or bkl. Each pairing
/// comes in two forms, one taking a string and one taking ProcessOptions as the third argument.
/// </summary>
internal interface IResolverTable
{
    una Lookup(eaz p0, uoy p1, string p2);
    una Lookup(eaz p0, uoy p1, ProcessOptions p2);
    una Lookup(eaz p0, ttw p1, string p2);
    una Lookup(eaz p0, ttw p1, ProcessOptions p2);
    una Lookup(eaz p0, frp p1, string p2);
    una Lookup(eaz p0, frp p1, ProcessOptions p2);
    una Lookup(eaz p0, bkl p1, string p2);
    una Lookup(eaz p0, bkl p1, ProcessOptions p2);
}
