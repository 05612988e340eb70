/// <summary>
/// Immutable node built from a Directive (left), a ListBackedPropertyHost (right) and a
/// ReadOnlyArray of MergeableImport items, tagged NodeKind5.ExportAllDeclaration. Build passes the
/// parts to the enumerator as right, then left, then the list, and the visitor hook dispatches to
/// VisitInterface. WithParts returns this instance when nothing changed and otherwise goes through
/// Create, whose parameters run right, left, items while the constructor takes left, right, items.
/// </summary>
internal sealed class ChainedSelector : SelectorBase {
    private readonly ReadOnlyArray<MergeableImport> _items;
    private Directive _left;
    private ListBackedPropertyHost _right;
    public ChainedSelector(Directive left, ListBackedPropertyHost right, ReadOnlyArray<MergeableImport> items) : base(NodeKind5.ExportAllDeclaration) {
        SetLeft(left);
        SetRight(right);
        _items = items;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal Directive GetLeft() {
        return _left;
    }
    private void SetLeft(Directive left) {
        _left = left;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost GetRight() {
        return _right;
    }
    private void SetRight(ListBackedPropertyHost right) {
        _right = right;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal ReadOnlyArray<MergeableImport> GetItems() {
        return _items;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static ChainedSelector Create(ListBackedPropertyHost right, Directive left, ReadOnlyArray<MergeableImport> items) {
        return new ChainedSelector(left, right, items);
    }
    internal override ElementBase Build(ref ExpressionContext.NodeEnumerator enumerator) {
        // Right goes before left here, so NextFirstSecondList sees the parts in the opposite order
        // to the constructor's.
        return enumerator.NextFirstSecondList<MergeableImport>((ElementBase)GetRight(), (ElementBase)GetLeft(), GetItems());
    }
    protected internal override object __n8434553e4cedd6c23429b2a2(NodeVisitor visitor) {
        return visitor.VisitInterface(this);
    }
    public ChainedSelector WithParts(ListBackedPropertyHost right, Directive left, ReadOnlyArray<MergeableImport> items) {
        // The two nodes are compared by reference and the list by SameItems, so an equal but
        // distinct node still produces a new instance.
        if ((object)right == (object)GetRight() && (object)left == (object)GetLeft() && items.SameItems(GetItems())) {
            return this;
        }
        return Create(right, left, items);
    }
}
