/// <summary>
/// Resolves a FontWrapper from nodes, an accessor and two flags, also returning a string through an
/// out parameter.
/// </summary>
internal interface IQueryHandler
{
    FontWrapper Resolve(INodeCollection p0, IDocumentAccessor p1, bool p2, bool p3, out string p4);
}
