/// <summary>
/// Parses text against an INodeCollection and pj options with strict and recover flags, returning
/// success plus a node, metrics and error through out parameters; the second overload adds an mby
/// context. Every out parameter must be assigned by an implementation before it returns, even on
/// failure.
/// </summary>
internal interface IParser
{
    bool TryParse(string text, INodeCollection nodes, pj options, bool strict, bool recover, out IDocumentNode node, out FontMetrics2 metrics, out string error);

    bool TryParse(string text, INodeCollection nodes, pj options, bool strict, bool recover, mby context, out IDocumentNode node, out FontMetrics2 metrics, out string error);
}
