/// <summary>
/// Describes a mutable tree node with a kind, a name, a line, and start and stop indexes, whose
/// children are read and changed by index.
/// </summary>
internal interface INodeTree4
{
    int GetDepth();
    INodeTree4 Clone();
    void SetParent(INodeTree4 parent);
    int GetIndex();
    void SetIndex(int index);
    void Reset();
    bool IsEmpty();
    int GetKind();
    string GetName();
    int GetLine();
    int GetChildCount();
    INodeTree4 GetChild(int index);
    void AddChild(INodeTree4 child);
    void SetChild(int index, INodeTree4 child);
    /// <summary>
    /// RemoveChild returns object rather than INodeTree4, so callers that need a node must cast the
    /// result.
    /// </summary>
    object RemoveChild(int index);
    void ReplaceChildren(int startIndex, int stopIndex, object replacement);
    int GetStartIndex();
    void SetStartIndex(int index);
    int GetStopIndex();
    void SetStopIndex(int index);
    INodeTree4 DuplicateNode();
    string ToStringTree();
    string ToString();
}
