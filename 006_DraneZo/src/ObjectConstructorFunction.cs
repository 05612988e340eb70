/// <summary>
/// Function object that owns an IszOptionsBuilder and exposes it through esxm, with esxn holding
/// zero.
/// </summary>
internal sealed class ObjectConstructorFunction : FunctionBase2 {
    private static readonly InternedText functionName;
    private IszOptionsBuilder handler;

    public ObjectConstructorFunction(Context6 context, ContextState state, FunctionPrototype functionPrototype, ObjectPrototype objectPrototype) : base(context, state, functionName) {
        fkmh = functionPrototype;
        SetHandler(new IszOptionsBuilder(context, state, this, objectPrototype));
        esxn = new ValueDescriptor((ScriptValue2)CachedNumber.Zero, (BindingFlags2)16);
        esxm = new ValueDescriptor((ScriptValue2)GetHandler(), (BindingFlags2)42);
    }
    static ObjectConstructorFunction() {
        functionName = new InternedText(StringDecoder2.GetString(1579485717));
    }
    internal IszOptionsBuilder GetHandler() {
        return handler;
    }
    private void SetHandler(IszOptionsBuilder value) {
        handler = value;
    }
}
