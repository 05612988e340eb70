/*
 * A serializable link that pairs a payload node with an inner link, both freely replaceable
 * through setters. Visiting passes the binding itself to the visitor's Visit overload.
 */
using System;
using System.Diagnostics;

[Serializable]
internal sealed class NodeBinding : Link
{
    private Payload2 node;
    private Link inner;

    public NodeBinding(Payload2 node, Link inner)
    {
        SetNode(node);
        SetInner(inner);
    }

    public Payload2 GetNode()
    {
        return node;
    }

    public void SetNode(Payload2 value)
    {
        node = value;
    }

    public Link GetInner()
    {
        return inner;
    }

    public void SetInner(Link value)
    {
        inner = value;
    }

    [DebuggerStepThrough]
    public override void Accept(NodeVisitor visitor)
    {
        visitor.Visit(this);
    }
}
