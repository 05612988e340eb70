/// <summary>
/// Adds a parent, a first child, child adding and a leaf flag to a binary payload.
/// </summary>
interface ITreeNode2 : IBinaryPayload
{

    ITreeNode2 GetParent();

    ITreeNode2 GetFirstChild();

    void AddChild(ITreeNode2 child);

    bool IsLeaf();

    void SetLeaf(bool leaf);
}
