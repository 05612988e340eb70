internal sealed partial class StateOptionHost : BaseBinding
{
    /// <summary>
    /// Keeps the function table as sourceModel and the handler registration that becomes the
    /// exposed value.
    /// </summary>
    public StateOptionHost(BindingContext context, Scope scope, HandlerRegistration registration, FunctionTable functions)
        : base(context, scope)
    {
        this.sourceModel = functions;
        this.StateSource = registration;
    }

    /// <summary>
    /// Publishes the registration as one data property with three explicit attribute flags, plus a
    /// configurable tag symbol holding a fixed string.
    /// </summary>
    protected override void RegisterStateOptions()
    {
        DescriptorSet properties = new DescriptorSet(2, false);
        properties[(PropertyKey)StringTable.Lookup(-1427970319)] = new Binding((ScriptValue)this.StateSource, new bool?(true), new bool?(false), new bool?(true));
        this.SetProperties(properties);
        DescriptorBuilder symbols = new DescriptorBuilder(1);
        symbols[Keys.Tag] = new Binding((ScriptValue)StringTable.Lookup(-1426221934), ValueFlags.Configurable);
        this.SetSymbolProperties(symbols);
    }
}
