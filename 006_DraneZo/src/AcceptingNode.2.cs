/*
 * Visitor node that hands itself to the visitor's matching Visit overload.
 */
using System;

[Serializable]
internal sealed class AcceptingNode : VisitItemAJ
{
    [System.Diagnostics.DebuggerStepThrough]
    public override void Accept(IVisitor2 visitor)
    {
        visitor.Visit(this);
    }
}
