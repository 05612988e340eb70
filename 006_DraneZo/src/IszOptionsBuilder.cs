/// <summary>
/// Sets up an object whose Context2 is the given ObjectPrototype. When its properties are defined,
/// it gets one property under a decoded name that holds the supplied ObjectConstructorFunction,
/// plus one configurable symbol entry, under NameRegistry3.Builtin12, that holds a decoded string.
/// </summary>
internal sealed class IszOptionsBuilder : ProxyBase2
{
    private readonly ObjectConstructorFunction ValueSource;

    public IszOptionsBuilder(Context6 host, ContextState state, ObjectConstructorFunction source, ObjectPrototype prototype) : base(host, state)
    {
        Context2 = prototype;
        ValueSource = source;
    }

    protected override void DefineInitialProperties()
    {
        var tmp = new ArgumentList(2, false);
        tmp[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor(ValueSource, true, false, true);
        SetProperties(tmp);

        var tmpMeta = new ExportTable(1);
        tmpMeta[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579487724), BindingFlags2.Configurable);

        SetSymbols(tmpMeta);
    }
}
