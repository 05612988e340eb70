/// <summary>
/// Mutable tree node with parent, index, children, kind, title, flags, indexed values, position and
/// level, plus lookups for its root and path. Children can be appended, or inserted at a given
/// index. Remove takes no argument, so it acts on the node it is called on.
/// </summary>
internal interface INodeCursor
{
    int GetDepth();

    INodeCursor GetParent();

    void SetParent(INodeCursor parent);

    int GetIndex();

    void SetIndex(int index);

    void Remove();

    bool HasChildren();

    int GetKind();

    string GetTitle();

    int GetFlags();

    int GetChildCount();

    INodeCursor GetChild(int index);

    void AddChild(INodeCursor child);

    void InsertChild(int index, INodeCursor child);

    object GetValue(int index);

    void SetValue(int index, int count, object value);

    int GetPosition();

    void SetPosition(int position);

    int GetLevel();

    void SetLevel(int level);

    INodeCursor GetRoot();

    string GetPath();

    string ToString();
}
