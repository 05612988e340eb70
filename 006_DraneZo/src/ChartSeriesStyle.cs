internal sealed partial class ChartSeriesStyle : ProxyBase2 {
    /// <summary>
    /// Keeps the source function and the options prototype; RegisterDescriptors later exposes the
    /// source function.
    /// </summary>
    public ChartSeriesStyle(Context6 realm, ContextState state, PlaceholderFunction source, ObjectPrototype options) : base(realm, state) {
        seriesOptions = options;
        seriesSource = source;
    }

    protected override void RegisterDescriptors() {
        ArgumentList properties = new ArgumentList(2, false);
        // The source function becomes an own data property whose three descriptor flags are passed
        // as true, false, true.
        properties[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor((ScriptValue2)seriesSource, (bool?)true, (bool?)false, (bool?)true);
        SetOwnProperties(properties);
        ExportTable symbols = new ExportTable(1);
        // The symbol-keyed own property holds a fixed decoded string and has only the Configurable
        // flag.
        symbols[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579485794), BindingFlags2.Configurable);
        SetOwnSymbols(symbols);
    }
}
