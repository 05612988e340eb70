/// <summary>
/// Tree node contract with a parent, a next-sibling setter, depth, index and key. It holds child
/// nodes that are reached by index and inserted with or without a position. It also carries length,
/// capacity, offset, per-index values, text, normalization and cloning.
/// </summary>
internal interface INodeCollection3
{
    int GetIndex();
    INodeCollection3 GetParent();
    void SetNext(INodeCollection3 next);
    int GetDepth();
    void SetDepth(int depth);
    void Normalize();
    bool IsEmpty();
    int GetLength();
    string GetText();
    int GetFirstIndex();
    int GetLastIndex();
    INodeCollection3 GetAt(int index);
    void Insert(INodeCollection3 node);
    void InsertAt(int index, INodeCollection3 node);
    object GetValue(int index);
    void SetValue(int index, int length, object value);
    int GetCapacity();
    void SetCapacity(int capacity);
    int GetOffset();
    void SetOffset(int offset);
    INodeCollection3 Clone();
    string GetKey();
    string ToString();
}
