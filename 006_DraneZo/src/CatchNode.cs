/*
 * Syntax-tree node for a catch clause that holds two children: a filter expression and a body
 * block. As the code stands, GetBody returns the stored filter and GetFilter returns the stored
 * block. With returns the same instance when both arguments are reference-equal to the current
 * children, and otherwise allocates a new node, so a rewrite that changes nothing keeps object
 * identity.
 */
using System.Runtime.CompilerServices;

/// <summary>
/// Represents C# catch clause.
/// </summary>
internal sealed class CatchNode : ElementBase
{
    private ElementBase filter;
    private BlockNode2 block;

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    /// <param name="filter">Filter expression.</param>
    /// <param name="block">Catch body.</param>
    public CatchNode(ElementBase filter, BlockNode2 block)
        : base(NodeKind5.CatchClause)
    {
        // Both children are stored without checks, so either one may be null.
        this.SetFilterExpression(filter);
        this.SetBlock(block);
    }

    /// <summary>
    /// Filter expression.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ElementBase GetBody()
    {
        return this.filter;
    }

    private void SetFilterExpression(ElementBase value)
    {
        this.filter = value;
    }

    /// <summary>
    /// Catch body.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal BlockNode2 GetFilter()
    {
        return this.block;
    }

    private void SetBlock(BlockNode2 value)
    {
        this.block = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static CatchNode Create(ElementBase filter, BlockNode2 block)
    {
        return new CatchNode(filter, block);
    }

    internal override ElementBase Rewrite(ref ExpressionContext.NodeEnumerator enumerator)
    {
        var filterExpression = this.GetBody();
        ElementBase result;
        // The filter is passed first and the block second; NextFirstNonNull decides which of them
        // the enumerator yields.
        result = enumerator.NextFirstNonNull(filterExpression, (ElementBase)this.GetFilter());
        return result;
    }

    protected internal override object Accept(NodeVisitor visitor)
    {
        return visitor.VisitCase(this);
    }

    public CatchNode With(ElementBase filter, BlockNode2 block)
    {
        if (ReferenceEquals(filter, this.GetBody()) && ReferenceEquals(block, this.GetFilter()))
        {
            return this;
        }
        return CatchNode.Create(filter, block);
    }
}
