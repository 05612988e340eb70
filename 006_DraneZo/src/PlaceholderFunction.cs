/// <summary>
/// Function object that owns a ChartSeriesStyle built against the given object prototype and
/// exposes it through esxm, with esxn holding zero.
/// </summary>
internal sealed class PlaceholderFunction : FunctionBase2 {
    private static readonly InternedText functionName;
    private ChartSeriesStyle core;

    public PlaceholderFunction(Context6 context, ContextState state, FunctionPrototype functionPrototype, ObjectPrototype objectPrototype) : base(context, state, functionName) {
        fkmh = functionPrototype;
        // The core has to exist before esxm is built, because esxm wraps the value returned by
        // GetCore.
        SetCore(new ChartSeriesStyle(context, state, this, objectPrototype));
        esxn = new ValueDescriptor((ScriptValue2)CachedNumber.Zero, (BindingFlags2)16);
        esxm = new ValueDescriptor((ScriptValue2)GetCore(), (BindingFlags2)42);
    }
    static PlaceholderFunction() {
        functionName = new InternedText(StringDecoder2.GetString(1579485777));
    }
    internal ChartSeriesStyle GetCore() {
        return core;
    }
    private void SetCore(ChartSeriesStyle value) {
        core = value;
    }
}
