using System.Runtime.CompilerServices;

/// <summary>
/// Immutable syntax node holding a target identifier, a list of elements, a block and three flags
/// that only the constructor sets. Children are enumerated target first, then the list, then the
/// block. With returns the same instance when nothing changed and otherwise builds a copy that
/// carries over the flags. Through IStateHost it exposes the block as its body and always reports
/// itself as not enabled.
/// </summary>
internal sealed class FunctionDeclarationNode : Declaration, IStateHost
{
    private ReadOnlyArray<ElementBase> items;
    private IdentifierExpression2 target;
    private BlockNode2 body;
    private bool ready;
    private bool visible;
    private bool locked;

    public FunctionDeclarationNode(IdentifierExpression2 target, ReadOnlyArray<ElementBase> items, BlockNode2 body,
        bool ready, bool visible, bool locked) : base(NodeKind5.FunctionDeclaration)
    {
        SetTarget(target);
        SetItems(items);
        SetBody(body);
        SetReady(ready);
        SetVisible(visible);
        SetLocked(locked);
    }

    private void SetItems(ReadOnlyArray<ElementBase> items)
    {
        // A null list is replaced by an empty one, so GetItems and the child enumeration never see
        // null.
        if (items == null)
        {
            this.items = new ReadOnlyArray<ElementBase>();
            return;
        }

        this.items = items;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public IdentifierExpression2 GetTarget()
    {
        return target;
    }

    private void SetTarget(IdentifierExpression2 target)
    {
        this.target = target;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ReadOnlyArray<ElementBase> GetItems()
    {
        return items;
    }

    /// <summary>
    /// Returns the block stored by SetBody, the same value IStateHost.GetBody hands out.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal BlockNode2 GetResultType()
    {
        return body;
    }

    private void SetBody(BlockNode2 body)
    {
        this.body = body;
    }

    ExpressionNode2 IStateHost.GetBody()
    {
        return GetResultType();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool IsReady()
    {
        return ready;
    }

    private void SetReady(bool ready)
    {
        this.ready = ready;
    }

    /// <summary>
    /// Always false for this node, whatever the ready, visible and locked flags hold.
    /// </summary>
    bool IStateHost.IsEnabled()
    {
        return false;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool IsVisible()
    {
        return visible;
    }

    private void SetVisible(bool visible)
    {
        this.visible = visible;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool IsLocked()
    {
        return locked;
    }

    private void SetLocked(bool locked)
    {
        this.locked = locked;
    }

    /// <summary>
    /// Copies the three flags from this instance, so a node built through With can differ only in
    /// its children.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private FunctionDeclarationNode CreateCopy(IdentifierExpression2 target, ReadOnlyArray<ElementBase> items, BlockNode2 body)
    {
        return new FunctionDeclarationNode(target, items, body, IsReady(), IsVisible(), IsLocked());
    }

    internal override ElementBase Resolve(ref ExpressionContext.NodeEnumerator enumerator)
    {
        return enumerator.NextFirstListLast<ElementBase>(GetTarget(), GetItems(), GetResultType());
    }

    protected internal override object Accept(NodeVisitor visitor)
    {
        return visitor.VisitAttribute(this);
    }

    public FunctionDeclarationNode With(IdentifierExpression2 target, ReadOnlyArray<ElementBase> items, BlockNode2 body)
    {
        // Target and body are compared by reference and items through SameItems; only when all
        // three match is the existing node reused instead of allocating a copy.
        if (ReferenceEquals(target, GetTarget())
            && items.SameItems(GetItems())
            && ReferenceEquals(body, GetResultType()))
        {
            return this;
        }

        return CreateCopy(target, items, body);
    }
}
