/// <summary>
/// Tree node with depth, level, order, id, name and path, plus a parent and children that can be
/// added, inserted, removed, indexed and cleared. It also carries an index, a size and a count with
/// setters, and values read by one index but written by row and column. ToString is redeclared on
/// the interface.
/// </summary>
internal interface ITreeNode
{
    int GetDepth();

    ITreeNode GetParent();

    void AddChild(ITreeNode child);

    int GetCount();

    void SetCount(int count);

    void Clear();

    bool IsEmpty();

    int GetId();

    string GetName();

    int GetLevel();

    int GetOrder();

    ITreeNode GetChildAt(int index);

    void RemoveChild(ITreeNode child);

    void InsertChild(int index, ITreeNode child);

    object GetValue(int index);

    void SetValue(int row, int column, object value);

    int GetIndex();

    void SetIndex(int index);

    int GetSize();

    void SetSize(int size);

    ITreeNode GetFirst();

    string GetPath();

    string ToString();
}
