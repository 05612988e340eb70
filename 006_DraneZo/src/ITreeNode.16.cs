/// <summary>
/// Tree node with parent, root, depth, level and position, an index among siblings, and child
/// access, insertion, removal and taking by index. It also supports detaching, reports a kind and
/// names, and sets a value over a start-to-end range.
/// </summary>
internal interface ITreeNode
{
    int GetDepth();
    ITreeNode GetParent();
    void AppendNode(ITreeNode node);
    int GetIndex();
    void SetIndex(int index);
    void Detach();
    bool IsRoot();
    int GetKind();
    string GetName();
    int GetChildCount();
    int GetSiblingCount();
    ITreeNode GetChildAt(int index);
    void RemoveNode(ITreeNode node);
    void InsertNode(int index, ITreeNode node);
    ITreeNode TakeChildAt(int index);
    void SetRange(int start, int end, object value);
    int GetPosition();
    void SetPosition(int position);
    int GetLevel();
    void SetLevel(int level);
    ITreeNode GetRoot();
    string GetNodeTypeName();
    string ToString();
}
