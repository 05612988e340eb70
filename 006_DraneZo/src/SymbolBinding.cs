internal sealed partial class SymbolBinding : ContentVisitorWrapper
{
    public SymbolBinding(EnumerableSourceBase source, BindingHost host)
        : base(source)
    {
        // Keeps the host; the source goes to ContentVisitorWrapper.
        fdwd = host;
    }
}
