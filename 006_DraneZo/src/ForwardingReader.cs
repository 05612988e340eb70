/// <summary>
/// Delegates GetName to a CompositeLabel that wraps the source, passing null as its first argument.
/// </summary>
internal sealed class ForwardingReader : INamed {
    private INamed inner;
    public ForwardingReader(INamed source) {
        inner = new CompositeLabel(null, source);
    }
    public string GetName() => inner.GetName();
}
