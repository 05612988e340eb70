/// <summary>
/// Tree node that carries a key, depth, weight and a next link for chaining. It offers child
/// operations by index, item access by index or by row and column, and lookup of its root and path.
/// </summary>
internal interface INode
{
    int GetKey();
    INode GetNext();
    void SetNext(INode next);
    int GetDepth();
    void SetDepth(int depth);
    void Clear();
    bool IsEmpty();
    int GetSize();
    string GetName();
    int GetCount();
    int GetCapacity();
    INode GetChild(int index);
    void AddChild(INode child);
    void InsertChild(int index, INode child);
    object GetItem(int index);
    void SetItem(int row, int column, object value);
    int GetIndex();
    void RemoveAt(int index);
    int GetWeight();
    void SetWeight(int weight);
    INode GetRoot();
    string GetPath();
    string ToString();
}
