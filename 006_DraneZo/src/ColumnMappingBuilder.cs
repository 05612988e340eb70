internal sealed partial class ColumnMappingBuilder : ArrayObject
{
    /// <summary>
    /// Unlike the ProxyBase2 builders, this one passes only the loader to its base constructor, so
    /// the ContextState is stored in state here. Configure depends on it through GetConfig.
    /// </summary>
    internal ColumnMappingBuilder(Context6 loader, ContextState manager, ObjectPrototype engine) : base(loader)
    {
        state = manager;
        Prototype = engine;
    }

    protected override void Configure()
    {
        // Each of the first nine entries calls a config getter once, while Configure runs, so the
        // descriptors hold whatever those getters returned at that moment. The tenth entry is a
        // one-argument callback named by the same string as its key, and it is the only entry
        // whose first flag is true.
        var requiredParams = new ArgumentList(10,false)
        {
            [(CachedString)StringDecoder2.GetString(1579485238)] = new ValueDescriptor(state.GetConfig().GetEntry1(), false, false, true),
            [(CachedString)StringDecoder2.GetString(1579485395)] = new ValueDescriptor(state.GetConfig().GetEntry2(),false,false,true),
            [(CachedString)StringDecoder2.GetString(1579485777)] = new ValueDescriptor(state.GetConfig().GetEntry3(), false, false, true),
            [(CachedString)StringDecoder2.GetString(1579485706)] = new ValueDescriptor(state.GetConfig().GetEntry4(), false, false, true),
            [(CachedString)StringDecoder2.GetString(1579485316)] = new ValueDescriptor(state.GetConfig().GetEntry5(), false, false, true),
            [(CachedString)StringDecoder2.GetString(1581206058)] = new ValueDescriptor(state.GetConfig().GetEntry6(),false,false,true),
            [(CachedString)StringDecoder2.GetString(1579485717)] = new ValueDescriptor(state.GetConfig().GetEntry7(), false, false, true),
            [(CachedString)StringDecoder2.GetString(1579485735)] = new ValueDescriptor(state.GetConfig().GetEntry8(), false, false, true),
            [(CachedString)StringDecoder2.GetString(1579485902)] = new ValueDescriptor(state.GetConfig().GetEntry9(), false, false, true),
            [(CachedString)StringDecoder2.GetString(1579485918)] = new ValueDescriptor(new CallbackFunction(GetContext(), StringDecoder2.GetString(1579485918), CreateEmptySet, 1, BindingFlags2.Configurable), true, false, true)
        };
        SetProperties(requiredParams);
        var optionalParams = new ExportTable(1)
        {
            [NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579485673), BindingFlags2.Configurable)
        };
        SetExports(optionalParams);
    }

    /// <summary>
    /// Ignores both the receiver and the arguments and builds a new ObjectSet with both counts
    /// zero, so every call returns a distinct empty object.
    /// </summary>
    private ScriptValue2 CreateEmptySet(ScriptValue2 instance, ScriptValue2[] parameters)
    {
        var func = new ObjectSet(Context, 0u, 0u);
        return func;
    }
}
