/// <summary>
/// Reference requiring a non-null target, stored in the base reference field; ToString returns a
/// fixed looked-up string rather than the target.
/// </summary>
internal sealed class ReferenceLink : ReferenceBase2 {
    internal ReferenceLink(ItemSource<NodeBase> source, string target) : base(source) {
        if (target == null) {
            throw new System.ArgumentNullException(StringTable.Lookup(2080299529));
        }

        reference = target;
    }

    public override string ToString() {
        return StringTable.Lookup(2080299540);
    }
}
