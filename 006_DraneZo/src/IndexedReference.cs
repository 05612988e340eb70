/// <summary>
/// Reference component identified by an ordinal, a stream node, or both. Run does nothing, and a
/// match needs equal base state, an equal ordinal and the very same node instance.
/// </summary>
internal class IndexedReference : ComponentBase3 {
    private int ordinal;
    private StreamNode reference;
    protected IndexedReference(ComponentKind kind, TokenKind3 token, int ordinal) : base(kind, token) {
        this.ordinal = ordinal;
    }
    internal IndexedReference(TokenKind3 token, int ordinal) : base(ComponentKind.Reference, token) {
        this.ordinal = ordinal;
    }
    /// <summary>
    /// This constructor leaves the ordinal at its default of 0, so a node-only reference still
    /// compares on ordinal 0.
    /// </summary>
    internal IndexedReference(TokenKind3 token, StreamNode reference) : base(ComponentKind.Reference, token) {
        this.reference = reference;
    }
    internal IndexedReference(TokenKind3 token, byte flags, int ordinal) : base(ComponentKind.Reference, token, flags) {
        this.ordinal = ordinal;
    }
    /// <summary>
    /// Shared sentinel with an undefined token, flags 0, ordinal -1 and no node.
    /// </summary>
    internal static readonly IndexedReference Empty = new IndexedReference(TokenKind3.Undefined, 0, -1);
    internal int GetOrdinal() {
        return ordinal;
    }
    internal void SetOrdinal(int value) {
        ordinal = value;
    }
    internal StreamNode GetReference() {
        return reference;
    }
    internal void SetReference(StreamNode value) {
        reference = value;
    }
    internal override void Run() {
    }
    /// <summary>
    /// Nodes are compared by identity, so two distinct nodes with equal content still fail to
    /// match.
    /// </summary>
    internal override bool Matches(ComponentBase3 other, bool strict = true) {
        if (!base.Matches(other, strict)) {
            return false;
        }
        IndexedReference candidate = other as IndexedReference;
        return candidate != null && ordinal == candidate.ordinal && object.ReferenceEquals(reference, candidate.reference);
    }
}
