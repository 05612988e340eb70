using System.Runtime.CompilerServices;

#nullable disable annotations

/// <summary>
/// Represents an AST node for a try statement.
/// </summary>
internal sealed class TryStatementNode : FillableResource
{
    private BlockNode2 tryBlock;
    private CatchNode catchClauses;
    private BlockNode2 finallyBlock;

    /// <summary>
    /// Initializes a new instance of the <see cref="TryStatementNode"/> class.
    /// </summary>
    public TryStatementNode(BlockNode2 test, CatchNode thenPart, BlockNode2 elsePart)
      : base(NodeKind5.TryStatement)
    {
        SetTryBlock(test);
        SetCatchClauses(thenPart);
        SetFinallyBlock(elsePart);
    }

    /// <summary>
    /// Gets the try block.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal BlockNode2 GetTryBlock()
    {
        return tryBlock;
    }

    private void SetTryBlock(BlockNode2 value)
    {
        tryBlock = value;
    }

    /// <summary>
    /// Gets the catch clauses.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal CatchNode GetCatchClauses()
    {
        return catchClauses;
    }

    private void SetCatchClauses(CatchNode value)
    {
        catchClauses = value;
    }

    /// <summary>
    /// Gets the finally block.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal BlockNode2 GetFinallyBlock()
    {
        return finallyBlock;
    }

    private void SetFinallyBlock(BlockNode2 value)
    {
        finallyBlock = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static TryStatementNode Create(BlockNode2 test, CatchNode thenPart, BlockNode2 elsePart)
    {
        return new TryStatementNode(test, thenPart, elsePart);
    }

    /// <inheritdoc />
    internal override ElementBase Translate(ref ExpressionContext.NodeEnumerator visitor)
    {
        // The children are handed over in source order: try block, catch clauses, then finally
        // block.
        return visitor.NextSecondOptional(GetTryBlock(), GetCatchClauses(), GetFinallyBlock());
    }

    /// <inheritdoc />
    protected internal override object __n8434553e4cedd6c23429b2a2(NodeVisitor visitor)
    {
        return visitor.VisitRange(this);
    }

    /// <summary>
    /// Returns this node when all children are unchanged; otherwise a new node with the given children.
    /// </summary>
    public TryStatementNode WithChildren(BlockNode2 newTest, CatchNode newThenPart, BlockNode2 newElsePart)
    {
        // Children are compared by reference, so an unchanged subtree keeps this node and callers
        // can detect "no change" by identity.
        return newTest == GetTryBlock() && newThenPart == GetCatchClauses() && newElsePart == GetFinallyBlock()
          ? this
          : Create(newTest, newThenPart, newElsePart);
    }
}
