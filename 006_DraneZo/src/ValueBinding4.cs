/// <summary>
/// Sets up a prototype whose one string-keyed property holds the supplied constructor function,
/// built with the flags true, false, true. A symbol-keyed string under NameRegistry3.Builtin12 is
/// added as Configurable only. The prototype and constructor function are passed in and stored by
/// the constructor.
/// </summary>
internal sealed class ValueBinding4 : ProxyBase2
{
    private readonly FormulaSheetBinding constructorFunction;

    public ValueBinding4(Context6 context, ContextState state, FormulaSheetBinding constructorFunction, ObjectPrototype prototype) : base(context, state)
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
        symbols[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579487643), BindingFlags2.Configurable);
        SetSymbols(symbols);
    }
}
