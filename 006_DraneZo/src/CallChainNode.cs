/*
 * Node that pairs an inner source with a registry of continuations. Evaluate hands both to the
 * evaluation state, and the visitor hook sends this node to the visitor's matching method.
 * WithInner gives back the same instance when nothing changed, so an unchanged rewrite allocates
 * nothing.
 */
using System.Runtime.CompilerServices;

internal sealed class CallChainNode : IFontSource
{
    private readonly IItemRegistry<IFontSource> continuation;
    private IFontSource inner;

    public CallChainNode(IFontSource inner, IItemRegistry<IFontSource> continuation) : base(IResourceLoader2.NewExpression)
    {
        SetInner(inner);
        this.continuation = continuation;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public IFontSource GetInner()
    {
        return inner;
    }

    private void SetInner(IFontSource value)
    {
        inner = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public IItemRegistry<IFontSource> GetContinuation()
    {
        return continuation;
    }

    /// <summary>
    /// The result comes entirely from state.cimh; this node only supplies its two parts.
    /// </summary>
    internal override kae Evaluate(ref IServiceScope.jkt state)
    {
        return state.cimh(GetInner(), GetContinuation());
    }

    protected internal override object __nf755fce71fa564a9494f2f22(ysj visitor)
    {
        return visitor.__n87c2ece484549e21dd97cc3d(this);
    }

    public CallChainNode WithInner(IFontSource inner, IItemRegistry<IFontSource> continuation)
    {
        // Unchanged means the same inner reference and a continuation that aajh.gqno reports as
        // equal; otherwise a new node is built.
        if (inner == GetInner() && aajh.gqno(continuation, GetContinuation()))
        {
            return this;
        }
        return new CallChainNode(inner, continuation);
    }
}
