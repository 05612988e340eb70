/*
 * Hands this node to a visitor's identifier callback, so visitors treat it as an identifier.
 */
using System;
using System.Diagnostics;

[Serializable]
internal sealed class AcceptVisitorNode : NamedItem4, IVisitable2
{
    [DebuggerStepThrough]
    public override void Accept(IElementVisitor visitor)
    {
        visitor.VisitIdentifier(this);
    }
}
