/*
 * Ties a document to the NodeWrapper it points at and lets that node be swapped later. Both must
 * be non-null at construction. AssignNode replaces the node only when the new node resolves to the
 * same owning document. TryUpgradeNode swaps in a converted Element3 when the current node is not
 * an UnsupportedNode and the conversion is non-null.
 */
using System;

internal sealed class NodeReference
{
    private readonly HtmlCssDocument owner;
    private NodeWrapper node;

    internal NodeReference(HtmlCssDocument d, NodeWrapper v)
    {
        if (d == null)
        {
            throw new ArgumentNullException(nameof(d));
        }

        if (v == null)
        {
            throw new ArgumentNullException(nameof(v));
        }

        owner = d;
        SetNode(v);
    }

    public NodeWrapper GetNode()
    {
        return node;
    }

    private void SetNode(NodeWrapper v)
    {
        node = v;
    }

    public HtmlCssDocument GetOwner()
    {
        return owner;
    }

    public bool TryUpgradeNode()
    {
        // Compares the exact type, so subclasses of UnsupportedNode are not excluded here.
        if (GetNode().GetType() == typeof(UnsupportedNode))
        {
            return false;
        }

        Element3 upgraded = GetNode().As();
        if (upgraded == null)
        {
            return false;
        }

        SetNode((NodeWrapper)upgraded);
        return true;
    }

    public void AssignNode(NodeWrapper v)
    {
        if (v == null)
        {
            throw new ArgumentNullException(nameof(v));
        }

        HtmlCssDocument document = v.As();
        if (owner != document)
        {
            throw new ArgumentException("Property must match", nameof(v));
        }

        SetNode(v);
    }
}
