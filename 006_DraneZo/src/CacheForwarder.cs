/// <summary>
/// Forwards text-state loads and saves, flag unchanged, to the backing graphics state given at
/// construction.
/// </summary>
internal sealed class CacheForwarder : CacheBase {
    internal IGraphicsState Backing;
    public CacheForwarder(IGraphicsStateWriter writer, IGraphicsState backing) : base(writer) {
        Backing = backing;
    }
    internal override Entry Load(bool flag) {
        return Backing.GetTextState(flag);
    }
    internal override void Save(Entry entry, bool flag) {
        Backing.SetTextState(entry, flag);
    }
    /// <summary>
    /// Has an empty body, so both flags are discarded.
    /// </summary>
    public override void SetFlags(bool first, bool second) {
    }
}
