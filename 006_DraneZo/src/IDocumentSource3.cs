/// <summary>
/// Exposes a root node, a name, lookup and removal by handle, and indexed items.
/// </summary>
interface IDocumentSource3
{
    DocumentNode
        GetRoot();
    void Accept(IGraphicsTarget p0);
    string GetName();
    NodeMatch FindNode(IElementHandle p0);
    void RemoveNode(IElementHandle p0);
    int GetItemCount();
    DocumentItem
        GetItemAt(int p0);
}
