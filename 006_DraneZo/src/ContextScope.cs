/// <summary>
/// Pairs a SizeProvider with a LayoutContainer2; both are fixed by the constructor as readonly
/// fields and are only read afterward through the two getters.
/// </summary>
internal sealed class ContextScope {
    private readonly SizeProvider context;

    private readonly LayoutContainer2 scope;

    public ContextScope(SizeProvider context, LayoutContainer2 scope) {
        this.context = context;
        this.scope = scope;
    }

    internal SizeProvider GetContext() {
        return context;
    }

    internal LayoutContainer2 GetScope() {
        return scope;
    }
}
