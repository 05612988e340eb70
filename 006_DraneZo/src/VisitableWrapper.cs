/*
 * Holds a Node so it can travel through visitor-based processing: Process hands this wrapper to
 * the visitor's Visit overload, and the payload can be read or replaced at any time.
 */
#nullable enable
using System;
using System.Diagnostics;

[Serializable]
internal sealed class VisitableWrapper : ItemBase3
{
    private Node payload;

    public VisitableWrapper(Node blockContainer)
    {
        SetPayload(blockContainer);
    }

    public Node GetPayload()
    {
        return payload;
    }

    public void SetPayload(Node blockContainer)
    {
        this.payload = blockContainer;
    }

    [DebuggerStepThrough()]
    public override void Process(IVisitor8 contentVisitor)
    {
        contentVisitor.Visit(this);
    }
}
