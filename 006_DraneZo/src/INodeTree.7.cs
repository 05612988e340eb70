/// <summary>
/// Tree node with a parent, indexed children, depth, height, weight, rank, capacity, label and key.
/// Children can be added, set, removed or detached, the node can be copied, and a range can be
/// assigned a value.
/// </summary>
internal interface INodeTree
{
    int GetCount();
    INodeTree Copy();
    void Attach(INodeTree node);
    int GetDepth();
    void SetDepth(int depth);
    void Detach();
    bool IsEmpty();
    int GetRank();
    string GetLabel();
    int GetIndex();
    int GetCapacity();
    INodeTree GetNodeAt(int index);
    void AddNode(INodeTree node);
    void SetNodeAt(int index, INodeTree node);
    INodeTree RemoveAt(int index);
    void Assign(int index, int count, object value);
    int GetHeight();
    void SetHeight(int height);
    int GetWeight();
    void SetWeight(int weight);
    INodeTree GetParent();
    string GetKey();
    string ToString();
}
