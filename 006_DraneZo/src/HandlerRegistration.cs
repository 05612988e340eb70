/// <summary>
/// Constructor-like component whose prototype property holds a StateOptionHost created for it. A
/// single static descriptor is shared by every instance. The host is created in the constructor
/// before the length and prototype bindings, because the prototype binding reads it back through
/// GetHandler.
/// </summary>
internal sealed class HandlerRegistration : ComponentBase
{
    private static readonly Descriptor descriptor;
    private StateOptionHost handler;

    public HandlerRegistration(BindingContext context, Scope scope, CallContext callContext, FunctionTable functionTable) : base(context, scope, descriptor)
    {
        sourceModel = callContext;
        // This must run before prototypeBinding is built; otherwise GetHandler would still return
        // null there.
        SetHandler(new StateOptionHost(context, scope, this, functionTable));
        lengthBinding = new Binding((ScriptValue)CoreNames.DefaultLength, ValueFlags.Configurable);
        prototypeBinding = new Binding((ScriptValue)GetHandler(), ValueFlags.ConfigurableSet | ValueFlags.WritableSet | ValueFlags.EnumerableSet);
    }

    static HandlerRegistration()
    {
        descriptor = new Descriptor(StringTable.Lookup(-1426221981));
    }

    internal StateOptionHost GetHandler()
    {
        return handler;
    }

    private void SetHandler(StateOptionHost value)
    {
        handler = value;
    }
}
