/*
 * Serializable pair of a Node and an ItemBase3, both replaceable through setters without null
 * checks. Process passes the pair itself to the visitor, so the visitor receives it as a NodePair.
 */
using System;
using System.Diagnostics;

[Serializable]
internal sealed class NodePair : ItemBase3
{
    private Node first;
    private ItemBase3 second;

    public NodePair(Node first, ItemBase3 second)
    {
        SetFirst(first);
        SetSecond(second);
    }

    public Node GetFirst()
    {
        return first;
    }

    public void SetFirst(Node value)
    {
        first = value;
    }

    public ItemBase3 GetSecond()
    {
        return second;
    }

    public void SetSecond(ItemBase3 value)
    {
        second = value;
    }

    [DebuggerStepThrough]
    public override void Process(IVisitor8 visitor)
    {
        visitor.Visit(this);
    }
}
