/*
 * Pairs two source items with a required owner node handle, which is validated once in the
 * constructor and afterwards only read.
 */
using System;

internal sealed class NodeOwner : PairedSourceBase
{
    private NodeHandle ownerNode;

    public NodeOwner(NodeHandle ownerNode, SourceItem first, SourceItem second) : base(first, second)
    {
        // An empty handle is rejected before it is stored, and SetOwnerNode is private and called
        // only here, so GetOwnerNode never returns an empty handle.
        if (ownerNode.IsEmpty())
        {
            throw new ArgumentNullException(StringTable2.Get(935795785));
        }
        SetOwnerNode(ownerNode);
    }

    internal NodeHandle GetOwnerNode()
    {
        return this.ownerNode;
    }

    private void SetOwnerNode(NodeHandle ownerNode)
    {
        this.ownerNode = ownerNode;
    }
}
