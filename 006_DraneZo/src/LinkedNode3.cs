/*
 * A node holding an owner plus previous and next element links. The setters only store references,
 * so callers must keep both directions of a link consistent. Visiting dispatches to the visitor's
 * constructor handler.
 */
using System;
using System.Diagnostics;

[Serializable]
internal sealed class LinkedNode3 : ElementBase5
{
    private TypeNode owner;
    private ElementBase5 previous;
    private ElementBase5 next;

    public TypeNode GetOwner()
    {
        return owner;
    }

    public void SetOwner(TypeNode value)
    {
        owner = value;
    }

    public ElementBase5 GetPrevious()
    {
        return previous;
    }

    public void SetPrevious(ElementBase5 value)
    {
        previous = value;
    }

    public ElementBase5 GetNext()
    {
        return next;
    }

    public void SetNext(ElementBase5 value)
    {
        next = value;
    }

    [DebuggerStepThrough]
    public override void __n8434553e4cedd6c23429b2a2(IElementVisitor visitor)
    {
        visitor.VisitConstructor(this);
    }
}
