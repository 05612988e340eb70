/// <summary>
/// Declares a tree node with a parent link and an index within that parent. Its ordered children
/// can be read, added, inserted or removed by position, and it has level, order, label and clone
/// accessors.
/// </summary>
internal interface INodeTree2
{
    int GetDepth();

    INodeTree2 GetParent();

    void SetParent(INodeTree2 parent);

    int GetIndex();

    void SetIndex(int index);

    void Clear();

    bool IsEmpty();

    int GetValue();

    string GetName();

    int GetCount();

    int GetCapacity();

    INodeTree2 GetChild(int index);

    void AddChild(INodeTree2 child);

    void InsertChild(int index, INodeTree2 child);

    INodeTree2 RemoveChild(int index);

    void SetRange(int start, int length, object value);

    int GetLevel();

    void SetLevel(int level);

    int GetOrder();

    void SetOrder(int order);

    INodeTree2 Clone();

    string GetLabel();

    string ToString();
}
