/// <summary>
/// Represents a for ... of statement.
/// </summary>
internal sealed class ForOfStatementNode : PropertyValue2
{
    /// <summary>
    /// The left expression.
    /// </summary>
    private Expression4 expression;
    /// <summary>
    /// The right expression.
    /// </summary>
    private AstNode identifier;
    /// <summary>
    /// The body.
    /// </summary>
    private PropertyValue2 body;
    private bool isAwait;

    /// <summary>
    /// Left becomes the expression and right becomes the identifier. The await flag cannot be
    /// changed after construction.
    /// </summary>
    public ForOfStatementNode(Expression4 left, AstNode right, PropertyValue2 body, bool isAwait)
        : base(NodeKind2.ForOfStatement)
    {
        SetExpression(left);
        SetIdentifier(right);
        SetBody(body);
        SetIsAwait(isAwait);
    }
    /// <summary>
    /// Gets left value.
    /// </summary>
    /// <returns>The left value.</returns>
    internal Expression4 GetExpression()
    {
        ForOfStatementNode t = this;
        return t.expression;
    }

    private void SetExpression(Expression4 value)
    {
        expression = value;
    }

    /// <summary>
    /// Gets right value.
    /// </summary>
    /// <returns>The right value.</returns>
    internal AstNode GetIdentifier()
    {
        ForOfStatementNode t = this;
        return t.identifier;
    }

    private void SetIdentifier(AstNode value)
    {
        identifier = value;
    }

    /// <summary>
    /// Gets the body.
    /// </summary>
    /// <returns>The body statement.</returns>
    internal PropertyValue2 GetBody()
    {
        ForOfStatementNode t = this;
        return t.body;
    }

    private void SetBody(PropertyValue2 value)
    {
        body = value;
    }

    internal bool IsAwait()
    {
        ForOfStatementNode t = this;
        return t.isAwait;
    }

    private void SetIsAwait(bool value)
    {
        isAwait = value;
    }

    /// <summary>
    /// Copies the await flag from this node, so Update never changes it.
    /// </summary>
    private ForOfStatementNode Create(Expression4 left, AstNode right, PropertyValue2 body)
    {
        return new ForOfStatementNode(left, right, body, IsAwait());
    }

    /// <summary>
    /// Visitor pattern for ... of ... statement evaluation
    /// </summary>
    /// <returns>Value of for ... of ... statement evaluation.</returns>
    /// <param name="state">Evaluation context.</param>
    internal override Expression4 Rewrite(ref NodeSequence.NodeEnumerator state)
    {
        // Throws InvalidCastException if the identifier or the body is not an Expression4.
        return state.TakeThree(GetExpression(), (Expression4)GetIdentifier(), (Expression4)GetBody());
    }

    /// <summary>
    /// Visitor pattern for ... of ... statement translation
    /// </summary>
    /// <returns>Value of for ... of ... statement translation.</returns>
    /// <param name="writer">Visitor.</param>
    protected internal override object Accept(IVisitor2 writer)
    {
        return writer.__n07c9f73b8bc105fa027287cf(this);
    }

    /// <summary>
    /// Creates a for ... of ... statement.
    /// </summary>
    /// <returns>A for ... of ... statement instance</returns>
    /// <param name="left">Left expression</param>
    /// <param name="right">Right expression</param>
    /// <param name="body">Body statement</param>
    public ForOfStatementNode Update(Expression4 left, AstNode right, PropertyValue2 body)
    {
        // The children are compared with ==. When all three match, the same instance comes back
        // and no new node is allocated.
        if (left == GetExpression() &&
            right == GetIdentifier() &&
            body == GetBody())
        {
            return this;
        }
        return Create(left, right, body);
    }
}
