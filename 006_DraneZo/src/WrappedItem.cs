/// <summary>
/// Adapts an ILabeled to ISizedText; its text is the inner label, and its size is always reported
/// as 0.
/// </summary>
internal sealed class WrappedItem : ISizedText
{
    private ILabeled inner;

    public WrappedItem(ILabeled inner) { this.inner = inner; }

    public ILabeled GetInner() { return inner; }

    public int GetSize() { return 0; }

    public string ToText() { return inner.Label(); }
}
