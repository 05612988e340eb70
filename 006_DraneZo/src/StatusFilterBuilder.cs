internal sealed partial class StatusFilterBuilder : ProxyBase2
{
    /// <summary>
    /// Keeps the GridBinding for Configure, which installs it as the single property under the same
    /// key that CollectionFilterBuilder uses.
    /// </summary>
    public StatusFilterBuilder(Context6 loader, ContextState manager, GridBinding defValue, ObjectPrototype engine) : base(loader, manager)
    {
        Prototype = engine;
        defaultValue = defValue;
    }

    protected override void Configure()
    {
        var requiredParams = new ArgumentList(2, false)
        {
            [(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor(defaultValue, true, false, true)
        };

        // Installed through SetProperties, separately from the Builtin12 entry that SetExports
        // applies next with a configurable string value.
        SetProperties(requiredParams);

        var optionalParams = new ExportTable(1)
        {
            [NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579485383), BindingFlags2.Configurable)
        };

        SetExports(optionalParams);
    }
}
