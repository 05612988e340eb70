/*
 * Wraps one inner element as a RestElement node. Emit hands the inner element to the enumerator as
 * the only child, visitors reach it through VisitUnary, and WithInner returns this same instance
 * when the inner reference is unchanged and otherwise returns a new wrapper.
 */
using System.Runtime.CompilerServices;

internal sealed class RestElementWrapper : ElementBase
{
    private ElementBase inner;

    public RestElementWrapper(ElementBase inner) : base(NodeKind5.RestElement)
    {
        SetInner(inner);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ElementBase GetInner()
    {
        return inner;
    }

    private void SetInner(ElementBase value)
    {
        inner = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static RestElementWrapper CreateWrapper(ElementBase value)
    {
        return new RestElementWrapper(value);
    }

    internal override ElementBase Emit(ref ExpressionContext.NodeEnumerator enumerator)
    {
        return enumerator.NextSingle(GetInner());
    }

    protected internal override object Accept(NodeVisitor visitor)
    {
        return visitor.VisitUnary(this);
    }

    public RestElementWrapper WithInner(ElementBase value)
    {
        // Casting to object forces a reference comparison.
        if ((object)value == (object)GetInner())
        {
            return this;
        }
        return CreateWrapper(value);
    }
}
