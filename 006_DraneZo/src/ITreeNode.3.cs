/// <summary>
/// Tree node that reports child count, parent and leaf status, and finds an item among transform
/// results.
/// </summary>
internal interface ITreeNode
{
    int GetChildCount();
    IMeasurable GetParentRef();
    TransformResult Find(TransformResult[] items, acl options);
    bool IsLeaf();
}
