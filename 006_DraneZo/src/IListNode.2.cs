/// <summary>
/// Linked list node contract. Each node has a value, a next link, a count, kind, name and label. It
/// supports indexed get, insert and removal, appending, filling a range with a value, cloning, and
/// capacity and depth settings.
/// </summary>
internal interface IListNode
{
    int GetValue();
    IListNode GetNext();
    void SetNext(IListNode next);
    int GetCount();
    void SetCount(int count);
    void Clear();
    bool IsEmpty();
    int GetKind();
    string GetName();
    int GetFirstIndex();
    int GetLastIndex();
    IListNode GetAt(int index);
    void Append(IListNode node);
    void InsertAt(int index, IListNode node);
    IListNode RemoveAt(int index);
    void Fill(int start, int count, object value);
    int GetCapacity();
    void SetCapacity(int capacity);
    int GetDepth();
    void SetDepth(int depth);
    IListNode Clone();
    string GetLabel();
    string ToString();
}
