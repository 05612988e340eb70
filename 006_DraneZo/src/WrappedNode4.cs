/*
 * A serializable TypeNode that wraps another TypeNode together with a DateSource, and both can be
 * replaced through setters. Visitor dispatch calls VisitReturnType with the wrapper itself rather
 * than with the inner node.
 */
using System;
using System.Diagnostics;

[Serializable]
internal sealed class WrappedNode4 : TypeNode
{
    private TypeNode inner;
    private DateSource context;

    public WrappedNode4(DateSource context, TypeNode inner)
    {
        this.context = context;
        this.inner = inner;
    }

    public TypeNode GetInner()
    {
        return inner;
    }

    public void SetInner(TypeNode value)
    {
        inner = value;
    }

    public DateSource GetContext()
    {
        return context;
    }

    public void SetContext(DateSource value)
    {
        context = value;
    }

    [DebuggerStepThrough]
    public override void __n8434553e4cedd6c23429b2a2(IElementVisitor visitor)
    {
        visitor.VisitReturnType(this);
    }
}
