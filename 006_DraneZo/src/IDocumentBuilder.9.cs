/// <summary>
/// Builds an iof from either a vpz document or an xnr source, for each of the four option types
/// rsy, ykb, kuu and ppp. Output goes to a path string or, for xnr sources only, to an
/// IStreamProvider; vpz documents have no provider overload, so callers holding a vpz must supply a
/// path.
/// </summary>
internal interface IDocumentBuilder
{
    iof Build(vpz document, rsy options, string path);
    iof Build(xnr source, rsy options, string path);
    iof Build(xnr source, rsy options, IStreamProvider provider);
    iof Build(vpz document, ykb options, string path);
    iof Build(xnr source, ykb options, string path);
    iof Build(xnr source, ykb options, IStreamProvider provider);
    iof Build(vpz document, kuu options, string path);
    iof Build(xnr source, kuu options, string path);
    iof Build(xnr source, kuu options, IStreamProvider provider);
    iof Build(vpz document, ppp options, string path);
    iof Build(xnr source, ppp options, string path);
    iof Build(xnr source, ppp options, IStreamProvider provider);
}
