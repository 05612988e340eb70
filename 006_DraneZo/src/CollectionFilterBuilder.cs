internal sealed partial class CollectionFilterBuilder : ProxyBase2
{
    /// <summary>
    /// Prototype and defaultValue are stored on the instance because Configure reads defaultValue
    /// when it builds the property list.
    /// </summary>
    public CollectionFilterBuilder(Context6 loader, ContextState manager, UnsupportedNode defValue, ObjectPrototype engine) : base(loader, manager)
    {
        Prototype = engine;
        defaultValue = defValue;
    }

    protected override void Configure()
    {
        // A single property entry holds defaultValue. SetProperties installs it, and then
        // SetExports adds the Builtin12 entry with a configurable string value.
        var requiredParams = new ArgumentList(2, false)
        {
            [(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor(defaultValue, true, false, true)
        };

        SetProperties(requiredParams);

        var optionalParams = new ExportTable(1)
        {
            [NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579485920), BindingFlags2.Configurable)
        };

        SetExports(optionalParams);
    }
}
