/*
 * A node of kind ImportAttribute holds a source and a target that are fixed after construction,
 * because both setters are private. ApplyTo hands the pair to the enumerator, and Accept
 * dispatches to the visitor's VisitArgument. Merge builds a new node only when either part
 * changes.
 */
using System.Runtime.CompilerServices;

internal sealed class MergeableImport : ElementBase
{
    private ListBackedPropertyHost source;
    private Directive target;

    public MergeableImport(ListBackedPropertyHost source, Directive target)
        : base(NodeKind5.ImportAttribute)
    {
        SetSource(source);
        SetTarget(target);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost GetSource()
    {
        return source;
    }

    private void SetSource(ListBackedPropertyHost value)
    {
        source = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal Directive GetTarget()
    {
        return target;
    }

    private void SetTarget(Directive value)
    {
        target = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static MergeableImport Create(ListBackedPropertyHost source, Directive target)
    {
        return new MergeableImport(source, target);
    }

    internal override ElementBase ApplyTo(ref ExpressionContext.NodeEnumerator enumerator)
    {
        return enumerator.NextPair(GetSource(), GetTarget());
    }

    protected internal override object Accept(NodeVisitor visitor)
    {
        return visitor.VisitArgument(this);
    }

    /// <summary>
    /// Identity is checked by reference, not equality. Passing the same two instances returns this,
    /// while an equal but distinct object produces a fresh node.
    /// </summary>
    public MergeableImport Merge(ListBackedPropertyHost source, Directive target)
    {
        if ((object)source != (object)GetSource() || (object)target != (object)GetTarget())
        {
            return Create(source, target);
        }
        return this;
    }
}
