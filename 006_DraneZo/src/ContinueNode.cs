using System.Runtime.CompilerServices;

/// <summary>
/// A continue statement node with a target that may be null.
/// </summary>
internal sealed class ContinueNode : FillableResource
{
    private IdentifierExpression2 target;

    public ContinueNode(IdentifierExpression2 target) : base(NodeKind5.ContinueStatement)
    {
        SetTarget(target);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal IdentifierExpression2 GetTarget()
    {
        return target;
    }

    private void SetTarget(IdentifierExpression2 value)
    {
        target = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static ContinueNode Create(IdentifierExpression2 target)
    {
        return new ContinueNode(target);
    }

    internal override ElementBase Visit(ref ExpressionContext.NodeEnumerator enumerator)
    {
        // The target is optional, so the enumerator accepts null.
        return enumerator.NextOptional(GetTarget());
    }

    protected internal override object AcceptVisitor(NodeVisitor visitor)
    {
        return visitor.VisitUsing(this);
    }

    /// <summary>
    /// Returns the same instance when the target is the same reference. Otherwise a new node is
    /// built and this one is left unchanged.
    /// </summary>
    public ContinueNode WithTarget(IdentifierExpression2 newTarget)
    {
        if (ReferenceEquals(newTarget, GetTarget()))
        {
            return this;
        }
        return Create(newTarget);
    }
}
