/// <summary>
/// Sets up a prototype with one string-keyed property holding the supplied constructor function,
/// built with the flags true, false, true. It also adds one symbol-keyed string under
/// NameRegistry3.Builtin12 that is Configurable only. The prototype and constructor function are
/// passed to the constructor and stored there.
/// </summary>
internal sealed class OptionsBinding : ProxyBase2
{
    private readonly FieldScriptFunctions constructorFunction;

    public OptionsBinding(Context6 context, ContextState state, FieldScriptFunctions constructorFunction, ObjectPrototype prototype) : base(context, state)
    {
        this.prototype = prototype;
        this.constructorFunction = constructorFunction;
    }

    protected override void DefineMembers()
    {
        var properties = new ArgumentList(2, false);
        properties[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor(constructorFunction, true, false, true);
        SetProperties(properties);
        var symbols = new ExportTable(1);
        symbols[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579485775), BindingFlags2.Configurable);
        SetSymbols(symbols);
    }
}
