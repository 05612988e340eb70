/*
 * Declaration node that double-dispatches by passing itself to the IVisitor8's Visit.
 */
using System;

[Serializable]
internal sealed class VisitableNode : DeclarationNode, IVisitable
{
    [System.Diagnostics.DebuggerStepThrough]
    public override void Accept(IVisitor8 visitor)
    {
        visitor.Visit(this);
    }
}
