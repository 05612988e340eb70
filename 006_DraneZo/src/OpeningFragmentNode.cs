/*
 * A JSX opening-fragment node holds one flag, set once by the constructor, which IsOpening
 * returns. CreateFragment yields no element, and Accept passes the node to the visitor's overload
 * for this type.
 */
using System.Runtime.CompilerServices;

/// <summary>
/// This class implements opening fragment node
/// </summary>
internal sealed class OpeningFragmentNode : ProcessorBase
{
    bool m_isRootFragment;
    public OpeningFragmentNode(bool _isRootFragment) : base(JsxNodeKind.OpeningFragment)
    {
        isRootFragment(_isRootFragment);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool IsOpening() {
        return m_isRootFragment;
    }

    void isRootFragment(bool value) {
        m_isRootFragment = value;
    }
    internal override ElementBase CreateFragment(ref ExpressionContext.NodeEnumerator enumerator)
    {
        // Returns null, so a caller that enumerates this node gets no element back from it.
        return null;
    }
    protected internal override object Accept(IVisitor visitor)
    {
        return visitor.Visit(this);
    }
}
