/*
 * Serializable node holding two mutable child references. They are set by the constructor or the
 * setters, and neither is checked for null. Accept passes this node to the visitor.
 */
using System;
using System.Diagnostics;

[Serializable]
internal sealed class PairNode : ffr
{
    private ffr first;

    private ffr second;

    public PairNode(ffr firstNode, ffr secondNode)
    {
        SetFirst(firstNode);
        SetSecond(secondNode);
    }

    public ffr GetFirst()
    {
        return first;
    }

    public void SetFirst(ffr node)
    {
        first = node;
    }

    public ffr GetSecond()
    {
        return second;
    }

    public void SetSecond(ffr node)
    {
        second = node;
    }

    [DebuggerStepThrough]
    public override void Accept(IElementVisitor visitor)
    {
        // Accept does not visit first or second itself.
        visitor.Visit(this);
    }
}
