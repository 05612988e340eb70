using System.Runtime.CompilerServices;

/// <summary>
/// The ResourceOperator2 node.
/// </summary>
internal sealed class ResourceOperator2 : ListBackedPropertyHost, IStateHost
{
    /// <summary>
    /// The value of _ids.
    /// </summary>
    private ReadOnlyArray<ElementBase> ids;

    /// <summary>
    /// The value of _expression.
    /// </summary>
    private ExpressionNode2 expression;

    /// <summary>
    /// The value of _hasEvent.
    /// </summary>
    private bool hasEvent;

    /// <summary>
    /// The value of _hasContext.
    /// </summary>
    private bool hasContext;

    /// <summary>
    /// The value of _isLazy.
    /// </summary>
    private bool isLazy;

    /// <summary>
    /// The constructor of ResourceOperator2.
    /// </summary>
    /// <param name="ids">The item collection to set.</param>
    /// <param name="expression">The expression to set.</param>
    /// <param name="hasEvent">The enabled flag to set.</param>
    /// <param name="hasContext">The visible flag to set.</param>
    /// <param name="isLazy">The locked flag to set.</param>
    public ResourceOperator2(ReadOnlyArray<ElementBase> ids, ExpressionNode2 expression, bool hasEvent, bool hasContext, bool isLazy)
        : base(NodeKind5.ArrowFunctionExpression)
    {
        // Setters run in the constructor so a null ids collection is replaced by an empty one from
        // the start.
        this.SetIds(ids);
        this.SetExpression(expression);
        this.SetHasEvent(hasEvent);
        this.SetHasContext(hasContext);
        this.SetIsLazy(isLazy);
    }

    /// <summary>
    /// Set the value of _ids, using an empty collection for null.
    /// </summary>
    /// <param name="ids">The item collection to set.</param>
    private void SetIds(ReadOnlyArray<ElementBase> ids)
    {
        // A null collection becomes an empty one, so GetItems never returns null for instances
        // built through this constructor.
        if (ids == null)
        {
            this.ids = new ReadOnlyArray<ElementBase>();
            return;
        }

        this.ids = ids;
    }

    /// <summary>
    /// Get the target.
    /// </summary>
    /// <returns>Always returns null.</returns>
    IdentifierExpression2 IStateHost.GetTarget()
    {
        // This node has no target of its own.
        return null;
    }

    /// <summary>
    /// Get the value of _ids.
    /// </summary>
    /// <returns>The value of _ids.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] [System.Runtime.CompilerServices.SpecialName]
    public ReadOnlyArray<ElementBase> GetItems()
    {
        return this.ids;
    }

    /// <summary>
    /// Get the value of _expression.
    /// </summary>
    /// <returns>The value of _expression.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] [System.Runtime.CompilerServices.SpecialName]
    public ExpressionNode2 GetExpression()
    {
        return this.expression;
    }

    /// <summary>
    /// Set the value of _expression.
    /// </summary>
    /// <param name="expression">The expression to set.</param>
    private void SetExpression(ExpressionNode2 expression)
    {
        this.expression = expression;
    }

    /// <summary>
    /// Check whether the node is ready.
    /// </summary>
    /// <returns>Always returns false.</returns>
    bool IStateHost.IsReady()
    {
        // The node always reports not ready.
        return false;
    }

    /// <summary>
    /// Get the value of hasEvent.
    /// </summary>
    /// <returns>The value of hasEvent.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabled()
    {
        return this.hasEvent;
    }

    /// <summary>
    /// Set the value of hasEvent.
    /// </summary>
    /// <param name="hasEvent">The value to set.</param>
    private void SetHasEvent(bool hasEvent)
    {
        this.hasEvent = hasEvent;
    }

    /// <summary>
    /// Get the value of hasContext.
    /// </summary>
    /// <returns>The value of hasContext.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] [System.Runtime.CompilerServices.SpecialName]
    public bool IsVisible()
    {
        return this.hasContext;
    }

    /// <summary>
    /// Set the value of hasContext.
    /// </summary>
    /// <param name="hasContext">The value to set.</param>
    private void SetHasContext(bool hasContext)
    {
        this.hasContext = hasContext;
    }

    /// <summary>
    /// Get the value of isLazy.
    /// </summary>
    /// <returns>The value of isLazy.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] [System.Runtime.CompilerServices.SpecialName]
    public bool IsLocked()
    {
        return this.isLazy;
    }

    /// <summary>
    /// Set the value of isLazy.
    /// </summary>
    /// <param name="isLazy">The value to set.</param>
    private void SetIsLazy(bool isLazy)
    {
        this.isLazy = isLazy;
    }

    /// <summary>
    /// Create a new instance with the given items and expression and the current flags.
    /// </summary>
    /// <returns>New instance of ResourceOperator2.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private ResourceOperator2 CreateCopy(ReadOnlyArray<ElementBase> ids, ExpressionNode2 expression)
    {
        ReadOnlyArray<ElementBase> newIds = ids;
        ExpressionNode2 newExpression = expression;

        // The copy keeps this node's three flags; only items and expression change.
        ResourceOperator2 newRecord = new ResourceOperator2(newIds, newExpression, this.IsEnabled(), this.IsVisible(), this.IsLocked());
        return newRecord;
    }

    /// <summary>
    /// Evaluate the node with the enumerator.
    /// </summary>
    /// <param name="context">The node enumerator.</param>
    /// <returns>The resulting node.</returns>
    internal override ElementBase Evaluate(ref ExpressionContext.NodeEnumerator context)
    {
        ReadOnlyArray<ElementBase> oldIds = this.GetItems();
        // Items are visited first, then the expression.
        return context.NextListThen<ElementBase>(oldIds, (ElementBase)this.GetExpression());
    }

    /// <summary>
    /// Accept a visitor.
    /// </summary>
    /// <param name="visitor">The visitor.</param>
    /// <returns>The result of the visitor.</returns>
    protected internal override object Accept(NodeVisitor visitor)
    {
        // Dispatch goes to VisitMethodDeclaration although the node kind passed to the base is
        // ArrowFunctionExpression.
        return visitor.VisitMethodDeclaration(this);
    }

    /// <summary>
    /// Return this node if the items and expression are unchanged, otherwise a new node.
    /// </summary>
    /// <param name="ids">The item collection.</param>
    /// <param name="expression">The expression.</param>
    /// <returns>This instance or a new instance of ResourceOperator2.</returns>
    public ResourceOperator2 WithResources(ReadOnlyArray<ElementBase> ids, ExpressionNode2 expression)
    {
        ReadOnlyArray<ElementBase> newIds = ids;
        // Items are compared by SameItems but the expression by reference, so an equal but
        // distinct expression still yields a new node.
        if (newIds.SameItems(this.GetItems()) && (object)expression == (object)this.GetExpression())
        {
            // Returning this when nothing changed lets callers detect an unchanged tree by
            // reference.
            return this;
        }
        else
        {
            return this.CreateCopy(ids, expression);
        }
    }
}
