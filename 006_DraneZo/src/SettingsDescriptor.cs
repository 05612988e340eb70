internal sealed partial class SettingsDescriptor : ProxyBase2
{
    /// <summary>
    /// The constructor is kept so BuildDescriptors can expose it as a property.
    /// </summary>
    public SettingsDescriptor(Context6 engine, ContextState state, ProxyFunction constructor, ObjectPrototype prototype) : base(engine, state)
    {
        this.Prototype = prototype;
        this.constructor = constructor;
    }

    /// <summary>
    /// Room for two string-keyed entries is reserved, but only one is added: the stored
    /// constructor, with three explicit flag values.
    /// </summary>
    protected override void BuildDescriptors()
    {
        ArgumentList properties = new ArgumentList(2, false);
        properties[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor((ScriptValue2)this.constructor, new bool?(true), new bool?(false), new bool?(true));
        this.SetProperties(properties);
        ExportTable symbols = new ExportTable(1);
        // The single symbol-keyed entry holds a fixed string and is only configurable.
        symbols[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579485838), BindingFlags2.Configurable);
        this.SetSymbols(symbols);
    }
}
