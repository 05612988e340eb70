/*
 * Serializable element that wraps a single TypeNode, replaceable through SetWrapped, and
 * dispatches visitors to VisitEnum with the wrapper itself.
 */
using System;

[Serializable]
internal sealed class WrapperNode : ElementBase5
{
    // Fields
    private TypeNode wrapped;

    // Constructors
    public WrapperNode(TypeNode node)
    {
        this.SetWrapped(node);
    }

    public TypeNode GetWrapped()
    {
        return this.wrapped;
    }

    public void SetWrapped(TypeNode node)
    {
        this.wrapped = node;
    }

    /// <summary>
    /// Makes the debugger step over this one-line dispatch.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public override void Accept(IElementVisitor visitor)
    {
        visitor.VisitEnum(this);
    }
}
