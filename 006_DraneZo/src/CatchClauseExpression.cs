/// <summary>
/// Represents one or all exceptions that meet catch filter conditions
/// </summary>
internal sealed class CatchClauseExpression : Expression4
{
    /// <summary>
    /// Type filter for the exceptions this catch clause should catch
    /// If this is null, all exceptions are caught
    /// </summary>
    private Expression4 typeReference;
    
    /// <summary>
    /// Name of the variable
    /// If this is null, no variable is used
    /// </summary>
    private ozf variable;

    /// <summary>
    /// Initializes a new instance of the <see cref="CatchClauseExpression"/> class.
    /// </summary>
    /// <param name="typeRef">Type reference.</param>
    /// <param name="variableName">Name of the variable.</param>
    public CatchClauseExpression(Expression4 typeRef, ozf variableName)
        : base(NodeKind2.CatchClause)
    {
        // The setters are private and are only called from here, so both parts are fixed once the
        // node is built.
        SetDeclaration(typeRef);
        SetBody(variableName);
    }

    /// <summary>
    /// Type filter for the exceptions this catch clause should catch
    /// If this is null, all exceptions are caught
    /// </summary>
    internal Expression4 GetDeclaration()
    {
        return typeReference;
    }
    
    /// <summary>
    /// Sets the type reference.
    /// </summary>
    /// <param name="value">Value.</param>
    private void SetDeclaration(Expression4 value)
    {
        typeReference = value;
    }

    /// <summary>
    /// Name of the variable
    /// If this is null, no variable is used
    /// </summary>
    internal ozf GetBody()
    {
        return variable;
    }

    /// <summary>
    /// Sets the variable name.
    /// </summary>
    /// <param name="value">Value.</param>
    private void SetBody(ozf value)
    {
        variable = value;
    }
    
    /// <summary>
    /// Creates a new instance of the <see cref="CatchClauseExpression"/> class.
    /// </summary>
    /// <param name="typeRef">Type reference.</param>
    /// <param name="nameToken">Name token.</param>
    /// <returns></returns>
    private static CatchClauseExpression Create(Expression4 typeRef, ozf nameToken)
    {
        return new CatchClauseExpression(typeRef, nameToken);
    }

    internal override Expression4 Evaluate(ref NodeSequence.NodeEnumerator enumerator)
    {
        // The cast requires ozf to be an Expression4. Either part may be null, as the field docs
        // allow.
        return enumerator.TakeFirstNonNullPair(GetDeclaration(), (Expression4)GetBody());
    }

    protected internal override object Accept(IVisitor2 visitor)
    {
        return visitor.__n30d76e00293931b312132b88(this);
    }

    /// <summary>
    /// Returns an instance with the specified parts, or this instance if they are unchanged.
    /// </summary>
    /// <param name="typeRef">Type reference.</param>
    /// <param name="nameToken">Name token.</param>
    public CatchClauseExpression WithParts(Expression4 typeRef, ozf nameToken)
    {
        // Parts are compared by reference, not by value. An equal but distinct part still produces
        // a new node. When both references match, the same instance comes back, so callers can
        // detect no change.
        return (!ReferenceEquals(typeRef, GetDeclaration()) || !ReferenceEquals(nameToken, GetBody())) ? Create(typeRef, nameToken) : this;
    }
}
