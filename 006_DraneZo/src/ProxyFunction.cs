/// <summary>
/// Function object that owns a SettingsDescriptor and exposes it through esxm, with esxn holding
/// zero.
/// </summary>
internal sealed class ProxyFunction : FunctionBase2 {
    private static readonly InternedText functionName;
    private SettingsDescriptor state;

    public ProxyFunction(Context6 context, ContextState contextState, FunctionPrototype functionPrototype, ObjectPrototype objectPrototype) : base(context, contextState, functionName) {
        fkmh = functionPrototype;
        SetState(new SettingsDescriptor(context, contextState, this, objectPrototype));
        esxn = new ValueDescriptor((ScriptValue2)CachedNumber.Zero, (BindingFlags2)16);
        esxm = new ValueDescriptor((ScriptValue2)GetState(), (BindingFlags2)42);
    }
    static ProxyFunction() {
        functionName = new InternedText(StringDecoder2.GetString(1579485316));
    }
    internal SettingsDescriptor GetState() {
        return state;
    }
    private void SetState(SettingsDescriptor value) {
        state = value;
    }
}
