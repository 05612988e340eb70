/// <summary>
/// Links, unlinks and clears links between Config nodes, optionally applying styles taken from a
/// Document3.
/// </summary>
interface ILinkPainter
{
    void LinkNodes(Config source, Config target);

    void UnlinkNode(Config node);

    void LinkWithStyle(Config source, Config target, Document3 document, bool apply);

    void ApplyStyle(Config node, Document3 document);

    void ClearLinks(Config node);
}
