/*
 * Wraps a read-only array of FillableResource items as a StaticBlock node, offering them to child
 * enumeration and visitor dispatch. WithSource gives copy-on-change updates: it returns the same
 * instance when the items match and otherwise builds a new node through Create.
 */
using System.Runtime.CompilerServices;

internal sealed class ElementBinding2 : MemberInfo2 {
    private readonly ReadOnlyArray<FillableResource> source;
    public ElementBinding2(ReadOnlyArray<FillableResource> source) : base(NodeKind5.StaticBlock) {
        this.source = source;
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ReadOnlyArray<FillableResource> GetSource() {
        return source;
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static ElementBinding2 Create(ReadOnlyArray<FillableResource> source) {
        return new ElementBinding2(source);
    }
    internal override ElementBase __ndbf0b99672bf481f4f2b28e1(ref ExpressionContext.NodeEnumerator enumerator) {
        // Children are drawn from the stored array through the enumerator's list helper.
        return enumerator.NextFromList<FillableResource>(GetSource());
    }
    protected internal override object Accept(NodeVisitor visitor) {
        return visitor.VisitPattern(this);
    }
    /// <summary>
    /// Returns this binding when the items are unchanged, otherwise a new binding over the given items.
    /// </summary>
    public ElementBinding2 WithSource(ReadOnlyArray<FillableResource> newSource) {
        // Comparison uses SameItems, so a different array holding the same items still reuses this
        // node.
        if (newSource.SameItems(GetSource())) {
            return this;
        }
        return Create(newSource);
    }
}
