internal sealed partial class ScopedResourceBinder : ResourceBinderBase
{
    public ScopedResourceBinder(HostContext parent, BindingScope parsedData, ModelDescriptor fragment, ConfigurationSource parentObject) : base(parent, parsedData, ScopedResourceBinder.resourceName)
    {
        this.Descriptor = fragment;
        // The context receives this binder, so it must exist before ContextRecord is built; line
        // 12 reads it back through GetBindingContext.
        this.SetBindingContext(new BindingContext(parent, parsedData, this, parentObject));
        this.KeyRecord = new BindingRecord(BindingKeys.SharedKey, BindingKind.Static);
        // This record wraps the context just set, so the two stay paired for this binder.
        this.ContextRecord = new BindingRecord(this.GetBindingContext(), BindingKind.Instance);
    }

    static ScopedResourceBinder()
    {
        // Runs once per type, before any constructor passes resourceName to the base.
        ScopedResourceBinder.resourceName = new ResourceName(TextLookup.Get(-1595737972));
    }

    internal BindingContext GetBindingContext()
    {
        return this.bindingContext;
    }

    private void SetBindingContext(BindingContext value)
    {
        this.bindingContext = value;
    }

    private static ResolvedBinding ResolveBinding(RequestContext parserContext)
    {
        return parserContext.GetScopedBinder().GetBindingContext();
    }

    private static BindingFactory CreateFactory(HostContext param0, BindingScope param1, object obj)
    {
        return new BindingFactory(param0);
    }

    /// <summary>
    /// Intentionally does nothing when a binding changes.
    /// </summary>
    private static void OnBindingChanged(BindingFactory param0, BindingTarget param1, BindingTarget param2)
    {
    }
}
