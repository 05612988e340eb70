/*
 * An immutable template literal node holding two read-only arrays, quasis and expressions.
 * Traversal passes both arrays to the enumerator's NextFromTokens, and visitors receive the node
 * through VisitPairs. WithParts produces a changed copy only when needed.
 */
using System.Runtime.CompilerServices;

internal sealed class TemplateLiteralNode
    : ListBackedPropertyHost
{
    private readonly ReadOnlyArray<TemplateNode> quasis;
    private readonly ReadOnlyArray<ListBackedPropertyHost> expressions;

    public TemplateLiteralNode(ReadOnlyArray<TemplateNode> datasetLike, ReadOnlyArray<ListBackedPropertyHost> isValidQuality) : base(NodeKind5.TemplateLiteral)
    {
        quasis = datasetLike;
        expressions = isValidQuality;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ReadOnlyArray<TemplateNode> Quasis()
    {
        return quasis;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ReadOnlyArray<ListBackedPropertyHost> Expressions()
    {
        return expressions;
    }

    internal override ElementBase Traverse(ref ExpressionContext.NodeEnumerator enumerator)
    {
        // Child order is decided by NextFromTokens from both arrays; this node only supplies them.
        return enumerator.NextFromTokens(Quasis(), Expressions());
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static TemplateLiteralNode Create(ReadOnlyArray<TemplateNode> datasetLike, ReadOnlyArray<ListBackedPropertyHost> isValidQuality)
    {
        return new TemplateLiteralNode(datasetLike, isValidQuality);
    }

    protected internal override object Accept(NodeVisitor visitor)
    {
        return visitor.VisitPairs(this);
    }

    public TemplateLiteralNode WithParts(ReadOnlyArray<TemplateNode> datasetLike, ReadOnlyArray<ListBackedPropertyHost> isValidQuality)
    {
        // Returns this when both new arrays hold the same items as the current ones. A new node is
        // built only when either array differs, so an unchanged rewrite keeps the same instance.
        if (!datasetLike.SameItems(Quasis()) || !isValidQuality.SameItems(Expressions()))
        {
            return Create(datasetLike, isValidQuality);
        }
        return this;
    }
}
