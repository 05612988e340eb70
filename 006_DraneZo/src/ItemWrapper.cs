/// <summary>
/// A COM-visible element-scoped wrapper that holds one ValueRenderer and passes it the writer when
/// processed. It is built only through Create, and its signature is a fixed decoded string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScopeAttribute(ElementKind.Element)]
internal sealed class ItemWrapper : Initializer2
{
    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetSignature()
    {
        return StringDecoder2.GetString(1580254645);
    }
    internal static ItemWrapper Create(Exporter a, ValueRenderer b)
    {
        return new ItemWrapper(a, b);
    }
    protected override void Process(NotifyingTextWriter a)
    {
        // Processing is fully delegated; the wrapper writes nothing of its own.
        inner.__na0468dedb8280cfd70f362e5(a);
    }
    internal ValueRenderer GetInner()
    {
        return inner;
    }
    private ItemWrapper(Exporter a, ValueRenderer b) : base(a) { inner = b; }
    private readonly ValueRenderer inner;
}
