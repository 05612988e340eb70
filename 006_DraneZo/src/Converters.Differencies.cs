/*
 * Declares an exception subtype that carries a mutable integer index next to its cursor-based base
 * state, and a serializable item that holds a Node target and hands itself to a visitor.
 */
using System;

internal class IndexedItem : ParseException
{
    private int m_index;
    public IndexedItem(int index, IBufferCursor cursor) : base(cursor)
    {
        this.m_index = index;
    }

    public int GetIndex()
    {
        return m_index;
    }

    public void SetIndex(int index)
    {
        m_index = index;
    }

    /// <summary>
    /// Joins looked-up text fragments around the base description and the current index, so a later
    /// SetIndex call changes the message.
    /// </summary>
    public override string ToString()
    {
        return string.Concat(new object[] { StringTable5.Lookup(-844754714), GetDescription(), StringTable5.Lookup(-844754906), m_index, StringTable5.Lookup(-844758521) });
    }
}

[Serializable]
internal sealed class TargetHolder2 : ItemBase3
{
    private Node m_target;
    public TargetHolder2(Node target)
    {
        SetTarget(target);
    }

    public Node GetTarget()
    {
        return m_target;
    }

    public void SetTarget(Node target)
    {
        m_target = target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    public override void Process(IVisitor8 visitor)
    {
        visitor.Visit(this);
    }
}
