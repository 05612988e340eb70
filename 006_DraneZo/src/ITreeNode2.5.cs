/// <summary>
/// Tree node with children, owner, depth and index, plus expanded, hidden and selected state and a
/// replaceable inner node.
/// </summary>
internal interface ITreeNode2 : IDocumentNode3, IChildCollection
{
    IDocumentNode3 GetOwner();

    bool IsExpanded();

    void SetExpanded(bool expanded);

    RangeRef GetOptions();

    int GetDepth();

    int GetIndex();

    IDocumentNode3 GetNode();

    void SetNode(IDocumentNode3 node);

    bool IsHidden();

    void SetHidden(bool hidden);

    bool IsSelected();
}
