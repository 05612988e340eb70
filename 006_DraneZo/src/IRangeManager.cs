/// <summary>
/// Sets and selects ranges between node references, copies, inserts and deletes content, and opens
/// disposable range scopes.
/// </summary>
internal interface IRangeManager {
    void SetRange(INodeRef start, INodeRef end);
    void SelectNode(INodeRef node);
    void CopyRange(INodeRef start, INodeRef end, IOptions options, bool deep);
    void InsertNode(INodeRef node, IOptions options);
    void DeleteContents(INodeRef node);
    System.IDisposable CreateRangeScope(tuy scope);
}
