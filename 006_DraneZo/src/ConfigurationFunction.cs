internal sealed partial class ConfigurationFunction : ProxyBase2 {
    /// <summary>
    /// Keeps the supplied option set in options, which Initialize later publishes as a property
    /// value.
    /// </summary>
    public ConfigurationFunction(Context6 context, ContextState state, OptionSet4 optionSet, ObjectPrototype prototype) : base(context, state) {
        Prototype = prototype;
        options = optionSet;
    }
    protected override void Initialize() {
        ArgumentList properties = new ArgumentList(2, false);
        // Publishes the option set under a decoded name, with the three boolean arguments of
        // ValueDescriptor setting its attribute flags.
        properties[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor((ScriptValue2) options, true, false, true);
        SetProperties(properties);
        ExportTable symbols = new ExportTable(1);
        // Adds one symbol-keyed property holding a decoded string, marked only Configurable.
        symbols[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2) StringDecoder2.GetString(1579487684), BindingFlags2.Configurable);
        SetSymbols(symbols);
    }
}
